/*
 * Supplies static lookups for window coloring, text-format gating and window captions, reading the
 * singleton settings objects on each call. GetConnectionColor turns a connection's server and
 * database into a border color by scanning the configured coloring entries in order.
 * FindControlColor reads the color from a visible tab header among a control's children, and
 * SetFrameCaption hands renaming to EdPlusWorkspaceManager.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualStudio.Platform.WindowManagement;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using SSMSToolsPackFeatures.EdPlus;
using SSMSToolsPackFeatures.TextFormat;
using SSMSToolsPackFeatures.WindowColoring;

internal sealed class WindowColorHelper {
    public static string GetText() {
        return "";
    }

    public static bool IsServerNode(TreeNode node) {
        return node is ObjectTreeNode;
    }

    /// <summary>
    /// Children are scanned from last index to first, so the highest-indexed visible
    /// TabHeaderControl wins; null input yields Color.Empty, and no such child yields Color.White.
    /// </summary>
    public static Color FindControlColor(Control control) {
        if (control == null) {
            return Color.Empty;
        }
        for (int i = control.Controls.Count - 1; i >= 0; i--) {
            Control child = control.Controls[i];
            if (child is TabHeaderControl && child.Visible) {
                return ((TabHeaderControl)child).GetBackColor();
            }
        }
        return Color.White;
    }

    /// <summary>
    /// Returns Color.Empty when the connection is null, coloring is disabled or no entry matches;
    /// server and database names are upper-cased before comparison.
    /// </summary>
    public static Color GetConnectionColor(UIConnectionInfo con) {
        if (con == null || !WindowColoringSettings.GetInstance().Enabled) {
            return Color.Empty;
        }
        string server = con.ServerName.ToUpper();
        ThemeOption match = null;
        int i = 0;
        string database = UIConnectionInfoUtil.GetDatabaseName(con).ToUpper();
        // Each index reads the same position from several parallel settings lists, so those lists
        // must be equally long.
        for (; i < WindowColoringSettings.GetInstance().ServerName.Count; i++) {
            ThemeOption option = new ThemeOption(
                WindowColoringSettings.GetInstance().ServerName[i],
                Convert.ToBoolean(WindowColoringSettings.GetInstance().StripIsRegex[i]),
                Convert.ToBoolean(WindowColoringSettings.GetInstance().ColoringEnabled[i]),
                0,
                Color.FromArgb(Convert.ToInt32(WindowColoringSettings.GetInstance().StripColor[i])),
                "",
                Color.Empty);
            if (!option.IsEnabled()) {
                continue;
            }
            // Visible options match server and database by regular expression; others need exact
            // string equality.
            if (option.IsVisible()) {
                if (!Regex.IsMatch(server, option.GetCode())) {
                    continue;
                }
                if (!Regex.IsMatch(database, option.GetLabel()) && option.GetLabel() != "") {
                    continue;
                }
                match = option;
                // An entry with a database label stops the scan; one with an empty label is kept
                // but scanning goes on, so a later database-specific entry can replace it.
                if (option.GetLabel() != "") {
                    break;
                }
                continue;
            }
            if (server == option.GetCode()) {
                if (database != option.GetLabel() && option.GetLabel() != "") {
                    continue;
                }
                match = option;
                if (option.GetLabel() != "") {
                    break;
                }
            }
        }
        if (match == null) {
            return Color.Empty;
        }
        return match.GetBorderColor();
    }

    /// <summary>
    /// True when database-object formatting is on, or when EdPlus is enabled with either
    /// EnableExpandStar above zero or EnableFindInOE set.
    /// </summary>
    public static bool IsFormatEnabled() {
        if (TextFormatSettings.GetInstance().Enabled && TextFormatSettings.GetInstance().FormatDatabaseObjects) {
            return true;
        }
        if (!EdPlusSettings.GetInstance().Enabled) {
            return false;
        }
        if (EdPlusSettings.GetInstance().EnableExpandStar > 0) {
            return true;
        }
        return EdPlusSettings.GetInstance().EnableFindInOE;
    }

    public static void SetFrameCaption(WindowFrame windowFrame, string caption) {
        EdPlusWorkspaceManager.RenameWindowFrame(windowFrame, caption);
    }
}
