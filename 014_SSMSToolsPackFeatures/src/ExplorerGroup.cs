#region Using Directives
// ----------------------------------------------------------------------------------------
// Using
// ----------------------------------------------------------------------------------------
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Security;
#endregion

/// <summary>
/// Describes a single profile.
/// </summary>
internal sealed class ExplorerGroup
{
    /// <summary>
    /// Default profile.
    /// </summary>
    public static readonly ExplorerGroup Default = new ExplorerGroup("", "", false);

    /// <summary>
    /// Window list.
    /// </summary>
    private System.ComponentModel.BindingList<ExplorerItem> _Windows;

    /// <summary>
    /// Profile name.
    /// </summary>
    private string _ProfileName;

    /// <summary>
    /// Describes if profile is enabled.
    /// </summary>
    private bool _IsEnabled;

    /// <summary>
    /// Settings path.
    /// </summary>
    private string _WorkspacePath;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExplorerGroup" /> class.
    /// </summary>
    /// <param name="profileName">Profile name.</param>
    /// <param name="currentWorkspacePath">Current workspace path.</param>
    /// <param name="isEnabled">Controls if profile will be enabled.</param>
    public ExplorerGroup(string profileName, string currentWorkspacePath, bool isEnabled)
    {
        this.SetProfileName(profileName);
        this._Windows = new System.ComponentModel.BindingList<ExplorerItem>();
        this.SetWorkspacePath(currentWorkspacePath);
        this.SetEnabled(isEnabled);
    }

    /// <summary>
    /// Returns the profile name.
    /// </summary>
    /// <returns></returns>
    public string GetName()
    {
        return this._ProfileName;
    }

    /// <summary>
    /// Sets the name of the profile.
    /// </summary>
    /// <param name="Name">Name of the profile.</param>
    private void SetProfileName(string Name)
    {
        this._ProfileName = Name;
    }

    /// <summary>
    /// Returns whether the profile is enabled.
    /// </summary>
    /// <returns></returns>
    public bool IsEnabled()
    {
        return this._IsEnabled;
    }

    /// <summary>
    /// Sets the enabled flag.
    /// </summary>
    /// <param name="enabled">if set to <c>true</c> the profile is enabled.</param>
    public void SetEnabled(bool enabled)
    {
        this._IsEnabled = enabled;
    }

    /// <summary>
    /// Returns the workspace path.
    /// </summary>
    /// <returns></returns>
    public string GetLabel()
    {
        return this._WorkspacePath;
    }

    /// <summary>
    /// Sets the workspace path.
    /// </summary>
    /// <param name="path">The workspace path.</param>
    private void SetWorkspacePath(string path)
    {
        this._WorkspacePath = path;
    }

    /// <summary>
    /// Sets the name and the workspace path of the profile.
    /// </summary>
    /// <param name="Name">Name of the profile.</param>
    /// <param name="path">The workspace path.</param>
    public void Configure(string Name, string path)
    {
        this.SetProfileName(Name);
        this.SetWorkspacePath(path);
    }

    /// <summary>
    /// Appends window record to the profile.
    /// </summary>
    /// <param name="window">The window.</param>
    public void Add(ExplorerItem window)
    {
        // Null and already-present entries are ignored, so an entry appears at most once. Contains
        // relies on ExplorerItem equality.
        if (window != null)
            if (_Windows.Contains(window) == false)
                _Windows.Add(window);
    }

    /// <summary>
    /// Reloads the windows ORDERED.
    /// </summary>
    public void SortItems()
    {
        // Builds a new list rather than sorting in place, so a BindingList obtained earlier from
        // GetItems keeps the old order and no longer sees later adds or removes. OrderBy is
        // stable, so items with equal line numbers keep their relative order.
        this._Windows = new System.ComponentModel.BindingList<ExplorerItem>(this._Windows.OrderBy(f => f.GetLineNumber()).ToList());
    }

    /// <summary>
    /// Finds the window by query.
    /// </summary>
    /// <param name="query">The query.</param>
    /// <returns></returns>
    public ExplorerItem FindItem(Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INavigableItem query)
    {
        foreach (ExplorerItem wnd in _Windows)
        {
            // Returns the first match in list order, so the result can change after SortItems.
            if (wnd.SameAs(query) == false)
                continue;
            return wnd;
        }
        return null;
    }

    /// <summary>
    /// Finds the window by server name.
    /// </summary>
    /// <param name="ServerName">Name of the server.</param>
    /// <returns></returns>
    public ExplorerItem FindByKey(string ServerName)
    {
        // Return The First
        return _Windows.Where(wn => wn.GetServerName() == ServerName).FirstOrDefault();
    }

    /// <summary>
    /// Returns the windows.
    /// </summary>
    /// <returns></returns>
    public System.ComponentModel.BindingList<ExplorerItem> GetItems()
    {
        return this._Windows;
    }

    /// <summary>
    /// Removes the window.
    /// </summary>
    /// <param name="window">The window.</param>
    public void Remove(ExplorerItem window)
    {
        // Remove on a BindingList returns false when the entry is absent, so removing an unknown
        // entry does nothing.
        if (window != null)
            _Windows.Remove(window);
    }

    /// <summary>
    /// Returns a string representation of this instance.
    /// </summary>
    /// <returns></returns>
    public string ToXml()
    {
        // Name and path are escaped so quotes, ampersands and angle brackets cannot break the
        // single-quoted attributes. The flag is written through bool.ToString as "True" or
        // "False", which bool.Parse in Parse accepts back.
        string res = string.Format("<Profile Name='{0}' WorkspacePath='{1}' Editable='{2}'>\r\n",
            SecurityElement.Escape(this.GetName()),
            SecurityElement.Escape(this.GetLabel()),
            this.IsEnabled());
        // Window fragments are appended in current list order, so call SortItems first if the
        // saved XML should be ordered by line number.
        foreach (ExplorerItem wnd in _Windows)
            res += wnd.ToXml();
        return res + "</Profile>";
    }

    /// <summary>
    /// Loads workspace from XML.
    /// </summary>
    /// <param name="packageXml">The package XML.</param>
    /// <returns></returns>
    public static ExplorerGroup Parse(string packageXml)
    {
        // Throws on malformed XML. A missing Name, WorkspacePath or Editable attribute makes the
        // Value access throw a NullReferenceException rather than return null.
        XDocument profileXml = XDocument.Parse(packageXml);
        string profileName = profileXml.Root.Attribute("Name").Value;
        // A blank name or path yields null instead of a group, so callers must check the result.
        // Because of this rule, the Default group, which has empty values, cannot be read back
        // from its own ToXml output.
        if (string.IsNullOrWhiteSpace(profileName))
            return null; // Failure
        string workspacePath = profileXml.Root.Attribute("WorkspacePath").Value;
        if (string.IsNullOrWhiteSpace(workspacePath))
            return null;
        // bool.Parse throws FormatException for anything other than true or false, ignoring case
        // and surrounding whitespace.
        bool isEnabled = bool.Parse(profileXml.Root.Attribute("Editable").Value);
        ExplorerGroup loadedProfile = new ExplorerGroup(profileName, workspacePath, isEnabled);
        // Only direct child elements named Window are loaded; any other elements are skipped.
        foreach (XElement element in profileXml.Root.Elements())
        {
            if (element.Name == "Window")
            {
                ExplorerItem windowProps = ExplorerItem.LoadFromProfileXML(element);
                // Add drops null results and entries that are already present, so duplicate
                // windows in the XML collapse into one.
                loadedProfile.Add(windowProps);
            }
        }
        return loadedProfile;

    }
}
