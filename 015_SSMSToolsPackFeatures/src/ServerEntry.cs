/*
 * Holds one server's name, description and alias, its owning group, and a DataSet.
 */
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Text.RegularExpressions;

internal sealed class ServerEntry {
    public ServerGroup Group;
    public string ServerName;
    public string Description;
    public string Alias;
    public System.Data.DataSet Data;

}
