// Stand-ins for the add-in's hidden-value tables. In the first commit the add-in reads its numbers
// and strings through these table classes by key, and neither the classes nor their data are part
// of it. The values are hidden there and are NOT decoded here: each lookup answers its own key,
// converted to the type asked (a string lookup answers the key's digits, a number lookup answers
// the key). A call that hides a method body answers the type's default (null, false, zero).
// Only the members that the built code calls are written.
using System.Globalization;
using System.IO;

public static class StringResolver
{
    public static string ResolveString(int key) => key.ToString(CultureInfo.InvariantCulture);
}

public static class FlagTable
{
    public static int fh(int key) => key;
    public static double GetDouble(int key) => key;
}

public static class MessageTable
{
    public static string Lookup(string table, int key) => key.ToString(CultureInfo.InvariantCulture);
}

public static class ValueProvider
{
    public static int Compute(int key) => key;
}

/// <summary>Hides a method body (the stream wrapper) in the first commit; answers the default.</summary>
public static class StreamFactory
{
    public static Stream Wrap(Stream stream) => null;
}

/// <summary>Hides a method body (a registry probe) in the first commit; answers the default.</summary>
public static class f
{
    public static bool d(out int state, int key) { state = 0; return false; }
}

/// <summary>Named texts that the first commit's parts read from their hidden tables; each answers its own name.</summary>
public static class Globals
{
    public const string OM_ERROR_MESSAGE = nameof(OM_ERROR_MESSAGE);
    public const string STP_CAPTION = nameof(STP_CAPTION);
}

// part 007
public static partial class EmbeddedResourceLoader
{
    public static string GetDataValue(int key) => key.ToString(CultureInfo.InvariantCulture);
}

public static partial class IntConstants
{
    public static int fi(int key) => key;
}

// part 012
public static partial class StringTable
{
    public static string fh(int key) => key.ToString(CultureInfo.InvariantCulture);
}

public static partial class IntConstants
{
    public static int fl(int key) => key;
}
