using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using EnvDTE;
using EnvDTE80;

using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;

using SSMSToolsPackFeatures.NewQueryTemplate;

public partial class ReplacementTextsProvider
{
    /// <summary>
    /// The connector creates the feature at its start; the feature reads its entries, puts its
    /// editor on the add-in's menu and the replacement of the keys on the query editor's menu.
    /// </summary>
    public ReplacementTextsProvider(AddInConnector owner) : base(owner)
    {
        this.InitializeTokens();
        this.LoadEntries();
        CommandBinder editor = this.Host.Menus.Builder.CreateCommand(vsCommandControlType.vsCommandControlTypeButton, "ReplacementTexts", "Replacement Texts", "Replacement Texts", 0, "");
        editor.AddButton(this.Host.Menus.MainBar);
        editor.SetClickHandler(this.ShowEditor);
        CommandBinder replace = this.Host.Menus.Builder.CreateCommand(vsCommandControlType.vsCommandControlTypeButton, "ReplaceTexts", "Replace Texts", "Replace Texts", 0, "");
        replace.AddButtonAt(this.Host.Menus.EditBar, this.Host.Menus.EditBar.Controls.Count + 1, true);
        replace.SetClickHandler(this.ReplaceInActiveWindow);
        // The new-query template, whose page takes this feature as its context.
        this.Host.ScriptWindows.SubscribeDocumentEvents(null, this.ApplyNewQueryTemplate, null, null);
    }

    /// <summary>
    /// When the template is on, a new, empty query window gets the new-query template with the keys
    /// replaced, and its caret where the template's page left it.
    /// </summary>
    private bool ApplyNewQueryTemplate(Document document)
    {
        // A job that opens a blank window fills it at once; the template waits for that, so only a window left empty gets it.
        System.Threading.SynchronizationContext.Current?.Post(state => this.InsertNewQueryTemplate(document), null);
        return false;
    }
    private void InsertNewQueryTemplate(Document document)
    {
        var template = NewQueryTemplateSettings.Instance();
        TextDocument text = ServiceLocator.GetWindowTextDocument(document.ActiveWindow);
        if (!template.Enabled || text == null || text.EndPoint.AbsoluteCharOffset > 1)
        {
            return;
        }
        text.StartPoint.CreateEditPoint().Insert(this.ExpandTokens(template.NewQueryTemplate, this.ActiveConnection));
        text.Selection.MoveToLineAndOffset(template.CaretLine, template.CaretColumn);
    }

    public override void OnLoaded()
    {
        this.Reload();
    }

    /// <summary>
    /// Replaces the keys in the active query window's text with their values, on the window's
    /// connection.
    /// </summary>
    private bool ReplaceInActiveWindow()
    {
        TextDocument document = ServiceLocator.GetWindowTextDocument(this.Host.Dte.ActiveWindow);
        if (document == null)
        {
            return false;
        }
        EditPoint start = document.StartPoint.CreateEditPoint();
        string text = start.GetText(document.EndPoint);
        start.ReplaceText(document.EndPoint, this.ExpandTokens(text, this.ActiveConnection), 0);
        return true;
    }

    /// <summary>The active query window's connection; null when there is none.</summary>
    private UIConnectionInfo ActiveConnection
    {
        get
        {
            var active = ServiceLocator.ScriptFactory.CurrentlyActiveWndConnectionInfo;
            return active == null ? null : active.UIConnectionInfo;
        }
    }

    /// <summary>The values the editor shows for the keys it lists first.</summary>
    internal string GetDatabaseName()
    {
        return UIConnectionInfoUtil.GetDatabaseName(this.ActiveConnection);
    }

    internal string GetConnectionName()
    {
        return this.ActiveConnection == null ? "" : this.ActiveConnection.ServerName;
    }

    internal string GetCurrentUser()
    {
        return this.CurrentConnectionUser();
    }

    /// <summary>The editor saved the settings: the entries are read anew.</summary>
    internal void CheckControls()
    {
        this.LoadEntries();
    }

    /// <summary>
    /// Expands every key found in text, expanding each value first so nested keys resolve before
    /// substitution. Recursion stops once depth passes nestingLevel, and deeper text is left as
    /// is. A SQL entry's expanded value runs on the connection, and its result replaces the key.
    /// </summary>
    private string ApplyEntries(string text, List<ReplacementEntry> entries, UIConnectionInfo connectionInfo, int depth)
    {
        var result = text;
        if (depth > this.nestingLevel)
        {
            return result;
        }

        var matching = entries.Where(entry => result.Contains(entry.Key)).ToList();
        foreach (var entry in matching)
        {
            var replacement = this.ApplyEntries(entry.Value, entries, connectionInfo, depth + 1);
            if (entry.IsSql)
            {
                try
                {
                    using (var connection = new SqlConnection(SqlConnectionHelper.GetConnectionString(connectionInfo)))
                    {
                        var command = new SqlCommand(replacement, connection);
                        connection.Open();
                        command.Transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                        var scalar = command.ExecuteScalar();
                        if (scalar == null)
                        {
                            return "--SSMSTOOLSPACKERROR: SQL returned null";
                        }
                        replacement = scalar.ToString();
                    }
                }
                catch (Exception exception)
                {
                    return "--SSMSTOOLSPACKERROR: An error occured when replacing SQL QUERY: " + entry.Key + " with error: " + exception.Message;
                }
            }

            result = result.Replace(entry.Key, replacement);
        }

        return result;
    }
}

namespace SSMSToolsPackFeatures.ReplacementTexts
{
    internal sealed partial class GlobalReplacementTextsSettings
    {
        /// <summary>The settings, under the name the editor reads them.</summary>
        public static GlobalReplacementTextsSettings GetInstance()
        {
            return defaultInstance;
        }
    }
}
