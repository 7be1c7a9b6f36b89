using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SSMSToolsPackFeatures.General;

/// <summary>
/// The options dialog's feature pages: each built option page shows on a tab beside General, and
/// OK or Apply applies them with the general settings.
/// </summary>
internal sealed partial class OptionsForm
{
    private readonly List<SettingsDialogBase> featurePages = new List<SettingsDialogBase>();

    /// <summary>The general settings, kept where the base's Apply saves them.</summary>
    private GeneralSettings _currSettings
    {
        get { return (GeneralSettings)this.LocalSettings; }
        set { this.LocalSettings = value; }
    }

    protected override void OnLoad(EventArgs e)
    {
        string[] captions = { "Editor", "Insert Statements", "Excel Export", "Format T-SQL" };
        SettingsDialogBase[] pages = { new EdPlusOptionsForm(), new InsertStatementsOptionsForm(), new ExcelExportOptionsPage(), new OptionsForm3() };
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].TopLevel = false;
            pages[i].FormBorderStyle = FormBorderStyle.None;
            pages[i].Dock = DockStyle.Fill;
            TabPage tab = new TabPage(captions[i]);
            tab.Controls.Add(pages[i]);
            this.tabsFeatures.TabPages.Add(tab);
            pages[i].Show();
            this.featurePages.Add(pages[i]);
        }
        base.OnLoad(e);
    }

    protected override bool ApplySettings()
    {
        foreach (SettingsDialogBase page in this.featurePages)
        {
            if (!page.Apply())
            {
                return false;
            }
        }
        return base.ApplySettings();
    }

    private void CheckForVersionUpdate(object sender, EventArgs e)
    {
        string latest = this.helper.GetLatestVersion();
        // A newer version than this one offers the button that opens the updates site.
        Version version;
        this.btnOpenUpdatesWebsite.Visible = Version.TryParse(latest, out version) && version > base.GetType().Assembly.GetName().Version;
        this.lblVersionCheckDone.Visible = true;
    }
}
