/*
 * Holds three long counts in an abstract base, derives a difference from the first two, and
 * renders them as labelled text lines.
 */
using System.Collections.Generic;

public abstract class ValueTriple
{
    #region Properties

    public long First { get; set; }
    public long Second { get; set; }
    public long Difference
    {
        // Recomputed on every read, so it follows later changes to First or Second; e.g. First 500
        // and Second 120 give 380, and the result goes negative when Second is larger.
        get { return First - Second; }
    }
    public long Third { get; set; }

    #endregion Properties

    #region Methods

    public virtual string Describe()
    {
        // Every line, including the last, ends with the platform newline.
        return $"Total data: {First}" + System.Environment.NewLine +
            $"Total index: {Second}" + System.Environment.NewLine +
            $"Total rows: {Third}" + System.Environment.NewLine +
            $"Total empty space: {Difference}" + System.Environment.NewLine;
    }

    #endregion Methods

    #region Methods

    public virtual Dictionary<string, object> ToDictionary()
    {
        var properties = new Dictionary<string, object>();

        return properties;
    }

    #endregion Methods
}
