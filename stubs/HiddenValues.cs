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

// part 011
public static partial class PayloadLoader
{
    public static string LookupPayload(int key) => key.ToString(CultureInfo.InvariantCulture);
}

// part 010
public static partial class IntTable
{
    public static int GetInt(int key) => key;
    public static float GetFloat(int key) => key;
}

// part 009
public static partial class StringTable
{
    public static string fe(int key) => key.ToString(CultureInfo.InvariantCulture);
}

// part 014
public static partial class ResourceStringLoader
{
    public static string GetString(int key) => key.ToString(CultureInfo.InvariantCulture);
}

public static partial class StringTable
{
    public static string GetString(int key) => key.ToString(CultureInfo.InvariantCulture);
}

// part 013
public static partial class ArrayDataAccess
{
    public static int GetIntElement(int key) => key;
}

// part 016
public static partial class StringTable
{
    public static string fj(int key) => key.ToString(CultureInfo.InvariantCulture);
    public static string Get(int key) => key.ToString(CultureInfo.InvariantCulture);
}

public static partial class ConstantProvider
{
    public static int fn(int key) => key;
    public static float fp(int key) => key;
    public static double fq(int key) => key;
    public static int GetInt(int key) => key;
    public static float GetFloat(int key) => key;
}

// part 015
public static partial class StringTable
{
    public static string fh(int key) => key.ToString(CultureInfo.InvariantCulture);
}

public static partial class ResourceTables
{
    public static int GetInt(int key) => key;
    public static float GetFloat(int key) => key;
}

/// <summary>
/// Hides the licence activation's bodies in the first commit. An activation asks the licence
/// server, and here nothing grants a licence: both activations are refused (they throw), and the
/// values answer the default.
/// </summary>
public static partial class Silent
{
    public static bool UseAlternate => false;
    public static string Source => null;
    public static void Activate(string key) => throw new System.InvalidOperationException("Activation refused.");
    public static void ActivateDemo() => throw new System.InvalidOperationException("Activation refused.");
}

/// <summary>Hides the licence's register and deactivate bodies in the first commit; they answer the default.</summary>
public class ConfirmHandler
{
    public void a() { }
    public void b() { }
}

namespace SSMSToolsPackFeatures.WindowColoring.Services
{
    /// <summary>The window colouring page's texts, not in the first commit; each answers its own name.</summary>
    public static class ColorizeStrings
    {
        public const string Options_VersionText = nameof(Options_VersionText);
        public const string Options_TXT_Grid_ApplyColorAllServers = nameof(Options_TXT_Grid_ApplyColorAllServers);
        public const string Options_FieldRequirements_InvalidRegex = nameof(Options_FieldRequirements_InvalidRegex);
        public const string Options_FieldRequirements_DuplicateRows = nameof(Options_FieldRequirements_DuplicateRows);
        public const string Options_TXT_Reg_Posistion_Value_Alert = nameof(Options_TXT_Reg_Posistion_Value_Alert);
    }
}

/// <summary>Hides method bodies (the licence file reader's, the licence text) in the first commit; answers the default.</summary>
public static partial class Dispatcher
{
    public static object q(int id, System.Reflection.MethodBase method, object target, object[] args) => null;
}

// part 012
public static partial class IntConstants
{
    public static int fl(int key) => key;
}

// part 012: the plan analyzer's rule numbers and texts
public static partial class IntConstants
{
    public static double fo(int key) => key;
}

namespace SSMSToolsPackFeatures.TextSearch
{
    /// <summary>The plan analyzer rules' texts, not in the first commit; each answers its own name.</summary>
    public static class LocalizedSearch
    {
        public const string EnterpriseRule_actualIsBeyondEstimated = nameof(EnterpriseRule_actualIsBeyondEstimated);
        public const string EnterpriseRule_actualIsBeyondEstimated_Description = nameof(EnterpriseRule_actualIsBeyondEstimated_Description);
        public const string EnterpriseRule_compileMemory1 = nameof(EnterpriseRule_compileMemory1);
        public const string EnterpriseRule_compileMemory2 = nameof(EnterpriseRule_compileMemory2);
        public const string EnterpriseRule_estimateVsActualEqual = nameof(EnterpriseRule_estimateVsActualEqual);
        public const string EnterpriseRule_estimatedActualOperator = nameof(EnterpriseRule_estimatedActualOperator);
        public const string EnterpriseRule_estimatedHighNumber1 = nameof(EnterpriseRule_estimatedHighNumber1);
        public const string EnterpriseRule_estimatedHighNumber2 = nameof(EnterpriseRule_estimatedHighNumber2);
    }
}

// part 012
public static partial class IntConstants
{
    public static int Get(int key) => key;
}

// part 012: the plan analyzer's command and search bar values, same rule
public static partial class IntConstants
{
    public static int Value(int key) => key;

    public static float fn(int key) => key;
}

/// <summary>Part 013's licence values and the licence file's check, hidden in the first commit: they answer the default, so the check refuses.</summary>
public static partial class Silent
{
    public static string machineKey => null;
}

public sealed class PayloadResolver
{
    public PayloadResolver(string machineKey) { }

    public int b(string productPath) => 0;
}

/// <summary>Hides method bodies (part 013's settings resolver, the licence's product id); answers the default.</summary>
public static class Invoker
{
    public static object o(int id, System.Reflection.MethodBase method, object target, object[] args) => null;
}

namespace SSMSToolsPackFeatures.Properties
{
    /// <summary>Part 012's column filter panel's texts (its resources), not in the first commit; each answers its own name.</summary>
    public static partial class Strings
    {
        public const string ResultRowsHighlightingTitle = nameof(ResultRowsHighlightingTitle);
        public const string ColumnMatchingResultColumn = nameof(ColumnMatchingResultColumn);
        public const string ErrorLink = nameof(ErrorLink);
        /// <summary>The key ResetFilter removes: the name InitControl gives its notice.</summary>
        public const string OverrideKey = ErrorLink;
        public const string ResultRowsHighlightNoResultsNational = nameof(ResultRowsHighlightNoResultsNational);
        public const string ResultRowsHighlightAddRow = nameof(ResultRowsHighlightAddRow);
        public const string ColumnFilterAll = nameof(ColumnFilterAll);
        public const string ColumnFilterBlue = nameof(ColumnFilterBlue);
        public const string ColumnFilterRed = nameof(ColumnFilterRed);
        public const string ColumnFilterGreen = nameof(ColumnFilterGreen);
        public const string ColumnFilterOrange = nameof(ColumnFilterOrange);
        public const string ColumnFilterViolet = nameof(ColumnFilterViolet);
        public const string ColumnFilterColumn = nameof(ColumnFilterColumn);
        public const string ColumnFilterFontName = nameof(ColumnFilterFontName);
    }
}
