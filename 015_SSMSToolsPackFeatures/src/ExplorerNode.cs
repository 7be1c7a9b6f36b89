/*
 * Defines an Object Explorer node that wraps a navigable item, records whether it was loaded in
 * the same context as its parent, and optionally belongs to a workspace. Every constructor and
 * accessor follows the same pattern using PostSharp aspect advice from AdviceHost28. OnEntry is
 * called before the body and OnException when the body throws. OnExit is called in a finally
 * block. The advice's FlowBehavior decides whether a caught exception is swallowed or thrown. The
 * state is three fields. Constructors fill them, and the Get and Set methods read or replace them.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using System;
internal sealed class ExplorerNode : ObjectNode
{
    /// <summary>
    /// May be null when the node was built without a workspace or SetOwner was given null; GetOwner
    /// substitutes Workspace.Default on read without storing it here.
    /// </summary>
    private Workspace owner;
    /// <summary>
    /// Set by the two-argument constructor and afterwards only through SetLoaded; RefreshText reads
    /// it back.
    /// </summary>
    private bool loaded;
    /// <summary>
    /// Holds the navigable item passed to the constructor, possibly null; only SetItem writes it.
    /// </summary>
    private INavigableItem item;
    public ExplorerNode()
    {
        MethodExecutionArgs executionArgs;
        // There are no parameters, so the advice gets Arguments.Empty, and MethodExecutionArgs is
        // given a null instance.
        Arguments arguments = Arguments.Empty;
        executionArgs=new MethodExecutionArgs((object) null, arguments);
        AdviceHost28.b.OnEntry(executionArgs);
        // The try body is empty, so OnException cannot fire from it; an exception from OnEntry
        // itself is raised before the try, so OnExit is then skipped.
        try
        {
        }
        catch (Exception exception)
        {
            executionArgs.Exception = exception;
            AdviceHost28.b.OnException(executionArgs);
            // Continue and Return both clear the exception and let the method finish normally,
            // with fields left as they were at the failure; ThrowException throws whatever
            // Exception now holds, which the advice may have replaced, starting a new stack trace;
            // any other value rethrows the original with its stack intact.
            switch (executionArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    executionArgs.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw executionArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            // Runs after a normal finish, a swallowed exception and a thrown one alike.
            AdviceHost28.b.OnExit(executionArgs);
        }
    }

    /// <summary>
    /// The base(name) call runs before OnEntry, so a failure in the base constructor never reaches
    /// this advice.
    /// </summary>
    public ExplorerNode(string name, INavigableItem navigableItem) : base(name)
    {
        MethodExecutionArgs executionArgs;
        Arguments<string, INavigableItem> arguments = new Arguments<string, INavigableItem>();
        arguments.Arg0 = name;
        arguments.Arg1 = navigableItem;
        executionArgs=new MethodExecutionArgs((object) null, (Arguments) arguments);
        AdviceHost28.d.OnEntry(executionArgs);
        try {
            // SetLoaded and SetItem carry their own advice, which runs nested inside this
            // constructor's entry and exit; if IsSameContextAsParent throws and the advice
            // swallows it, loaded stays false and item stays null.
            this.SetLoaded(CustomFoldersPanel.IsSameContextAsParent(navigableItem));
            this.SetItem(navigableItem);
        }
        catch (Exception exception)
        {
            executionArgs.Exception = exception;
            AdviceHost28.d.OnException(executionArgs);
            switch (executionArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    executionArgs.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw executionArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceHost28.d.OnExit(executionArgs);
        }
    }

    /// <summary>
    /// Chaining to this(name, navigableItem) runs that constructor, including its own OnEntry and
    /// OnExit, before f's OnEntry, so loaded and item are set before owner.
    /// </summary>
    public ExplorerNode(string name, INavigableItem navigableItem, Workspace workspace) : this(name, navigableItem)
    {
        MethodExecutionArgs executionArgs;
        Arguments<string, INavigableItem, Workspace> arguments = new Arguments<string, INavigableItem, Workspace>();
        arguments.Arg0 = name;
        arguments.Arg1 = navigableItem;
        arguments.Arg2 = workspace;
        executionArgs=new MethodExecutionArgs((object) null, (Arguments) arguments);
        AdviceHost28.f.OnEntry(executionArgs);
        try {
            // A null workspace is stored as given; GetOwner then falls back to the default.
            owner = workspace;
        }
        catch (Exception exception)
        {
            executionArgs.Exception = exception;
            AdviceHost28.f.OnException(executionArgs);
            switch (executionArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    executionArgs.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw executionArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceHost28.f.OnExit(executionArgs);
        }
    }

    /// <summary>
    /// Returns the loaded flag only and changes no state; if an exception is swallowed, the result
    /// is the false it was initialised to.
    /// </summary>
    public bool RefreshText()
    {
        bool result = default(bool);
        MethodExecutionArgs executionArgs;
        Arguments arguments = Arguments.Empty;
        executionArgs=new MethodExecutionArgs((object) null, arguments);
        AdviceHost28.h.OnEntry(executionArgs);
        try {
            result = loaded;
        }
        catch (Exception exception)
        {
            executionArgs.Exception = exception;
            AdviceHost28.h.OnException(executionArgs);
            switch (executionArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    executionArgs.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw executionArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceHost28.h.OnExit(executionArgs);
        }
        return result;
    }

    /// <summary>
    /// Protected in a sealed class, so in effect only this class can call it; the constructor is
    /// its one caller here.
    /// </summary>
    protected void SetLoaded(bool value)
    {
        MethodExecutionArgs executionArgs;
        Arguments<bool> arguments = new Arguments<bool>();
        arguments.Arg0 = value;
        executionArgs=new MethodExecutionArgs((object) null, (Arguments) arguments);
        AdviceHost28.j.OnEntry(executionArgs);
        try
        {
            loaded = value;
        }
        catch (Exception exception)
        {
            executionArgs.Exception = exception;
            AdviceHost28.j.OnException(executionArgs);
            switch (executionArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    executionArgs.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw executionArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceHost28.j.OnExit(executionArgs);
        }
    }

    /// <summary>
    /// Returns the item given at construction, which may be null; a swallowed exception also yields
    /// null.
    /// </summary>
    public INavigableItem GetTitle()
    {
        INavigableItem result = default(INavigableItem);
        MethodExecutionArgs executionArgs;
        Arguments arguments = Arguments.Empty;
        executionArgs=new MethodExecutionArgs((object) null, arguments);
        AdviceHost28.l.OnEntry(executionArgs);
        try {
            result = item;
        }
        catch (Exception exception)
        {
            executionArgs.Exception = exception;
            AdviceHost28.l.OnException(executionArgs);
            switch (executionArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    executionArgs.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw executionArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceHost28.l.OnExit(executionArgs);
        }
        return result;
    }

    /// <summary>
    /// Private, and called only from the two-argument constructor, so the item cannot change after
    /// construction.
    /// </summary>
    private void SetItem(INavigableItem value)
    {
        MethodExecutionArgs executionArgs;
        Arguments<INavigableItem> arguments = new Arguments<INavigableItem>();
        arguments.Arg0 = value;
        executionArgs=new MethodExecutionArgs((object) null, (Arguments) arguments);
        AdviceHost28.n.OnEntry(executionArgs);
        try
        {
            item = value;
        }
        catch (Exception exception)
        {
            executionArgs.Exception = exception;
            AdviceHost28.n.OnException(executionArgs);
            switch (executionArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    executionArgs.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw executionArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceHost28.n.OnExit(executionArgs);
        }
    }

    public Workspace GetOwner()
    {
        Workspace result = default(Workspace);
        MethodExecutionArgs executionArgs;
        Arguments arguments = Arguments.Empty;
        executionArgs=new MethodExecutionArgs((object) null, arguments);
        AdviceHost28.p.OnEntry(executionArgs);
        try {
            Workspace workspace = owner;
            // For example, a node built with the two-argument constructor has owner null and
            // returns whatever Workspace.Default yields at the time of each call; the field stays
            // null, so a later SetOwner takes precedence.
            if (workspace==null) {
                workspace=Workspace.Default;
            }
            result=workspace;
        }
        catch (Exception exception)
        {
            executionArgs.Exception = exception;
            AdviceHost28.p.OnException(executionArgs);
            switch (executionArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    executionArgs.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw executionArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceHost28.p.OnExit(executionArgs);
        }
        return result;
    }

    /// <summary>
    /// Accepts null, which makes GetOwner fall back to Workspace.Default again.
    /// </summary>
    public void SetOwner(Workspace value)
    {
        MethodExecutionArgs executionArgs;
        Arguments<Workspace> arguments = new Arguments<Workspace>();
        arguments.Arg0 = value;
        executionArgs=new MethodExecutionArgs((object) null, (Arguments) arguments);
        AdviceHost28.r.OnEntry(executionArgs);
        try
        {
            owner = value;
        }
        catch (Exception exception)
        {
            executionArgs.Exception = exception;
            AdviceHost28.r.OnException(executionArgs);
            switch (executionArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    executionArgs.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw executionArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceHost28.r.OnExit(executionArgs);
        }
    }

    /// <summary>
    /// The static constructor runs before the first instance is built, so AdviceHost28.Run() has
    /// been called before any advice call above.
    /// </summary>
    [DebuggerAspectGeneratedCode]
    static ExplorerNode()
    {
        AdviceHost28.Run();
    }
}
