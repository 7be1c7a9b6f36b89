/*
 * Tracks a history tool window and the ActionLogSink pane behind it, forwarding caught actions to
 * the pane and reading, setting and saving the window's visibility. Pane() recovers the sink from
 * _windowPaneLocker with an as-cast, so Record, GetWindowPane and ReuseWindowPane all depend on
 * that field holding an ActionLogSink. GetWindowPane binds a text view and, when _windowRestored
 * is set, shows the window once and clears the flag. ReuseWindowPane rebinds an existing pane and
 * reports false when there is none. Each method is wrapped in PostSharp aspect calls from
 * MethodCacheHolder10, whose FlowBehavior decides whether an exception is swallowed or rethrown.
 */
using SSMSToolsPackFeatures.SqlHistory;

internal sealed class WindowHistoryTracker {
    
    /// <summary>
    /// The field is typed as object, but it holds the pane, and Pane() casts it back to
    /// ActionLogSink.
    /// </summary>
    private object _windowPaneLocker;
    
    /// <summary>
    /// One-shot flag that GetWindowPane reads and then clears.
    /// </summary>
    private bool _windowRestored;
    
    /// <summary>
    /// Its Visible property is what GetWindowVisible reads and SetWindowVisible writes.
    /// </summary>
    private EnvDTE80.Window2 _historyToolWindow;
    
    private ActionLogSink Pane() {
        ActionLogSink windowFrameResult = default(ActionLogSink);
        PostSharp.Aspects.MethodExecutionArgs methodExecutionTag0;
        PostSharp.Aspects.Arguments aspectArgs_96 = PostSharp.Aspects.Arguments.Empty;
        methodExecutionTag0 = new PostSharp.Aspects.MethodExecutionArgs(null, aspectArgs_96);
        MethodCacheHolder10.Aspect01.OnEntry(methodExecutionTag0);
        try {
            // The as-cast yields null, rather than throwing, when the field is null or holds
            // another type. ReuseWindowPane checks for null. Record and GetWindowPane call through
            // the result directly, so a null pane raises NullReferenceException into their own
            // aspect handlers.
            windowFrameResult = (_windowPaneLocker as ActionLogSink);
        }
        catch (System.Exception methodInterceptionAspect11) {
            methodExecutionTag0.Exception = methodInterceptionAspect11;
            MethodCacheHolder10.Aspect01.OnException(methodExecutionTag0);
            // If the aspect swallows the exception, the result keeps its default of null.
            switch (methodExecutionTag0.FlowBehavior) {
                case PostSharp.Aspects.FlowBehavior.Continue:
                case PostSharp.Aspects.FlowBehavior.Return:
                    methodExecutionTag0.Exception = null;
                    break;
                case PostSharp.Aspects.FlowBehavior.ThrowException:
                    throw methodExecutionTag0.Exception;
                default:
                    throw;
            }
        }
        finally {
            MethodCacheHolder10.Aspect01.OnExit(methodExecutionTag0);
        }
        // The return sits outside the try, so a swallowed exception still returns the default
        // null.
        return windowFrameResult;
    }
    
    public bool GetWindowVisible() {
        bool booleanResult = default(bool);
        PostSharp.Aspects.MethodExecutionArgs methodExecutionTag1;
        PostSharp.Aspects.Arguments aspectArgs_97 = PostSharp.Aspects.Arguments.Empty;
        methodExecutionTag1 = new PostSharp.Aspects.MethodExecutionArgs(null, aspectArgs_97);
        MethodCacheHolder10.Aspect02.OnEntry(methodExecutionTag1);
        try {
            bool isValueCreated;
            // The inner catch turns any failure to read Visible, such as a null window reference,
            // into false. Those failures therefore never reach the aspect's OnException.
            try {
                isValueCreated = _historyToolWindow.Visible;
            }
            catch {
                isValueCreated = false;
            }
            booleanResult = isValueCreated;
        }
        catch (System.Exception methodInterceptionAspect12) {
            methodExecutionTag1.Exception = methodInterceptionAspect12;
            MethodCacheHolder10.Aspect02.OnException(methodExecutionTag1);
            switch (methodExecutionTag1.FlowBehavior) {
                case PostSharp.Aspects.FlowBehavior.Continue:
                case PostSharp.Aspects.FlowBehavior.Return:
                    methodExecutionTag1.Exception = null;
                    break;
                case PostSharp.Aspects.FlowBehavior.ThrowException:
                    throw methodExecutionTag1.Exception;
                default:
                    throw;
            }
        }
        finally {
            MethodCacheHolder10.Aspect02.OnExit(methodExecutionTag1);
        }
        // This is false when the window is hidden, unreadable, or when the aspect swallowed an
        // exception.
        return booleanResult;
    }
    
    public void SetWindowVisible(bool isVisible) {
        PostSharp.Aspects.MethodExecutionArgs methodExecutionTag2;
        PostSharp.Aspects.Internals.Arguments<bool> aspectArgs_98 = new PostSharp.Aspects.Internals.Arguments<bool>();
        aspectArgs_98.Arg0 = isVisible;
        methodExecutionTag2 = new PostSharp.Aspects.MethodExecutionArgs(null, ((PostSharp.Aspects.Arguments)(aspectArgs_98)));
        MethodCacheHolder10.Aspect03.OnEntry(methodExecutionTag2);
        try {
            // Unlike GetWindowVisible, this has no inner catch, so a failure goes to the aspect.
            // Whether the caller sees it depends on the FlowBehavior.
            _historyToolWindow.Visible = isVisible;
        }
        catch (System.Exception methodInterceptionAspect13) {
            methodExecutionTag2.Exception = methodInterceptionAspect13;
            MethodCacheHolder10.Aspect03.OnException(methodExecutionTag2);
            switch (methodExecutionTag2.FlowBehavior) {
                case PostSharp.Aspects.FlowBehavior.Continue:
                case PostSharp.Aspects.FlowBehavior.Return:
                    methodExecutionTag2.Exception = null;
                    break;
                case PostSharp.Aspects.FlowBehavior.ThrowException:
                    throw methodExecutionTag2.Exception;
                default:
                    throw;
            }
        }
        finally {
            MethodCacheHolder10.Aspect03.OnExit(methodExecutionTag2);
        }
    }
    
    public void Record(ActionLogEntry lastCatchedAction) {
        PostSharp.Aspects.MethodExecutionArgs methodExecutionTag3;
        PostSharp.Aspects.Internals.Arguments<ActionLogEntry> aspectArgs_99 = new PostSharp.Aspects.Internals.Arguments<ActionLogEntry>();
        aspectArgs_99.Arg0 = lastCatchedAction;
        methodExecutionTag3 = new PostSharp.Aspects.MethodExecutionArgs(null, ((PostSharp.Aspects.Arguments)(aspectArgs_99)));
        MethodCacheHolder10.Aspect04.OnEntry(methodExecutionTag3);
        try {
            // The caught action goes straight to the pane. If Pane() returns null, the resulting
            // exception is handled by this method's aspect.
            this.Pane().InterceptAction(lastCatchedAction);
        }
        catch (System.Exception methodInterceptionAspect14) {
            methodExecutionTag3.Exception = methodInterceptionAspect14;
            MethodCacheHolder10.Aspect04.OnException(methodExecutionTag3);
            switch (methodExecutionTag3.FlowBehavior) {
                case PostSharp.Aspects.FlowBehavior.Continue:
                case PostSharp.Aspects.FlowBehavior.Return:
                    methodExecutionTag3.Exception = null;
                    break;
                case PostSharp.Aspects.FlowBehavior.ThrowException:
                    throw methodExecutionTag3.Exception;
                default:
                    throw;
            }
        }
        finally {
            MethodCacheHolder10.Aspect04.OnExit(methodExecutionTag3);
        }
    }
    
    public void SaveVisibilityState() {
        PostSharp.Aspects.MethodExecutionArgs methodExecutionTag4;
        PostSharp.Aspects.Arguments aspectArgs_100 = PostSharp.Aspects.Arguments.Empty;
        methodExecutionTag4 = new PostSharp.Aspects.MethodExecutionArgs(null, aspectArgs_100);
        MethodCacheHolder10.Aspect05.OnEntry(methodExecutionTag4);
        try {
            // Because GetWindowVisible maps failures to false, a window that cannot be read is
            // saved as not visible for the next start-up.
            ActionLoggerSettings.GetInstance().CurrentWindowHistoryStartUpVisibility = this.GetWindowVisible();
        }
        catch (System.Exception methodInterceptionAspect15) {
            methodExecutionTag4.Exception = methodInterceptionAspect15;
            MethodCacheHolder10.Aspect05.OnException(methodExecutionTag4);
            switch (methodExecutionTag4.FlowBehavior) {
                case PostSharp.Aspects.FlowBehavior.Continue:
                case PostSharp.Aspects.FlowBehavior.Return:
                    methodExecutionTag4.Exception = null;
                    break;
                case PostSharp.Aspects.FlowBehavior.ThrowException:
                    throw methodExecutionTag4.Exception;
                default:
                    throw;
            }
        }
        finally {
            MethodCacheHolder10.Aspect05.OnExit(methodExecutionTag4);
        }
    }
    
    /// <summary>
    /// Binds the given text view to the pane and returns true. It returns false only when an
    /// exception was swallowed by the aspect before the result was set.
    /// </summary>
    private bool GetWindowPane(Microsoft.VisualStudio.TextManager.Interop.IVsTextView view) {
        bool booleanResult = default(bool);
        PostSharp.Aspects.MethodExecutionArgs methodExecutionTag5;
        PostSharp.Aspects.Internals.Arguments<Microsoft.VisualStudio.TextManager.Interop.IVsTextView> aspectArgs_101 = new PostSharp.Aspects.Internals.Arguments<Microsoft.VisualStudio.TextManager.Interop.IVsTextView>();
        aspectArgs_101.Arg0 = view;
        methodExecutionTag5 = new PostSharp.Aspects.MethodExecutionArgs(null, ((PostSharp.Aspects.Arguments)(aspectArgs_101)));
        MethodCacheHolder10.Aspect06.OnEntry(methodExecutionTag5);
        try {
            this.Pane().SetVSObject(view);
            // The flag is cleared after the first successful bind so later binds do not force the
            // window visible again. It is cleared even if SetWindowVisible's own aspect swallowed
            // a failure.
            if (_windowRestored) {
                this.SetWindowVisible(true);
                _windowRestored = false;
            }
            booleanResult = true;
        }
        catch (System.Exception methodInterceptionAspect16) {
            methodExecutionTag5.Exception = methodInterceptionAspect16;
            MethodCacheHolder10.Aspect06.OnException(methodExecutionTag5);
            switch (methodExecutionTag5.FlowBehavior) {
                case PostSharp.Aspects.FlowBehavior.Continue:
                case PostSharp.Aspects.FlowBehavior.Return:
                    methodExecutionTag5.Exception = null;
                    break;
                case PostSharp.Aspects.FlowBehavior.ThrowException:
                    throw methodExecutionTag5.Exception;
                default:
                    throw;
            }
        }
        finally {
            MethodCacheHolder10.Aspect06.OnExit(methodExecutionTag5);
        }
        return booleanResult;
    }
    
    /// <summary>
    /// Rebinds the existing pane to a new text view. It returns false when there is no pane,
    /// leaving the caller to create one, or when the aspect swallowed an exception.
    /// </summary>
    private bool ReuseWindowPane(Microsoft.VisualStudio.TextManager.Interop.IVsTextView view) {
        bool booleanResult = default(bool);
        PostSharp.Aspects.MethodExecutionArgs methodExecutionTag6;
        PostSharp.Aspects.Internals.Arguments<Microsoft.VisualStudio.TextManager.Interop.IVsTextView> aspectArgs_102 = new PostSharp.Aspects.Internals.Arguments<Microsoft.VisualStudio.TextManager.Interop.IVsTextView>();
        aspectArgs_102.Arg0 = view;
        methodExecutionTag6 = new PostSharp.Aspects.MethodExecutionArgs(null, ((PostSharp.Aspects.Arguments)(aspectArgs_102)));
        MethodCacheHolder10.Aspect07.OnEntry(methodExecutionTag6);
        try {
            // Pane() is evaluated twice, once here and once for Rebind, and each call goes through
            // its own aspect. The null check keeps Rebind from being called on a null pane.
            if ((null == this.Pane())) {
                booleanResult = false;
                // Returning inside the try still runs the finally block, so OnExit is called on
                // this path too.
                return booleanResult;
            }
            this.Pane().Rebind(view);
            booleanResult = true;
        }
        catch (System.Exception methodInterceptionAspect17) {
            methodExecutionTag6.Exception = methodInterceptionAspect17;
            MethodCacheHolder10.Aspect07.OnException(methodExecutionTag6);
            switch (methodExecutionTag6.FlowBehavior) {
                case PostSharp.Aspects.FlowBehavior.Continue:
                case PostSharp.Aspects.FlowBehavior.Return:
                    methodExecutionTag6.Exception = null;
                    break;
                case PostSharp.Aspects.FlowBehavior.ThrowException:
                    throw methodExecutionTag6.Exception;
                default:
                    throw;
            }
        }
        finally {
            MethodCacheHolder10.Aspect07.OnExit(methodExecutionTag6);
        }
        return booleanResult;
    }
    
    /// <summary>
    /// This static constructor initializes MethodCacheHolder10 before the first instance exists, so
    /// its aspects are ready before any method's OnEntry.
    /// </summary>
    static WindowHistoryTracker() {
        MethodCacheHolder10.Initialize();
    }
}
