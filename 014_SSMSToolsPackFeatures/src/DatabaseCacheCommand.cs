/*
 * Refreshes the database cache for the current connection and shows the cache settings dialog. It
 * uses the same aspect pattern: each member calls OnEntry on a DatabaseCacheAspects handler and
 * routes exceptions through OnException and its FlowBehavior. OnExit is called in finally. The
 * static constructor sets one Context entry on the DbCacheSettings object, once per type load.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using PostSharp.Aspects;
using SSMSToolsPackFeatures.DatabaseCache;

[System.Runtime.InteropServices.ComVisible(false)]
public partial class DatabaseCacheCommand : Quad
{
    /// <summary>
    /// DatabaseCacheAspects.a() is called before handler b is used. If setting the entry throws and
    /// the handler swallows it, the Context entry stays unset and the constructor still completes.
    /// </summary>
    static DatabaseCacheCommand()
    {
        DatabaseCacheAspects.a();
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        DatabaseCacheAspects.b.OnEntry(args);
        try
        {
            DbCacheSettings.a().Context[ResourceStringLoader.GetString(96078)] = ResourceStringLoader.GetString(96080);
        } catch (Exception exception)
        {
            args.Exception = exception;
            DatabaseCacheAspects.b.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        } finally
        {
            DatabaseCacheAspects.b.OnExit(args);
        }
    }

    /// <summary>
    /// Takes the connection info from base.b.z.f and passes it to base.b.ac.h together with two
    /// empty strings. Returns true when that call completes and false when the handler swallows an
    /// exception.
    /// </summary>
    private bool RefreshDatabaseCache()
    {
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        DatabaseCacheAspects.l.OnEntry(args);
        try
        {
            UIConnectionInfo uiConnectionInfo = base.b.z.f;
            base.b.ac.h(uiConnectionInfo, "", "");
            return true;
        } catch (Exception exception)
        {
            args.Exception = exception;
            DatabaseCacheAspects.l.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return false;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        } finally
        {
            DatabaseCacheAspects.l.OnExit(args);
        }
    }

    /// <summary>
    /// The dialog receives base.b and is disposed after closing. Only an OK result triggers
    /// this.a(); cancelling does nothing more. Both paths return true, and false comes only from a
    /// swallowed exception.
    /// </summary>
    private bool ShowSettingsDialog()
    {
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        DatabaseCacheAspects.r.OnEntry(args);
        try
        {
            using (DatabaseCacheSettingsDialog dbCacheMinSizeForm = new DatabaseCacheSettingsDialog(base.b))
            {
                if (dbCacheMinSizeForm.ShowDialog() == DialogResult.OK)
                {
                    this.a();
                }
            }
            return true;
        } catch (Exception exception)
        {
            args.Exception = exception;
            DatabaseCacheAspects.r.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return false;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        } finally
        {
            DatabaseCacheAspects.r.OnExit(args);
        }
    }
}
