/*
 * Keeps per-server window coloring rules, read from WindowColoringSettings, in a sorted list keyed
 * by upper-cased server name, and paints the tab border of a document's window in the rule's
 * color. InitializeRegexs rebuilds that list from the settings' parallel string collections,
 * padding short collections with defaults, then reapplies colors and refreshes the two optional
 * tree hosts. Tab painting starts at a WinForms control, finds its GroupHeaderControl, then walks
 * the WPF visual tree of the docking frame to the matching GroupControlTabItem, which is cached on
 * the header. When the header is active and the tab animation setting is on, the border gets a
 * gradient whose stop animates without end.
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
using Microsoft.VisualStudio.Platform.WindowManagement.DTE;
using Microsoft.VisualStudio.PlatformUI.Shell.Controls;
using Microsoft.VisualStudio.TextManager.Interop;
using SSMSToolsPackFeatures.WindowColoring;
using Color = System.Drawing.Color;

[ComVisible(false)]
public partial class WindowColorController : Quad
{
    /// <summary>
    /// Cleared and refilled by InitializeRegexs; keys are upper-cased server names, with a
    /// "n(name)" form for repeated names.
    /// </summary>
    private SortedList<string, WidgetStyle> windowColoringRegexs;

    /// <summary>
    /// UpdateTabExecAnimation returns at once while this is false.
    /// </summary>
    private bool ShowAnimation;

    /// <summary>
    /// Refreshed after each rebuild of the rules, but only when set; the constructor leaves it
    /// null.
    /// </summary>
    private TreeHost WindowColorRefresh;

    private RegisteredServersTreeHost WindowColorInfo;

    public override ApplicationSettingsBase Settings
    {
        get
        {
            return WindowColoringSettings.Instance;
        }
    }

    /// <summary>
    /// Puts the class name into the shared settings object's context before any instance uses the
    /// settings.
    /// </summary>
    static WindowColorController()
    {
        WindowColoringSettings.Instance.Context["ClassName"] = "WindowColoring";
    }

    /// <summary>
    /// Marks the active window's header as active; propEvents_WindowTabChanged clears the flag
    /// again when the tab changes.
    /// </summary>
    private void Timer1_Tick()
    {
        if (WindowColoringSettings.Instance.ShowExecAnimationOnTab)
        {
            System.Windows.Forms.Control activeControl = base.Host.Windows.ActiveControl;
            if (activeControl != null)
            {
                GroupHeaderControl header = GetSSMSWindow(activeControl);
                if (header != null)
                {
                    header.SetIsActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Resolves the text view to its document, the document to its tab control, and that control to
    /// its header, then repaints the tab with the active flag cleared.
    /// </summary>
    private void propEvents_WindowTabChanged(IVsTextView view)
    {
        if (WindowColoringSettings.Instance.ShowExecAnimationOnTab)
        {
            EnvDTE.Document fileDocument = base.Host.Windows.GetFileDocument(view);
            if ((fileDocument != null))
            {
                System.Windows.Forms.Control controlTab = base.Host.Windows.GetControlTab(fileDocument);
                if ((controlTab != null))
                {
                    GroupHeaderControl header = GetSSMSWindow(controlTab);
                    if (header != null)
                    {
                        header.SetIsActive(false);
                        BeginUpdateTabExecAnimation(header, fileDocument);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the live list rather than a copy, so callers see each later rebuild, because
    /// InitializeRegexs clears and refills the same instance.
    /// </summary>
    internal SortedList<string, WidgetStyle> GetPageEntries()
    {
        return windowColoringRegexs;
    }

    private void CustomEvents_OnWindowActivated(string guid, int id, ref object customIn, ref object customOut)
    {
        ApplyWindowColors(null);
    }

    /// <summary>
    /// Runs on a background worker, so the reload is sent to the UI thread through the dispatcher,
    /// since it repaints WPF elements and refreshes controls.
    /// </summary>
    private void bgList_DoWork(object sender, DoWorkEventArgs e)
    {
        FindMatchingProcesses();
        System.Windows.Application.Current.Dispatcher.Invoke(new Action(ReloadSettings));
    }

    private void ReloadSettings()
    {
        InitializeRegexs(direct: false);
    }

    private void InitializeRegexs(bool direct)
    {
        windowColoringRegexs.Clear();
        int num = 0;
        DateTime now = DateTime.Now;
        // Shared by all repeats: names "A", "a", "A" give keys "A", "1(A)" and "2(A)".
        int duplicateCount = 1;
        // Seeded from the current millisecond and used only for default strip colors.
        Random random = new Random(now.Millisecond);
        while (num < WindowColoringSettings.Instance.ServerName.Count)
        {
            string text = WindowColoringSettings.Instance.ServerName[num];
            if (windowColoringRegexs.ContainsKey(text.ToUpper()))
            {
                text = string.Format("{0}({1})", duplicateCount, text);
                duplicateCount++;
            }
            // Each block below pads one parallel settings collection so that index num exists,
            // writing the default back into the settings.
            if (WindowColoringSettings.Instance.StripIsRegex.Count <= num)
            {
                WindowColoringSettings.Instance.StripIsRegex.Add(bool.FalseString);
            }
            if (WindowColoringSettings.Instance.ColoringEnabled.Count <= num)
            {
                WindowColoringSettings.Instance.ColoringEnabled.Add(bool.TrueString);
            }
            if (WindowColoringSettings.Instance.StripDock.Count <= num)
            {
                WindowColoringSettings.Instance.StripDock.Add(Convert.ToInt32(StripDockStyle.Top).ToString());
            }
            if (WindowColoringSettings.Instance.StripColor.Count <= num)
            {
                // Random.Next excludes its upper bound, so each channel falls in 0 to 34, giving a
                // dark default color.
                WindowColoringSettings.Instance.StripColor.Add(Color.FromArgb(random.Next(0, 35), random.Next(0, 35), random.Next(0, 35)).ToArgb().ToString());
            }
            if (WindowColoringSettings.Instance.CustomText.Count <= num)
            {
                WindowColoringSettings.Instance.CustomText.Add("");
            }
            if (WindowColoringSettings.Instance.CustomTextColor.Count <= num)
            {
                WindowColoringSettings.Instance.CustomTextColor.Add(Color.Black.ToArgb().ToString());
            }
            // Convert.ToBoolean and Convert.ToInt32 throw FormatException if a stored string
            // cannot be parsed.
            WidgetStyle windowColoringSetting = new WidgetStyle(text, Convert.ToBoolean(WindowColoringSettings.Instance.StripIsRegex[num]), Convert.ToBoolean(WindowColoringSettings.Instance.ColoringEnabled[num]), Convert.ToInt32(WindowColoringSettings.Instance.StripDock[num]), Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Instance.StripColor[num])), WindowColoringSettings.Instance.CustomText[num], Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Instance.CustomTextColor[num])));
            windowColoringRegexs.Add(text.ToUpper(), windowColoringSetting);
            num++;
        }
        // Repaints all windows with the rebuilt rules before the tree hosts are refreshed.
        ApplyWindowColors(null);
        if (WindowColorRefresh != null)
        {
            WindowColorRefresh.Refresh();
        }
        if (WindowColorInfo != null)
        {
            WindowColorInfo.Refresh();
        }
    }

    /// <summary>
    /// Scans the child controls from last to first and returns the first GroupHeaderControl found,
    /// or null if there is none.
    /// </summary>
    private GroupHeaderControl GetSSMSWindow(System.Windows.Forms.Control ctrls)
    {
        for (int i = ctrls.Controls.Count - 1; i >= 0; i--)
        {
            System.Windows.Forms.Control control = ctrls.Controls[i];
            if (control is GroupHeaderControl)
            {
                return control as GroupHeaderControl;
            }
        }
        return null;
    }

    /// <summary>
    /// Colors the border of the document's tab. Any missing frame, view, tab item or visual child
    /// ends the call without changes.
    /// </summary>
    private void UpdateTabExecAnimation(GroupHeaderControl controlParentGroupItem, EnvDTE.Document doc)
    {
        if (!ShowAnimation || doc == null || controlParentGroupItem == null)
        {
            return;
        }
        if (base.Host.Windows.GetDocumentFrame(doc) == null)
        {
            return;
        }
        if (!(doc.ActiveWindow is WindowBase))
        {
            return;
        }
        Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame frame = base.Host.Windows.LookupDockingWindowFrame(doc.ActiveWindow) as Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame;
        Microsoft.VisualStudio.PlatformUI.Shell.View view = frame.FrameView;
        if (view == null)
        {
            return;
        }
        // The cached tab item is reused unless it is missing or no longer has a visual parent;
        // otherwise it is searched for again from the view's content.
        if (controlParentGroupItem.GetTabItem() == null || VisualTreeHelper.GetParent(controlParentGroupItem.GetTabItem()) == null)
        {
            controlParentGroupItem.SetTabItem(null);
            DependencyObject parent = VisualTreeHelper.GetParent(view.Content as DependencyObject);
            if (parent == null)
            {
                return;
            }
            Grid val = GetParentGrid(parent);
            if (val == null)
            {
                return;
            }
            // Among the Grid's DockTarget children, takes those that host a ReorderTabPanel and
            // keeps the tab items of the first such panel.
            IEnumerable<DockTarget> dockTargets = Enumerable.OfType<DockTarget>(val.Children);
            IEnumerable<DockTarget> source = Enumerable.Where(dockTargets, target => target.Child is ReorderTabPanel);
            IEnumerable<GroupControlTabItem> list = Enumerable.FirstOrDefault(Enumerable.Select(source, target => Enumerable.OfType<GroupControlTabItem>((target.Child as ReorderTabPanel).Children)));
            if (list == null)
            {
                return;
            }
            List<GroupControlTabItem> list2 = Enumerable.ToList(list);
            if (list2 != null)
            {
                // The tab belonging to this document is the one whose DataContext is the frame's
                // view.
                GroupControlTabItem tabItem = Enumerable.FirstOrDefault(Enumerable.Where(list2, item => item.DataContext == (object)view));
                if (tabItem == null)
                {
                    return;
                }
                controlParentGroupItem.SetTabItem(tabItem);
            }
        }
        if (controlParentGroupItem.GetTabItem() == null)
        {
            return;
        }
        if (VisualTreeHelper.GetChildrenCount(controlParentGroupItem.GetTabItem()) == 0)
        {
            return;
        }
        // Expects the tab item's first child to have a Border as its own first child.
        DependencyObject child = VisualTreeHelper.GetChild(controlParentGroupItem.GetTabItem(), 0);
        if (VisualTreeHelper.GetChildrenCount(child) == 0)
        {
            return;
        }
        Border border = VisualTreeHelper.GetChild(child, 0) as Border;
        // For a hidden header, clearing the local values lets the style's border come back.
        if (!controlParentGroupItem.Visible)
        {
            border.ClearValue(System.Windows.Controls.Control.BorderBrushProperty);
            border.ClearValue(System.Windows.Controls.Control.BorderThicknessProperty);
            return;
        }
        Color displayColor = controlParentGroupItem.GetDisplayColor();
        // Copies the System.Drawing color into a WPF color channel by channel, alpha included.
        System.Windows.Media.Color color = System.Windows.Media.Color.FromArgb(displayColor.A, displayColor.R, displayColor.G, displayColor.B);
        if (WindowColoringSettings.Instance.ShowExecAnimationOnTab && controlParentGroupItem.GetIsActive())
        {
            System.Windows.Media.Color color2 = System.Windows.Media.Color.FromRgb(35, 242, 238);
            LinearGradientBrush linearGradientBrush = new LinearGradientBrush();
            // Offset 2.0 lies beyond the end of the brush at 1.0, so the visible border blends
            // mostly from the animated stop at 0.0 toward the display color.
            GradientStop gradientStop = new GradientStop(color, 2.0);
            GradientStop gradientStop2 = new GradientStop(color2, 0.0);
            linearGradientBrush.GradientStops.Add(gradientStop);
            linearGradientBrush.GradientStops.Add(gradientStop2);
            ColorAnimation colorAnimation = new ColorAnimation();
            colorAnimation.From = color2;
            colorAnimation.To = color;
            // With AutoReverse each cycle lasts 6 seconds, 3 seconds each way, repeated forever.
            colorAnimation.Duration = TimeSpan.FromSeconds(3.0);
            colorAnimation.AutoReverse = true;
            colorAnimation.RepeatBehavior = RepeatBehavior.Forever;
            border.BorderBrush = linearGradientBrush;
            // Top edge 4 units, other edges 2, in both the animated and the solid case.
            border.BorderThickness = new Thickness(2.0, 4.0, 2.0, 2.0);
            gradientStop2.BeginAnimation(GradientStop.ColorProperty, colorAnimation);
            return;
        }

        SolidColorBrush borderBrush = new SolidColorBrush(color);
        border.BorderBrush = borderBrush;
        border.BorderThickness = new Thickness(2.0, 4.0, 2.0, 2.0);
    }

    /// <summary>
    /// Walks up the visual tree, the given object included, and returns the first Grid, or null
    /// when the root is reached.
    /// </summary>
    private Grid GetParentGrid(DependencyObject obj)
    {
        Grid grid = obj as Grid;
        if (grid != null)
        {
            return grid;
        }
        obj = VisualTreeHelper.GetParent(obj);
        if (obj == null)
        {
            return null;
        }
        return GetParentGrid(obj);
    }

    /// <summary>
    /// Shows the settings dialog modally, reloads the rules only on OK, and returns whether it did;
    /// the dialog is disposed either way.
    /// </summary>
    private bool ShowConnectionProperties()
    {
        using (ColorSettingsDialog windowColoringSettingsForm = new ColorSettingsDialog())
        {
            if (windowColoringSettingsForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }
            ReloadSettings();
        }
        return true;
    }

    /// <summary>
    /// Starts with an empty rule list and no tree hosts; the rules stay empty until
    /// InitializeRegexs runs.
    /// </summary>
    public WindowColorController()
    {
        windowColoringRegexs = new SortedList<string, WidgetStyle>();
        WindowColorRefresh = null;
        WindowColorInfo = null;
    }
}
