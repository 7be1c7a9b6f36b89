/*
 * Builds per-server coloring entries from WindowColoringSettings and paints query-window tabs in
 * the WPF shell to match. UpdateColorList pads every parallel settings collection up to the length
 * of ServerName, fills m_colorList with ThemeOption entries, calls CheckAllDocuments and refreshes
 * any open dialog. ApplyTabColor walks the visual tree from a document's view to its
 * GroupControlTabItem, caches that item on the TabHeaderControl and sets the tab border from the
 * header's colors. SetColor and SetMSColor switch the header's active flag, which makes
 * ApplyTabColor choose between an animated and a solid border.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

using EnvDTE;
using EnvDTE80;

using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.PlatformUI.Shell;
using Microsoft.VisualStudio.PlatformUI.Shell.Controls;
using Microsoft.VisualStudio.TextManager.Interop;

using SSMSToolsPackFeatures.WindowColoring;

using Border = System.Windows.Controls.Border;
using Color = System.Drawing.Color;
using Control = System.Windows.Forms.Control;
using DialogResult = System.Windows.Forms.DialogResult;
using Grid = System.Windows.Controls.Grid;
using MediaColor = System.Windows.Media.Color;

#endregion

[ComVisible(false)]
public partial class WindowColorizer : SettingsSerializer
{
    /// <summary>
    /// Keyed by upper-cased server name. Duplicate names get a "[n] " prefix before insertion.
    /// UpdateColorList clears and refills it, so it must exist before that first call.
    /// </summary>
    private SortedList<string, ThemeOption> m_colorList;
    /// <summary>
    /// Gates ApplyTabColor, which returns at once while this is false.
    /// </summary>
    private bool m_currentlyRecoloring;
    private TreeViewHost _windowDialog;
    private RegisteredServersTree _windowCommandDialog;

    /// <summary>
    /// Runs once, before the type is first used, so the Context entry is already on the shared
    /// settings object when any instance reads it.
    /// </summary>
    static WindowColorizer()
    {
        WindowColoringSettings.Default.Context["SYSTEM_TEST"] = "WindowColoringSuite";
    }

    #region Class Methods

    #region Overrides

    /// <summary>
    /// Returns the shared singleton, so the base serializer and this class read and write the same
    /// settings object.
    /// </summary>
    public override ApplicationSettingsBase Settings
    {
        get
        {
            return WindowColoringSettings.Default;
        }
    }

    /// <summary>
    /// Marks the active editor's tab header as active, which ApplyTabColor reads to pick the
    /// animated gradient. Does nothing when ShowExecAnimationOnTab is off.
    /// </summary>
    private void SetColor()
    {
        if (WindowColoringSettings.Default.ShowExecAnimationOnTab)
        {
            var windowFrame = ScriptWindows.ActiveEditorControl;
            if (windowFrame != null)
            {
                var tab = GetTab(windowFrame);
                if (tab != null)
                {
                    tab.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Resolves the header from the text view's document and clears its active flag. The flag is
    /// cleared before FinishMSColor runs, so FinishMSColor sees the header as inactive.
    /// </summary>
    private void SetMSColor(IVsTextView ptv)
    {
        if (WindowColoringSettings.Default.ShowExecAnimationOnTab)
        {
            var doc = ScriptWindows.GetDocument(ptv);
            if (doc != null)
            {
                var frameView = ScriptWindows.GetFrameView(doc);
                if (frameView != null)
                {
                    var tab = GetTab(frameView);
                    if (tab != null)
                    {
                        tab.SetActive(false);
                        FinishMSColor(tab, doc);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rechecks all documents after a command has executed. The command arguments are not read.
    /// </summary>
    private void OnAfterExecute(string guid, int id, ref object customIn, ref object customOut)
    {
        CheckAllDocuments(null);
    }

    /// <summary>
    /// Settings are reloaded first so that ReloadColors builds the list from fresh values.
    /// </summary>
    private void OnDoWork(object sender, DoWorkEventArgs e)
    {
        ReloadSettings();
        ReloadColors();
    }
    #endregion

    #region Color

    internal SortedList<string, ThemeOption> GetEntries()
    {
        return m_colorList;
    }

    private void ReloadColors()
    {
        UpdateColorList(false);
    }

    private void UpdateColorList(bool change)
    {
        // Fill in new values within the Settings
        // into the Color List within the dialog
        m_colorList.Clear();

        // Used only to pick a color for servers that have no StripColor entry yet.
        Random rand = new Random(DateTime.Now.Millisecond);
        int serverid = 1;
        for (int i = 0; i < WindowColoringSettings.Default.ServerName.Count; i++)
        {
            string servername = WindowColoringSettings.Default.ServerName[i];

            // Check for "doubles", if we have two identical server names in the settings
            if (m_colorList.ContainsKey(servername.ToUpper()))
            {
                // Example: the names "srv", "SRV" and "Srv" get the keys "SRV", "[1] SRV" and "[2]
                // SRV". The prefixed name is also what ThemeOption receives.
                servername = String.Format("[{0}] {1}", serverid, servername);

                serverid++;
            }

            // Each collection is padded so that index i exists, which keeps the reads below in
            // range. The defaults are written back into the settings object: not regex, enabled,
            // Top dock, a random dark color, empty text and black text.
            if (i >= WindowColoringSettings.Default.StripIsRegex.Count)
            {
                WindowColoringSettings.Default.StripIsRegex.Add(bool.FalseString);
            }

            if (i >= WindowColoringSettings.Default.ColoringEnabled.Count)
            {
                WindowColoringSettings.Default.ColoringEnabled.Add(bool.TrueString);
            }

            if (i >= WindowColoringSettings.Default.StripDock.Count)
            {
                // The default dock is Top, written as an integer string as Convert.ToInt32 reads
                // it below.
                WindowColoringSettings.Default.StripDock.Add(((int)System.Windows.Forms.DockStyle.Top).ToString());
            }

            if (i >= WindowColoringSettings.Default.StripColor.Count)
            {
                // Next(0, 36) excludes 36, so each channel is 0 to 35, and FromArgb with three
                // arguments makes the color opaque. The result is always a near-black color.
                Color doop = Color.FromArgb(rand.Next(0, 36), rand.Next(0, 36), rand.Next(0, 36));

                // Stored as the signed ARGB integer in text form, so opaque black becomes
                // "-16777216". Convert.ToInt32 below reads it back.
                WindowColoringSettings.Default.StripColor.Add(doop.ToArgb().ToString());
            }

            if (i >= WindowColoringSettings.Default.CustomText.Count)
            {
                WindowColoringSettings.Default.CustomText.Add("");
            }

            if (i >= WindowColoringSettings.Default.CustomTextColor.Count)
            {
                WindowColoringSettings.Default.CustomTextColor.Add(Color.Black.ToArgb().ToString());
            }

            // Convert.ToBoolean and Convert.ToInt32 throw FormatException when a stored string
            // does not parse.
            var striper = new ThemeOption(servername, 
                Convert.ToBoolean(WindowColoringSettings.Default.StripIsRegex[i]), 
                Convert.ToBoolean(WindowColoringSettings.Default.ColoringEnabled[i]), 
                Convert.ToInt32(WindowColoringSettings.Default.StripDock[i]), 
                Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Default.StripColor[i])), 
                WindowColoringSettings.Default.CustomText[i], 
                Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Default.CustomTextColor[i])));
            m_colorList.Add(servername.ToUpper(), striper);
        }

        // Once the list is rebuilt, the colors are applied again to every open document, and any
        // dialog that exists is redrawn.
        CheckAllDocuments(null);

        if (_windowDialog != null)
        {
            _windowDialog.Refresh();
        }

        if (_windowCommandDialog != null)
        {
            _windowCommandDialog.Refresh();
        }
    }

    #endregion

    /// <summary>
    /// Scans the host's children from last to first, so it returns the last TabHeaderControl in
    /// collection order, or null when there is none.
    /// </summary>
    private TabHeaderControl GetTab(Control host)
    {
        for (int i = host.Controls.Count - 1; i >= 0; i--)
        {
            Control control = host.Controls[i];
            if (control is TabHeaderControl)
            {
                return control as TabHeaderControl;
            }
        }

        return null;
    }

    // Finds the layout tab item based off the Element from the Document Window
    private void ApplyTabColor(TabHeaderControl tab, Document doc)
    {
        if (!m_currentlyRecoloring || doc == null || tab == null)
        {
            return;
        }

        if (ScriptWindows.GetQueryWindow(doc) == null)
        {
            return;
        }

        // Only shell WindowBase windows go on to the WindowFrame lookup.
        if (!(doc.ActiveWindow is Microsoft.VisualStudio.Platform.WindowManagement.DTE.WindowBase))
        {
            return;
        }

        var windowFrame = ScriptWindows.GetWindowFrame(doc.ActiveWindow) as Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame;
        View view = windowFrame.FrameView;
        if (view == null)
        {
            return;
        }

        // A cached tab item is reused unless it is missing or no longer has a visual parent. In
        // those cases the cache is cleared and the search below runs again.
        if (tab.GetTabItem() == null || VisualTreeHelper.GetParent(tab.GetTabItem()) == null)
        {
            tab.SetTabItem(null);

            // The search starts at the visual parent of the view's content and climbs from there
            // to the nearest Grid.
            var foundObject = VisualTreeHelper.GetParent(view.Content as DependencyObject);
            if (foundObject == null)
            {
                return;
            }

            var grid = FindDockTargetGrid(foundObject);
            if (grid == null)
            {
                return;
            }

            // Takes the first DockTarget whose child is a ReorderTabPanel and yields that panel's
            // GroupControlTabItems. FirstOrDefault returns null when no such DockTarget exists.
            var item = (from target in grid.Children.OfType<DockTarget>()
                where target.Child is ReorderTabPanel
                select
                    (from ite in ((ReorderTabPanel)target.Child).Children.OfType<GroupControlTabItem>()
                        select
                            ite)).FirstOrDefault();
            if (item == null)
            {
                return;
            }

            var tabItems = item.ToList<GroupControlTabItem>();
            if (tabItems != null)
            {
                // The matching tab is the one whose DataContext is this document's view.
                var found =
                    (from p in tabItems
                        where ((FrameworkElement)p).DataContext == view
                        select p).FirstOrDefault();
                if (found == null)
                {
                    return;
                }

                tab.SetTabItem(found);
            }
        }

        if (tab.GetTabItem() != null)
        {
            // Expects the template shape tab item, then its first child, then that child's first
            // child, which is the Border being styled. An empty level ends the method.
            if (VisualTreeHelper.GetChildrenCount(tab.GetTabItem()) == 0)
            {
                return;
            }

            var firstChild = VisualTreeHelper.GetChild(tab.GetTabItem(), 0);
            if (VisualTreeHelper.GetChildrenCount(firstChild) == 0)
            {
                return;
            }

            var border = VisualTreeHelper.GetChild(firstChild, 0) as Border;
            // A visible header gets a colored border. Otherwise the local values are cleared, so
            // the template's own border values apply again.
            if (tab.Visible)
            {
                var color = MediaColor.FromArgb(tab.GetBackColor().A, tab.GetBackColor().R, tab.GetBackColor().G, tab.GetBackColor().B);
                if (WindowColoringSettings.Default.ShowExecAnimationOnTab && tab.GetActive())
                {
                    // The bottom stop at offset 0 is animated from dark gray (36,37,38) to the
                    // header color and back again. Each direction takes 3 seconds, and it repeats
                    // forever. The top stop sits at offset 2, beyond the brush's end.
                    var gcolor = MediaColor.FromRgb(36, 37, 38);
                    var brush = new LinearGradientBrush();
                    var topStop = new GradientStop(color, 2);
                    brush.GradientStops.Add(topStop);
                    var bottomStop = new GradientStop(gcolor, 0);
                    brush.GradientStops.Add(bottomStop);

                    // Create animation
                    ColorAnimation colorAnimation = new ColorAnimation();
                    colorAnimation.From = gcolor;
                    colorAnimation.To = color;
                    colorAnimation.Duration = TimeSpan.FromSeconds(3);
                    colorAnimation.AutoReverse = true;
                    colorAnimation.RepeatBehavior = RepeatBehavior.Forever;

                    //Apply animation to gradient stop
                    bottomStop.BeginAnimation(GradientStop.ColorProperty, colorAnimation);
                    // The top edge is 4 units thick and the other edges are 2.
                    border.BorderThickness = new Thickness(2, 4, 2, 2);
                    border.BorderBrush = brush;
                }
                else
                {
                    var brush = new SolidColorBrush(color);
                    border.BorderThickness = new Thickness(2, 4, 2, 2);
                    border.BorderBrush = brush;
                }
            }
            else
            {
                border.ClearValue(System.Windows.Controls.Control.BorderBrushProperty);
                border.ClearValue(System.Windows.Controls.Control.BorderThicknessProperty);
            }
        }
    }

    /// <summary>
    /// Climbs visual parents, starting with the element itself, and returns the first Grid it
    /// meets. Returns null when it reaches the root without finding one.
    /// </summary>
    private Grid FindDockTargetGrid(DependencyObject element)
    {
        if (!(element is Grid))
        {
            var parent = VisualTreeHelper.GetParent(element);
            if (parent != null)
            {
                return FindDockTargetGrid(parent);
            }

            return element as Grid;
        }

        return element as Grid;
    }

    #region Type Methods

    /// <summary>
    ///     Adds the window coloring command to the menu.
    /// </summary>
    private void AddMenuButton()
    {
        // No menu entry is added while MainBar is null.
        if (AddInHelper.MainBar != null)
        {
            CommandBar commandBar = AddInHelper.CommandManager.FindPopup(AddInHelper.MainBar, "MenuBar").CommandBar;

            CommandBinder cmd = AddInHelper.CommandManager.CreateCommand(
                            vsCommandControlType.vsCommandControlTypeDropDownCombo,
                            "SSMS_ToolsPack_WindowColoringTool",
                            "Window Coloring",
                            "Customize colors for Query Windows",
                            39,
                            "");
            cmd.AddTo(commandBar);
            // A click opens the settings dialog through ShowSettingsDialog.
            cmd.SetClickHandler(new CommandBinder.ClickHandler(ShowSettingsDialog));
        }
    }

    /// <summary>
    /// Returns true only when the dialog closes with OK, after the colors have been reloaded. The
    /// using block disposes the dialog on either outcome.
    /// </summary>
    private bool ShowSettingsDialog()
    {
        using (var dialog = new SettingsDialog3())
        {
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            ReloadColors();
        }

        return true;
    }

    #endregion

    #endregion
}
