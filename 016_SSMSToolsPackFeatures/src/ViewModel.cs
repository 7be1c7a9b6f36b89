/// <summary>
/// Holds a label, an SMO connection info and a shell view element together.
/// </summary>
internal sealed class ViewModel
{
    public string Label;
    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo Connection;
    public Microsoft.VisualStudio.PlatformUI.Shell.ViewElement View;
}
