/*
 * Runs CRUD generation on a background worker, writes the result into the active editor window,
 * opens a settings dialog and builds log line text. Every member wraps its body in the same
 * pattern. It packs its arguments into a MethodExecutionArgs and calls OnEntry on a handler from
 * CrudGeneratorAspects. An exception goes to OnException, whose FlowBehavior decides whether to
 * swallow it and return a default or to throw. OnExit runs in finally on every path. DoWork stores
 * the generated result in the worker's f field and InsertResultIntoEditor reads that field, so
 * DoWork must complete first.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using SSMSToolsPackFeatures.CrudGenerator;

[System.Runtime.InteropServices.ComVisible(false)]
public partial class CrudGeneratorCommand : Quad
{
    /// <summary>
    /// Handed to CrudGeneratorDialog each time ShowSettingsDialog opens the dialog.
    /// </summary>
    private ReplacementTextsProvider bui;

    /// <summary>
    /// Runs once before the type is first used. CrudGeneratorAspects.a() is called before handler b
    /// is touched. Then a resource-loaded value is stored in the settings Context under a
    /// resource-loaded key.
    /// </summary>
    static CrudGeneratorCommand()
    {
        CrudGeneratorAspects.a();
        MethodExecutionArgs args = new MethodExecutionArgs(null, PostSharp.Aspects.Arguments.Empty);
        CrudGeneratorAspects.b.OnEntry(args);
        try
        {
            CRUDGeneratorSettings.a().Context[ResourceStringLoader.GetString(96524)] = ResourceStringLoader.GetString(96534);
        } catch (Exception exception)
        {
            args.Exception = exception;
            CrudGeneratorAspects.b.OnException(args);
            // The FlowBehavior set by OnException picks the outcome. Continue and Return clear the
            // exception and leave the constructor normally. ThrowException throws whatever
            // exception the handler left in args. Any other value rethrows the original exception
            // with its stack trace.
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
            CrudGeneratorAspects.b.OnExit(args);
        }
    }

    /// <summary>
    /// Returns the object from CRUDGeneratorSettings.a(), whose Context the static constructor
    /// writes to. It yields null if the handler swallows an exception.
    /// </summary>
    public override System.Configuration.ApplicationSettingsBase Settings
    {
        get
        {
            MethodExecutionArgs args = new MethodExecutionArgs(null, PostSharp.Aspects.Arguments.Empty);
            CrudGeneratorAspects.f.OnEntry(args);
            try
            {
                return CRUDGeneratorSettings.a();
            } catch (Exception exception)
            {
                args.Exception = exception;
                CrudGeneratorAspects.f.OnException(args);
                switch (args.FlowBehavior)
                {
                    case FlowBehavior.Continue:
                    case FlowBehavior.Return:
                        args.Exception = null;
                        return null;
                    case FlowBehavior.ThrowException:
                        throw args.Exception;
                    default:
                        throw;
                }
            } finally
            {
                CrudGeneratorAspects.f.OnExit(args);
            }
        }
    }

    /// <summary>
    /// Reports progress 2, then returns false if cancellation is pending. Otherwise it computes the
    /// result, stores it and reports 50. A swallowed exception also returns false, so a false
    /// result does not tell cancellation apart from failure.
    /// </summary>
    public bool DoWork(Trio worker)
    {
        Arguments<Trio> arguments = new Arguments<Trio>();
        arguments.Arg0 = worker;
        MethodExecutionArgs args = new MethodExecutionArgs(null, arguments);
        CrudGeneratorAspects.j.OnEntry(args);
        try
        {
            worker.ReportProgress(2);
            if (worker.CancellationPending)
            {
                return false;
            } else
            {
                // InsertResultIntoEditor later calls ToString on this field, so the editor text
                // comes from this assignment.
                worker.f = this.f(worker);
                worker.ReportProgress(50);
            }
            return true;
        } catch (Exception exception)
        {
            args.Exception = exception;
            CrudGeneratorAspects.j.OnException(args);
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
            CrudGeneratorAspects.j.OnExit(args);
        }
    }

    /// <summary>
    /// Gets the window from base.b.z.n() and its text document from Dyad.a. It returns false
    /// without editing when either is null. Otherwise it returns true after inserting the worker's
    /// result.
    /// </summary>
    public bool InsertResultIntoEditor(Trio worker)
    {
        Arguments<Trio> arguments = new Arguments<Trio>();
        arguments.Arg0 = worker;
        MethodExecutionArgs args = new MethodExecutionArgs(null, arguments);
        CrudGeneratorAspects.l.OnEntry(args);
        try
        {
            EnvDTE.Window textWindow = null;
            textWindow = base.b.z.n();
            if (textWindow == null)
            {
                return false;
            }
            TextDocument tDoc = Dyad.a(textWindow);
            if (tDoc == null)
            {
                return false;
            }
            // Inserting at StartPoint puts the text before any existing content and does not
            // replace it. If worker.f is null this call throws, and the aspect handler decides the
            // return value.
            tDoc.StartPoint.CreateEditPoint().Insert(worker.f.ToString());
            return true;
        } catch (Exception exception)
        {
            args.Exception = exception;
            CrudGeneratorAspects.l.OnException(args);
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
            CrudGeneratorAspects.l.OnExit(args);
        }
    }

    /// <summary>
    /// The dialog is shown modally and disposed when it closes. Its result is ignored, so true is
    /// returned whether the user confirms or cancels. Only a swallowed exception gives false.
    /// </summary>
    private bool ShowSettingsDialog()
    {
        MethodExecutionArgs args = new MethodExecutionArgs(null, PostSharp.Aspects.Arguments.Empty);
        CrudGeneratorAspects.p.OnEntry(args);
        try
        {
            using (CrudGeneratorDialog f = new CrudGeneratorDialog(bui))
            {
                f.ShowDialog();
            }
            return true;
        } catch (Exception exception)
        {
            args.Exception = exception;
            CrudGeneratorAspects.p.OnException(args);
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
            CrudGeneratorAspects.p.OnExit(args);
        }
    }

    /// <summary>
    /// Picks a format by comparing eventType with resource strings. Insert and update concatenate
    /// Log_StartLine, affectedCount, Log_OnlyLineCnt, totalCount and Log_EndLine; for example,
    /// affected 3 and total 10 place 3 before the Log_OnlyLineCnt text and 10 after it. Delete,
    /// list and get use only totalCount. The remaining listed types use position. Any eventType not
    /// listed returns an empty string.
    /// </summary>
    private string FormatLogLine(string eventType, int affectedCount, int totalCount, int position)
    {
        Arguments<string, int, int, int> arguments = new Arguments<string, int, int, int>();
        arguments.Arg0 = eventType;
        arguments.Arg1 = affectedCount;
        arguments.Arg2 = totalCount;
        arguments.Arg3 = position;
        MethodExecutionArgs args = new MethodExecutionArgs(null, arguments);
        CrudGeneratorAspects.t.OnEntry(args);
        try
        {
            string returnValue = string.Empty;
            if (eventType == Resources.Log_EventType_Insert || eventType == Resources.Log_EventType_Update)
            {
                returnValue = Resources.Log_StartLine + affectedCount + Resources.Log_OnlyLineCnt + totalCount + Resources.Log_EndLine;
            } else if (eventType == Resources.Log_EventType_Delete || eventType == Resources.Log_EventType_List || eventType == Resources.Log_EventType_Get)
            {
                returnValue = Resources.Log_StartLine + totalCount + Resources.Log_EndLine;
            } else if (eventType == Resources.Log_EventType_Init || eventType == Resources.Log_EventType_Extract || eventType == Resources.Log_EventType_Table || eventType == Resources.Log_EventType_Procedure || eventType == Resources.Log_EventType_ExecuteStatement || eventType == Resources.Log_EventType_Serialization)
            {
                // -1 marks the start of an operation and returns Log_OperationBegin alone. Any
                // other value, including 0, is written as a position between the start and end
                // texts.
                if (position == -1)
                {
                    returnValue = Resources.Log_OperationBegin;
                } else {
                    returnValue = Resources.Log_StartLine + position + Resources.Log_EndLine;
                }
            }
            return returnValue;
        } catch (Exception exception)
        {
            args.Exception = exception;
            CrudGeneratorAspects.t.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return null;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        } finally
        {
            CrudGeneratorAspects.t.OnExit(args);
        }
    }

    /// <summary>
    /// Holds server, database, credentials, SMO connection info, schema and table together. As a
    /// struct it is copied on assignment, so changing a copy leaves the original unchanged.
    /// </summary>
    private struct ConnectionSettings
    {
        public string ServerName;
        public string DatabaseName;
        public string UserName;
        public string Password;
        public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo ConnectionInfo;
        public string SchemaName;
        public string TableName;
    }
}
