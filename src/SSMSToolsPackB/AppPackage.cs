/*
 * An async package that keeps a HostContext reference for other code and adds two tool-window
 * helpers.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualStudio.Shell;

public class AppPackage : AsyncPackage
{
    private HostContext _shellPackage;

    public HostContext ShellPackage
    {
        get
        {
            return _shellPackage;
        }
        set
        {
            _shellPackage = value;
        }
    }

    /// <summary>
    /// Hides the base method with new and switches to the main thread before delegating, so callers
    /// may start on a background thread.
    /// </summary>
    public new async Task InitializeToolWindowAsync(Type toolWindowType, int id, CancellationToken cancellationToken = default(CancellationToken))
    {
        await JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);
        await base.InitializeToolWindowAsync(toolWindowType, id, cancellationToken);
    }

    public T GetToolWindow<T>(bool create) where T : class
    {
        // Looks up instance 0 and creates it when create is true. The result is null if the window
        // is missing or not a T.
        return base.FindToolWindow(typeof(T), 0, create) as T;
    }
}
