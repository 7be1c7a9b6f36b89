/*
 * Holds one entry of a server tree: name, path, group link, depth and view state.
 */
using System.IO;
using System.Resources;
using System.Text.RegularExpressions;

internal sealed class RegisteredServerNode {
    public string Name;
    public string Path;
    public bool IsGroup;
    public ServerGroup Group;
    public int Depth;
    public bool IsSelected;
    public bool IsExpanded;

}
