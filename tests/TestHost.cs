using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;

/// <summary>What the tests share: the host's menu items, and a started host with its connector.</summary>
static class TestHost
{
    public static IEnumerable<ToolStripItem> All(ToolStripItemCollection items) =>
        items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem d ? All(d.DropDownItems) : new ToolStripItem[0]));

    public static void WithHost(Action<HostWindow, AddInConnector> body)
    {
        var host = new HostWindow();
        host.LoadAddIn();
        host.Show();
        Application.DoEvents();
        try { body(host, (AddInConnector)typeof(SSMSToolsPack.Connect).GetField("host", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.Package)); }
        finally { host.Close(); Application.DoEvents(); }
    }

    /// <summary>The item with this text on the Object Explorer's node menu of the node, as a right-click on it shows the menu.</summary>
    public static ToolStripItem NodeMenuItem(HostWindow host, TreeNode node, string text)
    {
        host.Explorer.SelectedNode = node;
        var menu = host.Explorer.ContextMenuStrip;
        menu.Show(host.Explorer, 0, 0);
        var item = All(menu.Items).Single(i => i.Text == text);
        menu.Close();
        return item;
    }

    /// <summary>The result of the background task that the open progress form runs, once it has one; the form is then closed.</summary>
    public static string ProgressResult()
    {
        var progress = Application.OpenForms.OfType<ProgressForm>().Single();
        var result = Field<Label>(progress, "resultLabel");
        for (int i = 0; i < 1500 && (result.Text == "" || result.Text == "Running..."); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        progress.Close();
        return result.Text;
    }

    /// <summary>A form's own field.</summary>
    public static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

    /// <summary>Runs the action on the first open form of that type once it shows (a modal dialog), while the click runs; then closes it.</summary>
    public static void WhenOpen(string formType, Action<Form> act, Action click)
    {
        var timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formType);
            if (form == null) return;
            timer.Stop();
            try { act(form); } finally { form.Close(); }
        };
        try { timer.Start(); click(); }
        finally { timer.Dispose(); }
    }

    /// <summary>The error that the host shows in its message box (a failed command) while the click runs.</summary>
    public static string ErrorShown(Action click)
    {
        string text = null;
        WhenOpen("MessageBoxForm", box => text = Field<string>(box, "msgbox_text"), click);
        return text;
    }

    /// <summary>The query editor's extras' settings (EdPlus), which the editor's jobs switch on.</summary>
    public static ApplicationSettingsBase EdPlus => (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.EdPlus.EdPlusSettings, SSMSAddIn").GetMethod("Default").Invoke(null, null);

    /// <summary>A setting's value under a name of the test's own, added to the settings when they lack it. A value
    /// that a page's save stored under that name is no property's, so a new one takes its place.</summary>
    public static void Set(ApplicationSettingsBase settings, string name, object value)
    {
        if (settings.Properties[name] == null)
        {
            var property = new SettingsProperty(name, value.GetType(), settings.Properties.Cast<SettingsProperty>().First().Provider,
                false, value.ToString(), SettingsSerializeAs.String, new SettingsAttributeDictionary(), false, false);
            settings.Properties.Add(property);
            settings.PropertyValues.Remove(name);
            settings.PropertyValues.Add(new SettingsPropertyValue(property));
        }
        settings[name] = value;
    }
}
