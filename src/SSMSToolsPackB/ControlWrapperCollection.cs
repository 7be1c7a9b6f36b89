/*
 * Collects every descendant of a root control whose runtime type name is "GridTarget" and wraps
 * each one in a PlanGraphSearch. It then runs text searches and image captures across all of those
 * wrappers. MatchByText maps each wrapper to the matches its FindNodesWithMode returns.
 * GetFocusedBitmap captures only the first wrapper whose host or graph has focus.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Microsoft.SqlServer.Management.UI.Grid;

public class ControlWrapperCollection
{

    private List<PlanGraphSearch> _visual_targets;
    private Control _base_control;

    public ControlWrapperCollection(Control base_control)
    {
        // The wrapper list is built once, so GridTarget controls added under the root later are
        // not included. Matching uses the simple type name, so the namespace is ignored.
        this.ControlWrappers = ControlTree.GetAllChildren(base_control).Where(c => c.GetType().Name == "GridTarget").Select(x=>new PlanGraphSearch(x)).ToList();
        this.RootControl = base_control;
    }

    public List<PlanGraphSearch> ControlWrappers { get { return _visual_targets; } private set { _visual_targets = value; } }
    public Control RootControl { get { return _base_control; } private set { _base_control = value; } }

    /// <summary>
    /// Find the matches in every wrapped control
    /// </summary>
    public virtual IDictionary<PlanGraphSearch, IEnumerable<NamedMeasurement>> MatchByText(string find_what)
    {
        return this.MatchByText(find_what, MatchMode.AnyColumn);
    }
    
    /// <summary>
    /// Find the matches in every wrapped control
    /// </summary>
    public virtual IDictionary<PlanGraphSearch, IEnumerable<NamedMeasurement>> MatchByText(string find_what, MatchMode match_mode)
    {
        // The query is lazy, so FindNodesWithMode runs for each wrapper only as the loop below
        // enumerates it.
        var ctx = from c in this.ControlWrappers select new Pair<PlanGraphSearch, IEnumerable<NamedMeasurement>>(c, c.FindNodesWithMode(find_what, match_mode));

        Dictionary<PlanGraphSearch, IEnumerable<NamedMeasurement>> items = new Dictionary<PlanGraphSearch, IEnumerable<NamedMeasurement>>();

        foreach (var kv in ctx)
        {
            // Add throws if the same wrapper appears twice.
            items.Add(kv.GetFirst(), kv.GetSecond());
        }
        
        return items;
    }

    public Bitmap GetFocusedBitmap()
    {
        // Select is lazy, so only the first focused wrapper is captured. The result is null when
        // nothing has focus.
        return (this.ControlWrappers.Where(f => f.GraphHost.Focused || f.Graph.Focused)
                                        .Select(x => x.CaptureGraphImage())).FirstOrDefault();
    }

    public System.Collections.Generic.IEnumerable<Bitmap> GetBitmaps()
    {
        // The sequence is lazy, so every enumeration captures each graph image again.
        return this.ControlWrappers.Select(x=>x.CaptureGraphImage());
    }


}
