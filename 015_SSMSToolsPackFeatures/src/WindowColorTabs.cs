/*
 * Keeps a table of per-server tab styles built from the saved window-coloring settings, and paints
 * the border of a document's tab in the IDE's WPF visual tree to match. DoThreadUpdate reads the
 * settings' parallel lists by index and fills in defaults for missing entries. It stores one
 * PanelStyle per server under an upper-cased key, then calls UpdateTabStrips and refreshes the two
 * editor hosts if they exist. UpdateTabStrip finds the tab item for a document's frame, caches it
 * on the TabHeaderControl, and sets either a solid or an animated border. The AnimateExec
 * overloads set the header's selected flag, which UpdateTabStrip reads when choosing the animated
 * border.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.VisualStudio.PlatformUI.Shell.Controls;
using Microsoft.VisualStudio.Platform.WindowManagement;
using Microsoft.VisualStudio.TextManager.Interop;
using System.Windows.Forms;
using EnvDTE;
using SSMSToolsPackFeatures.AspectLogging;
using SSMSToolsPackFeatures.WindowColoring;
using Color = System.Drawing.Color;
using Control = System.Windows.Forms.Control;

[ComVisible(false)]
public partial class WindowColorTabs : Quadruple
{
    /// <summary>
    /// Rebuilt from scratch on every DoThreadUpdate. GetEntries hands out this same instance, so
    /// callers see later rebuilds.
    /// </summary>
    private SortedList<string, PanelStyle> dictionaryStripColoring;
    /// <summary>
    /// UpdateTabStrip does nothing unless this is true.
    /// </summary>
    private bool m_bDisableChange;
    private TreeViewHost cColoringEditor;
    private ServerTreeHost cExcludedNames;

    [Log]
    static WindowColorTabs()
    {
        // Runs once, before the type is first used, and sets the "ContextKey" entry in the shared
        // settings object's Context.
        WindowColoringSettings.GetWindowColoringSettings().Context["ContextKey"] = "Settings";
    }

    [Log]
    private void AnimateExec()
    {
        // Marks the current document's tab header as selected. It returns without doing anything
        // when the option is off or no host control or header is found.
        if (!WindowColoringSettings.GetWindowColoringSettings().ShowExecAnimationOnTab)
            return;
        var hostControl = VSDB.CurrentDocHostControl;
        if (hostControl == null)
            return;
        var fr = FindParentWindow(hostControl);
        if (fr == null)
            return;
        fr.SetIsSelected(true);
    }

    [Log]
    private void AnimateExec(IVsTextView pView)
    {
        // Resolves the text view to its document, then to the host control and tab header. It
        // clears the header's selected flag before handing the header and document to
        // OnWindowActivated.
        if (!WindowColoringSettings.GetWindowColoringSettings().ShowExecAnimationOnTab)
            return;
        var doc = VSDB.Get_EnvDTEDocumentFromTextView(pView);
        if (doc == null)
            return;
        
        var hostControl = VSDB.GetHostControlOfDocument(doc);
        if (hostControl == null)
            return;
        
        var fr = FindParentWindow(hostControl);
        if (fr == null)
            return;
        
        fr.SetIsSelected(false);
        
        OnWindowActivated(fr, doc);
    }

    [Log]
    internal SortedList<string, PanelStyle> GetEntries()
    {
        // Returns the live list, not a copy.
        return dictionaryStripColoring;
    }

    [Log]
    private void UpdateColorSettings(string strServer, int iDBID, ref object strStripText, ref object strStripColor)
    {
        UpdateTabStrips(null);
    }

    [Log]
    private void LoadColoringSettings(object s, DoWorkEventArgs a)
    {
        // Has the DoWorkEventHandler signature; hooks up windows first, then rebuilds the coloring
        // table.
        HookupWindows();
        ReloadColorings();
    }

    [Log]
    public override ApplicationSettingsBase Settings => WindowColoringSettings.GetWindowColoringSettings();

    [Log]
    private void ReloadColorings()
    {
        DoThreadUpdate(false);
    }

    [Log]
    private void DoThreadUpdate(bool refresh)
    {
        //empty colors
        dictionaryStripColoring.Clear();
        // One counter serves every duplicate name. If the settings hold "srv" and "SRV", the
        // second is found under key "SRV" and becomes "SRV1"; a later duplicate would get suffix
        // 2.
        var intUniqueDBID = 1;

        var nowTime = DateTime.Now;
        // Seeded from the current millisecond; it is used only to pick default strip colors.
        var randomGenerator = new Random(nowTime.Millisecond);
        // ServerName sets the count, and the other lists run in parallel with it by index. Any
        // list shorter than i+1 gets a default appended first, so reading element i below does not
        // go out of range.
        for (var i = 0; i < WindowColoringSettings.GetWindowColoringSettings().ServerName.Count; i++)
        {
            var strServer = (string)WindowColoringSettings.GetWindowColoringSettings().ServerName[i];
            if (dictionaryStripColoring.ContainsKey(strServer.ToUpper()))
            {
                strServer = string.Format("{1}{0}", intUniqueDBID, strServer);
                intUniqueDBID += 1;
            }

            // set default values, just in case they are not set
            if (WindowColoringSettings.GetWindowColoringSettings().StripIsRegex.Count <= i)
                WindowColoringSettings.GetWindowColoringSettings().StripIsRegex.Add(bool.FalseString);

            if (WindowColoringSettings.GetWindowColoringSettings().ColoringEnabled.Count <= i)
                WindowColoringSettings.GetWindowColoringSettings().ColoringEnabled.Add(bool.TrueString);

            if (WindowColoringSettings.GetWindowColoringSettings().StripDock.Count <= i)
                WindowColoringSettings.GetWindowColoringSettings().StripDock.Add(((int)Dock.Top).ToString());

            // The default color is a random dark one, with each channel in 0–35, e.g. (12, 30, 5).
            // It is stored as the string of its ARGB integer, with alpha 255, and read back
            // through Convert.ToInt32 and Color.FromArgb.
            if (WindowColoringSettings.GetWindowColoringSettings().StripColor.Count <= i)
                WindowColoringSettings.GetWindowColoringSettings().StripColor.Add(Color
                    .FromArgb(randomGenerator.Next(0, 36), randomGenerator.Next(0, 36), randomGenerator.Next(0, 36))
                    .ToArgb().ToString());

            if (WindowColoringSettings.GetWindowColoringSettings().CustomText.Count <= i)
                WindowColoringSettings.GetWindowColoringSettings().CustomText.Add("");

            if (WindowColoringSettings.GetWindowColoringSettings().CustomTextColor.Count <= i)
                WindowColoringSettings.GetWindowColoringSettings().CustomTextColor.Add(Color.Black.ToArgb().ToString());

            // save in collection
            var sc = new PanelStyle(strServer,
                Convert.ToBoolean(WindowColoringSettings.GetWindowColoringSettings().StripIsRegex[i]),
                Convert.ToBoolean(WindowColoringSettings.GetWindowColoringSettings().ColoringEnabled[i]),
                Convert.ToInt32(WindowColoringSettings.GetWindowColoringSettings().StripDock[i]),
                Color.FromArgb(Convert.ToInt32(WindowColoringSettings.GetWindowColoringSettings().StripColor[i])),
                WindowColoringSettings.GetWindowColoringSettings().CustomText[i],
                Color.FromArgb(Convert.ToInt32(WindowColoringSettings.GetWindowColoringSettings().CustomTextColor[i])));
            // Keys are upper-cased, so lookups on this table ignore the case of the server name.
            dictionaryStripColoring.Add(strServer.ToUpper(), sc);
        }

        // Repaints only after the whole table is rebuilt; the two hosts are refreshed only if they
        // have been created.
        UpdateTabStrips(null);

        if (cColoringEditor != null) cColoringEditor.Refresh();
        if (cExcludedNames != null) cExcludedNames.Refresh();
    }

    [Log]
    private TabHeaderControl FindParentWindow(Control hostControl)
    {
        // Checks only direct children, from the highest index down, and returns the first
        // TabHeaderControl it meets.
        for (var i = hostControl.Controls.Count - 1; i >= 0; i--)
        {
            var control = hostControl.Controls[i];
            if (control is TabHeaderControl)
                return control as TabHeaderControl;
        }

        return null;
    }

    private void UpdateTabStrip(TabHeaderControl tab, Document doc)
    {
        if (!m_bDisableChange || doc == null || tab == null)
            return;

        if (VSDB.GetDocumentWindow(doc) == null)
            return;

        // Only documents whose active window is a WindowBase get a frame lookup; a missing frame
        // view stops the update.
        if (!(doc.ActiveWindow is Microsoft.VisualStudio.Platform.WindowManagement.DTE.WindowBase))
            return;

        var frame = VSDB.GetWindowFrame(doc.ActiveWindow) as WindowFrame;
        var frameView = frame.FrameView;
        if (frameView == null) return;

        // The cached tab item is reused while it still has a visual parent. It is looked up again
        // when it is missing or detached from the tree.
        if (tab.GetActiveTab() == null || VisualTreeHelper.GetParent((DependencyObject)tab.GetActiveTab()) == null)
        {
            tab.SetActiveTab(null);
            var parent = VisualTreeHelper.GetParent(frameView.Content as DependencyObject);
            if (parent == null) return;

            // Climbs to the nearest Grid ancestor of the frame view's content. It takes the tab
            // items of the first DockTarget whose child is a ReorderTabPanel, then picks the item
            // whose DataContext is this frame view.
            var uiElements = GetParentGrid(parent);
            if (uiElements == null) return;
            var dockTargets = uiElements.Children.OfType<DockTarget>().Where(a => a.Child is ReorderTabPanel)
                .Select(a => (a.Child as ReorderTabPanel).Children.OfType<GroupControlTabItem>()).FirstOrDefault();
            if (dockTargets == null) return;
            var groupTabItems = dockTargets.ToList();
            if (groupTabItems != null)
            {
                var groupControlTabItem = groupTabItems.Where(a => a.DataContext == frameView)
                    .FirstOrDefault<GroupControlTabItem>();
                if (groupControlTabItem == null) return;

                tab.SetActiveTab(groupControlTabItem);
            }
        }

        if (tab.GetActiveTab() == null) return;

        // The border is expected at the tab item's first child's first child; a shallower tree
        // leaves the tab untouched.
        if (VisualTreeHelper.GetChildrenCount((DependencyObject)tab.GetActiveTab()) == 0) return;
        var child = VisualTreeHelper.GetChild((DependencyObject)tab.GetActiveTab(), 0);
        if (VisualTreeHelper.GetChildrenCount(child) == 0) return;
        var border = VisualTreeHelper.GetChild(child, 0) as Border;

        if (tab.Visible)
        {
            var color = tab.GetEffectiveColor();
            // Converts the System.Drawing color to a WPF color, keeping alpha.
            var toColor = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
            if (WindowColoringSettings.GetWindowColoringSettings().ShowExecAnimationOnTab && tab.GetIsSelected())
            {
                // animate background
                var colorFrom = System.Windows.Media.Color.FromRgb(36, 37, 38);

                var animationBrush = new LinearGradientBrush();
                var gradientStop1 = new GradientStop(toColor, 2);
                var gradientStop2 = new GradientStop(colorFrom, 0);
                animationBrush.GradientStops.Add(gradientStop1);
                animationBrush.GradientStops.Add(gradientStop2);

                var colorAnimation = new ColorAnimation();
                colorAnimation.From = colorFrom;
                colorAnimation.To = toColor;
                colorAnimation.Duration = TimeSpan.FromSeconds(3);
                colorAnimation.AutoReverse = true;
                colorAnimation.RepeatBehavior = RepeatBehavior.Forever;

                border.BorderBrush = animationBrush;
                // 2 left, 4 top, 2 right, 2 bottom; the thicker top edge matches the solid case
                // below.
                border.BorderThickness = new Thickness(2, 4, 2, 2);

                gradientStop2.BeginAnimation(GradientStop.ColorProperty, colorAnimation);
                return;
            }

            var solid = new SolidColorBrush(toColor);
            border.BorderBrush = solid;
            border.BorderThickness = new Thickness(2, 4, 2, 2);
            return;
        }

        // Clears the locally set brush and thickness so the tab's styled values apply again when
        // the header is hidden.
        border.ClearValue(System.Windows.Controls.Control.BorderBrushProperty);
        border.ClearValue(System.Windows.Controls.Control.BorderThicknessProperty);
    }

    private Grid GetParentGrid(DependencyObject doc)
    {
        // Recursive climb that returns the start object itself if it is a Grid, or null once the
        // tree's root is passed.
        if (doc is Grid grid)
            return doc as Grid;

        doc = VisualTreeHelper.GetParent(doc);
        if (doc != null)
            return GetParentGrid(doc);
        return null;
    }

    [Log]
    private bool ShowOptionsDialog()
    {
        // The dialog is disposed in the finally block on both paths; only OK reloads the colorings
        // and returns true.
        var windowOptions = new OptionsDialog3();
        try
        {
            if (windowOptions.ShowDialog() != DialogResult.OK) return false;
            ReloadColorings();
        }
        finally
        {
            if (windowOptions != null)
                windowOptions.Dispose();
        }

        return true;
    }
}
