/// <summary>
/// Holds a config file path and a folder path built under Duet.BasePath.
/// </summary>
internal sealed class MemberInvoker {

    private string _configFile;
    private string _rootPath = string.Concat(Duet.BasePath, @"\\ssmstoolspack\\CustomFolders\\");

    public MemberInvoker(string file) {
        _configFile = file;
    }
}
