/*
 * Registered server entry that points back to its owning group node and carries a DataSet.
 */
using System.Data;

internal sealed class ServerRegistrationNode
{
    public ServerGroupNode Owner;
    public string Name;
    public string ServerName;
    public string Description;
    public DataSet Data;
}
