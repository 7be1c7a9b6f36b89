/*
 * Maps SSMS connections and windows to accent colors and reports whether formatting features are
 * switched on. GetWindowColor reads several parallel lists entry by entry, turns each position
 * into a ThemeInfo, and matches it against the connection's uppercased server and database names.
 * GetChildWindowColor instead takes the color already shown by a visible tab header.
 */
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using SSMSToolsPackFeatures.TextFormat;
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualStudio.Platform.WindowManagement;
using Microsoft.VisualStudio.Shell;
using DataGridView = System.Windows.Forms.DataGridView;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using SSMSToolsPackFeatures;
using SSMSToolsPackFeatures.WindowColoring;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SSMSToolsPackFeatures.EdPlus;

internal sealed class WindowColorHelper
{
    public static string GetText()
    {
        return StringTable.fj(6165);
    }

    /// <summary>
    /// True only for ContainerNode instances; null gives false.
    /// </summary>
    public static bool IsConnectionNode(TreeNode node)
    {
        return (node != null && node is ContainerNode);
    }

    /// <summary>
    /// Returns Color.Empty for a null control. Otherwise it returns the display color of the first
    /// visible GroupTabHeader found while scanning children from the end of the collection, or
    /// white when none is visible.
    /// </summary>
    public static System.Drawing.Color GetChildWindowColor(Control control)
    {
        if (control == null)
        {
            return Color.Empty;
        }

        for (int index = control.Controls.Count - ConstantProvider.fn(1); index >= ConstantProvider.fn(0); index -= ConstantProvider.fn(1))
        {
            Control child = control.Controls[index];

            if (child is GroupTabHeader && child.Visible == true)
            {
                return (child as GroupTabHeader).GetDisplayColor( );
            }
        }

        return Color.White;
    }

    /// <summary>
    /// Gives Color.Empty when there is no connection, coloring is off, or no entry matches. An
    /// entry with an empty secondary code matches on server alone and is kept while the scan goes
    /// on. The first entry that also matches the database ends the scan. With exact entries PROD
    /// and PROD/SALES, a connection to PROD, SALES picks the second, while PROD, HR keeps the
    /// first.
    /// </summary>
    public static Color GetWindowColor(UIConnectionInfo connectionInfo)
    {
        var databaseName = "";
        ThemeInfo match = null;

        if (connectionInfo == null || WindowColoringSettings.a( ).Enabled == false)
        {
            return Color.Empty;
        }

        string serverName = connectionInfo.ServerName.ToUpper( );

        databaseName = UIConnectionInfoUtil.GetDatabaseName(connectionInfo).ToUpper( );

        for (int index = ConstantProvider.fn(0); index < WindowColoringSettings.a( ).ServerName.Count; index += ConstantProvider.fn(1))
        {
            // All four lists are read at the same index, so each must be at least as long as
            // ServerName. StripColor holds an ARGB integer: -16776961 gives opaque blue.
            var theme = new ThemeInfo(WindowColoringSettings.a( ).ServerName[index], Convert.ToBoolean(WindowColoringSettings.a( ).StripIsRegex[index]), Convert.ToBoolean(WindowColoringSettings.a( ).ColoringEnabled[index]), ConstantProvider.fn(0), System.Drawing.Color.FromArgb(Convert.ToInt32(WindowColoringSettings.a( ).StripColor[index])), "", Color.Empty);
            // IsDefault entries are used as regular expressions, which match anywhere in the name
            // unless anchored. Other entries need exact equality.
            if (theme.IsEnabled( ) == true && theme.IsDefault( ) == true)
            {
                if (Regex.IsMatch(serverName, theme.PrimaryCode( )) == false)
                {
                    continue;
                }

                if (Regex.IsMatch(databaseName, theme.SecondaryCode( )) == false && theme.SecondaryCode( ) != "")
                {
                    continue;
                }

                match = theme;
                if (theme.SecondaryCode( ) != "")
                {
                    break;
                }
            }
            else if (theme.IsEnabled( ) == true)
            {
                if (serverName == theme.PrimaryCode( ))
                {
                    if (databaseName == theme.SecondaryCode( ) || theme.SecondaryCode( ) == "")
                    {
                        match = theme;

                        if (theme.SecondaryCode( ) != "")
                        {
                            break;
                        }
                    }

                }
            }
        }

        if (match == null)
        {
            return Color.Empty;
        }
        else
        {
            return match.AccentColor( );
        }
    }

    /// <summary>
    /// True when database-object formatting is on, or when EdPlus is enabled and either star
    /// expansion exceeds the constant it is compared with or find-in-Object-Explorer is set.
    /// </summary>
    public static bool IsFormattingEnabled()
    {
        return (TextFormatSettings.a( ).Enabled == true && TextFormatSettings.a( ).FormatDatabaseObjects == true) || (EdPlusSettings.Default( ).Enabled == true && (EdPlusSettings.Default( ).EnableExpandStar > ConstantProvider.fn(0) || EdPlusSettings.Default( ).EnableFindInOE == true));
    }

    public static void SetFrameTitle(WindowFrame frame, string title)
    {
        FrameTitleWriter.m(frame, title);
    }
}
