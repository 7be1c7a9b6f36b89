using static TestHost;
using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using Host;
using Microsoft.VisualStudio;
using Xunit;

// SQL snippets (013 SnippetSettingsPage, created by the connector at the start)
public class SnippetTests
{
    // The settings read each value under a hidden key, and the stand-in answers the key's digits;
    // the test gives the values under those names (the getters' keys, and the setter's key of the
    // snippets, under which the last use is written).
    const string Enabled = "25762", SqlSnippets = "26614", SqlSnippetsWritten = "26570";

    [Fact]
    public void TabAfterAShortcutInTheQueryWindowPutsTheSnippetInItsPlace()
    {
        var settings = (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.SqlSnippet.SqlSnippetSettings, SSMSAddIn").GetMethod("GetInstance").Invoke(null, null);
        var host = new HostWindow();
        host.LoadAddIn();
        host.Show();
        Application.DoEvents();
        try
        {
            Set(settings, Enabled, true);
            Set(settings, SqlSnippets, "<SqlSnippets SettingName=\"SqlSnippets_05\"><SqlSnippet><ShortCut>ssf</ShortCut>" +
                "<SnippetText>SELECT *\nFROM t</SnippetText><IgnorePromptDialog>True</IgnorePromptDialog><LastModification /></SqlSnippet></SqlSnippets>");
            Set(settings, SqlSnippetsWritten, "");
            host.EditorWindow.Activate();
            int Tab(string text)
            {
                host.Editor.Text = text;
                host.Editor.Select(text.Length, 0);
                return host.Queries[0].View.Exec(VSConstants.VSStd2KCmdID.TAB);
            }

            Assert.NotEqual(VSConstants.S_OK, Tab("SELECT 1\n  sff"));      // no such shortcut: the key goes on to the editor
            Assert.Equal("SELECT 1\n  sff", host.Editor.Text);

            Assert.Equal(VSConstants.S_OK, Tab("SELECT 1\n  SSF"));         // shortcuts match without regard to case
            Assert.Equal("SELECT 1\n  SELECT *" + Environment.NewLine + "  FROM t", host.Editor.Text);
            Assert.Contains("<SortDate>", (string)settings[SqlSnippetsWritten]);   // the last use is written
        }
        finally
        {
            foreach (var name in new[] { Enabled, SqlSnippets, SqlSnippetsWritten })
            {
                settings.Properties.Remove(name);
                settings.PropertyValues.Remove(name);
            }
            host.Close();
            Application.DoEvents();
        }
    }
}
