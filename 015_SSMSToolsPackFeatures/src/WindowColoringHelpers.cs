/*
 * Static helpers for the window-coloring feature that keep no state of their own and only read the
 * settings singletons. The main path maps a connection's server and database names to a color by
 * scanning the configured rules in order. The rest pick a background from a control's visible tab
 * headers, test feature flags, or pass a title through to a window frame.
 */
using System;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.VisualStudio.Platform.WindowManagement;
using SSMSToolsPackFeatures.WindowColoring;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using System.Drawing;
using PostSharp.Aspects;
using System.Text.RegularExpressions;
using SSMSToolsPackFeatures.TextFormat;
using SSMSToolsPackFeatures.EdPlus;


// Helper class.
internal sealed class WindowColoringHelpers
{
    public static string ReadConfigString()
    {
        // Returns this fixed literal on every call; no settings are read.
        string pathToResultsTabLocal = "<non-existant window id>";

        return pathToResultsTabLocal;
    }

    /// <summary>
    /// Determines whether the specified node is an object node.
    /// </summary>
    public static bool IsCustomTreeNode(TreeNode sel_node)
    {
        // A null node is not an ObjectNode, so it yields false.
        return sel_node is ObjectNode;
    }

    /// <summary>
    /// Determines the correct color to use as background.
    /// </summary>
    public static Color FindControlColor(Control groupBox_ctrl)
    {
        Color retVal;

        if (groupBox_ctrl == null)
        {
            return Color.Empty;
        }

        // Change color only if control is visible. Exit when we find a first good one.
        // Default to white background.
        for (int i = groupBox_ctrl.Controls.Count - 1; i >= 0; i--)
        {
            // Children are scanned from the last index down, so the highest-indexed visible tab
            // header wins.
            var c_ii = groupBox_ctrl.Controls[i];
            if (c_ii is TabHeaderControl)
            {
                if (c_ii.Visible)
                {
                    retVal = (c_ii as TabHeaderControl)!.GetEffectiveColor();
                    return retVal;
                }
            }
        }
        // Reached when there are no children or none is a visible TabHeaderControl.
        retVal = Color.White;
        return retVal;
    }

    public static Color GetWindowColorForConnection(UIConnectionInfo ssms_connection_info)
    {
        // Color.Empty means no coloring, both for a missing connection and when the feature is
        // switched off.
        if (ssms_connection_info == null ||
            !WindowColoringSettings.Instance.Enabled
           )
        {
            return Color.Empty;
        }

        // Both names are upper-cased, so exact tokens must be upper case to match, and regex
        // patterns are matched case-sensitively against upper-case text.
        var serverName = ssms_connection_info.ServerName.ToUpper();
        string databaseName = UIConnectionInfoUtil.GetDatabaseName(ssms_connection_info).ToUpper();
        PanelStyle? last_good = null;

        // The settings lists are parallel: the entry at index in StripIsRegex, ColoringEnabled and
        // StripColor belongs to the same rule, so each must hold at least as many items as
        // ServerName.
        for (int index = 0; index < WindowColoringSettings.Instance.ServerName.Count; index++)
        {
            // Skip non-relevant.
            PanelStyle i = new PanelStyle(
                WindowColoringSettings.Instance.ServerName[index],
                Convert.ToBoolean(WindowColoringSettings.Instance.StripIsRegex[index]),
                Convert.ToBoolean(WindowColoringSettings.Instance.ColoringEnabled[index]),
                Convert.ToInt32(0),
                Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Instance.StripColor[index])),
                string.Empty,
                Color.Empty
            );
            if (!i.IsVisible())
            {
                continue;
            }

            if (i.IsEnabled())
            {
                // Check matching pattern.
                if (!Regex.IsMatch(serverName, i.PrimaryToken()))
                {
                    continue;
                }
                // An empty secondary token puts no limit on the database; IsMatch finds the
                // pattern anywhere in the name, so PROD matches both PROD01 and MYPROD unless
                // anchored.
                if (!Regex.IsMatch(databaseName, i.SecondaryToken()) && i.SecondaryToken() != "")
                {
                    continue;
                }

                // Always set.
                last_good = i;

                // If DB is specified (can only be usefull if matching regex) stop.
                if (i.SecondaryToken() != "")
                {
                    // A rule with a database token ends the scan, while later rules without one
                    // overwrite earlier matches. Example: a SRV1 rule, then a SRV1 rule with
                    // SALES; SRV1/SALES gets the second color, SRV1/HR the first.
                    break;
                }

                continue;
            }

            // Exact Match. Treat database name exactly. If no DB check - treat server name exactly as well.
            if (serverName == i.PrimaryToken())
            {
                // Without regex, both tokens must equal the upper-cased names exactly; an empty
                // database token still accepts any database.
                if (databaseName != i.SecondaryToken() && i.SecondaryToken() != "")
                {
                    continue;
                }

                last_good = i;
                if (i.SecondaryToken() != "")
                {
                    break;
                }
            }

        }

        Color retColor;

        if (last_good == null)
        {
            retColor = Color.Empty;
        }
        else
        {
            // Color.Empty is returned when no rule matched.
            retColor = last_good.BorderColor();
        }

        return retColor;
    }

    public static bool IsFormattingActive()
    {
        bool retVal = false;

        // True when text formatting of database objects is on; otherwise true only if EdPlus is
        // enabled and either EnableExpandStar is above zero or EnableFindInOE is set.
        if (!TextFormatSettings.Instance.Enabled
            || !TextFormatSettings.Instance.FormatDatabaseObjects
            )
        {
            if (EdPlusSettings.Default().Enabled)
            {
                if (EdPlusSettings.Default().EnableExpandStar > 0)
                {
                    retVal = true;
                }
                else
                {
                    retVal = EdPlusSettings.Default().EnableFindInOE;
                }
            }
            else
            {
                retVal = false;
            }
        }
        else
        {
            retVal = true;
        }

        return retVal;
    }

    public static void ApplyWindowFrameName(WindowFrame window_frame, string frame_name)
    {
        // Only forwards to WindowFrameTitles; nothing is checked here.
        WindowFrameTitles.SetFrameName(window_frame, frame_name);
    }

}
