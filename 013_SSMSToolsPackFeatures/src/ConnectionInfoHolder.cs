/*
 * Plain holder pairing a display title with a UI connection info and a shell view element; all
 * three fields start null.
 */
using SSMSToolsPack.AddIn;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.VisualStudio.PlatformUI.Shell;
using PostSharp.Extensibility;


[AddOnGeneratedErrorsAspect(AttributeTargetMemberAttributes = MulticastAttributes.Instance)]
internal sealed class ConnectionInfoHolder
{
    public string Title = null;
    public UIConnectionInfo Connection = null;
    public ViewElement View = null;
}
