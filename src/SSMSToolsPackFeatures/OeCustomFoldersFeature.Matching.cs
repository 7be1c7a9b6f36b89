using System;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SSMSToolsPackFeatures.OeCustomFolders;

/// <summary>
/// The condition's test: the object's name compared with the value as the condition's type says,
/// ignoring case. A rule of a set that is not enabled matches nothing.
/// </summary>
internal sealed partial class ConditionFilter
{
    public override bool IsMatch(INavigableItem item, bool enabled)
    {
        if (!enabled)
            return false;
        string name = item.Name ?? "";
        switch (GetConditionType())
        {
            case ConditionTypeEnum.StartsWith:
                return name.StartsWith(GetValue(), StringComparison.OrdinalIgnoreCase);
            case ConditionTypeEnum.EndsWith:
                return name.EndsWith(GetValue(), StringComparison.OrdinalIgnoreCase);
            case ConditionTypeEnum.Contains:
                return name.IndexOf(GetValue(), StringComparison.OrdinalIgnoreCase) >= 0;
            case ConditionTypeEnum.Equal:
                return string.Equals(name, GetValue(), StringComparison.OrdinalIgnoreCase);
            default:
                return false;
        }
    }
}

namespace SSMSToolsPackFeatures.OeCustomFolders
{
    internal sealed partial class OeCustomFoldersSettings
    {
        /// <summary>The settings under the names part 013's custom folders read them.</summary>
        public static OeCustomFoldersSettings Default
        {
            get { return Instance(); }
        }

        public static OeCustomFoldersSettings GetSettings()
        {
            return Instance();
        }
    }
}
