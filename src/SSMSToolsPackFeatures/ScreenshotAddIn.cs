/*
 * Adds screenshot commands to the host's main menu bar and carries them out. Each of four click
 * handlers calls CaptureScreenshot with a pair of flags. CaptureScreenshot gets a bitmap from
 * CaptureBitmap and either puts it on the clipboard or, after AskFileName shows a save dialog,
 * writes it to disk as JPEG. Each instance method is wrapped by a PostSharp aspect taken from
 * MethodTable45: OnEntry, OnException and OnExit bracket the body, and FlowBehavior decides
 * whether a caught exception is rethrown, replaced or swallowed. The static constructor prepares
 * MethodTable45 before any wrapper runs.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.CommandBars;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

// ReSharper disable CheckNamespace
[ComVisible(false)]
public partial class ScreenshotAddIn : SettingsSerializer
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// The runtime calls this once, before the type is first used, so MethodTable45.Initialize has
    /// run before any instance method below reads an aspect from MethodTable45.
    /// </summary>
    static ScreenshotAddIn()
    {
        MethodTable45.Initialize();
    }

    private void AddMenuCommands()
    {
        CommandBarPopup popup;
        CommandBarPopup fullPopup;
        // This wrapper takes no arguments. OnEntry runs before the menu work, and the finally
        // block makes OnExit run on every exit, including the early return after a swallowed
        // exception.
        var args = new MethodExecutionArgs(null, Arguments.Empty); MethodTable45.AddMenuCommandsAspect.OnEntry(args); try {
        // Menus are built only when the host has a root menu; otherwise the method does nothing
        // beyond the aspect calls.
        if ((base.Host.Menus.RootMenu != null))
        {
            // A new popup is added to the main bar at an index computed from the bar's current
            // control count plus a table value, so its place depends on the controls already
            // there; the copy and save commands go into this popup.
            popup = base.Host.Menus.Builder.AddPopup(base.Host.Menus.MainBar, StringTable.GetString(88823), base.Host.Menus.MainBar.Controls.Count + ArrayDataAccess.GetIntElement(1), (ArrayDataAccess.GetIntElement(1) != 0));
            // Each AddCommand call takes a control type and style cast from table integers, plus
            // three string-table entries. The returned binder needs its click handler and a
            // command bar before the command can be clicked from the menu.
            CommandBinder copyCommand = base.Host.Menus.Builder.AddCommand((EnvDTE80.vsCommandControlType) ArrayDataAccess.GetIntElement(4), StringTable.GetString(88647), StringTable.GetString(88663), StringTable.GetString(88633), ArrayDataAccess.GetIntElement(0), "", (EnvDTE80.vsCommandStyle) ArrayDataAccess.GetIntElement(8));
            copyCommand.SetClickHandler(new CommandBinder.ClickHandler(this.CopyToClipboard));
            copyCommand.AddToCommandBar(popup.CommandBar);
            CommandBinder saveCommand = base.Host.Menus.Builder.AddCommand((EnvDTE80.vsCommandControlType) ArrayDataAccess.GetIntElement(4), StringTable.GetString(88599), StringTable.GetString(87525), StringTable.GetString(87536), ArrayDataAccess.GetIntElement(0), "", (EnvDTE80.vsCommandStyle) ArrayDataAccess.GetIntElement(8));
            saveCommand.SetClickHandler(new CommandBinder.ClickHandler(this.SaveToFile));
            saveCommand.AddToCommandBar(popup.CommandBar);
            // Unlike the first popup, this one is looked up by name with GetPopup rather than
            // created, and it receives the two full-capture commands.
            fullPopup = base.Host.Menus.Builder.GetPopup(base.Host.Menus.MainBar, StringTable.GetString(88699));
            CommandBinder copyFullCommand = base.Host.Menus.Builder.AddCommand((EnvDTE80.vsCommandControlType) ArrayDataAccess.GetIntElement(4), StringTable.GetString(88799), StringTable.GetString(88747), StringTable.GetString(88716), ArrayDataAccess.GetIntElement(0), "", (EnvDTE80.vsCommandStyle) ArrayDataAccess.GetIntElement(8));
            copyFullCommand.SetClickHandler(new CommandBinder.ClickHandler(this.CopyFullToClipboard));
            copyFullCommand.AddToCommandBar(fullPopup.CommandBar);
            CommandBinder saveFullCommand = base.Host.Menus.Builder.AddCommand((EnvDTE80.vsCommandControlType) ArrayDataAccess.GetIntElement(4), StringTable.GetString(87468), StringTable.GetString(87486), StringTable.GetString(87428), ArrayDataAccess.GetIntElement(0), "", (EnvDTE80.vsCommandStyle) ArrayDataAccess.GetIntElement(8));
            saveFullCommand.SetClickHandler(new CommandBinder.ClickHandler(this.SaveFullToFile));
            saveFullCommand.AddToCommandBar(fullPopup.CommandBar);
        }
        } catch (System.Exception ex) { args.Exception = ex; MethodTable45.AddMenuCommandsAspect.OnException(args);
                // FlowBehavior, as left by OnException, picks the outcome. Default and
                // RethrowException rethrow with the original stack. Continue and Return clear the
                // exception and leave normally. ThrowException throws args.Exception, which the
                // aspect may have replaced. Any other value falls through to the final rethrow.
                if ((args.FlowBehavior == FlowBehavior.Default
                            || args.FlowBehavior == FlowBehavior.RethrowException))
                    throw;
                else if ((args.FlowBehavior == FlowBehavior.Continue
                            || args.FlowBehavior == FlowBehavior.Return))
                {
                    args.Exception = null;
                    return;
                }
                else if ((args.FlowBehavior == FlowBehavior.ThrowException))
                    throw args.Exception;
                throw;
        } finally {MethodTable45.AddMenuCommandsAspect.OnExit(args);}
    }
    private bool CopyFullToClipboard()
    {
        var args = new MethodExecutionArgs(null, Arguments.Empty); MethodTable45.CopyFullToClipboardAspect.OnEntry(args); try {
        {
            // The four handlers CopyFullToClipboard, CopyToClipboard, SaveFullToFile and
            // SaveToFile differ only in which table entries feed the full and toClipboard flags of
            // CaptureScreenshot, and each returns a flag from the same table entry after the
            // capture.
            this.CaptureScreenshot((ArrayDataAccess.GetIntElement(1) != 0), (ArrayDataAccess.GetIntElement(1) != 0));
            return ((ArrayDataAccess.GetIntElement(1) != 0));
        }
        } catch (System.Exception ex) { args.Exception = ex; MethodTable45.CopyFullToClipboardAspect.OnException(args);
                if ((args.FlowBehavior == FlowBehavior.Default
                            || args.FlowBehavior == FlowBehavior.RethrowException))
                    throw;
                else if ((args.FlowBehavior == FlowBehavior.Continue
                            || args.FlowBehavior == FlowBehavior.Return))
                {
                    args.Exception = null;
                    // When the aspect swallows an exception, the handler returns false to its
                    // caller instead of the table-derived flag.
                    return false;
                }
                else if ((args.FlowBehavior == FlowBehavior.ThrowException))
                    throw args.Exception;
                throw;
        } finally {MethodTable45.CopyFullToClipboardAspect.OnExit(args);}
    }
    private bool CopyToClipboard()
    {
        var args = new MethodExecutionArgs(null, Arguments.Empty); MethodTable45.CopyToClipboardAspect.OnEntry(args); try {
        {
            this.CaptureScreenshot((ArrayDataAccess.GetIntElement(0) != 0), (ArrayDataAccess.GetIntElement(1) != 0));
            return ((ArrayDataAccess.GetIntElement(1) != 0));
        }
        } catch (System.Exception ex) { args.Exception = ex; MethodTable45.CopyToClipboardAspect.OnException(args);
                if ((args.FlowBehavior == FlowBehavior.Default
                            || args.FlowBehavior == FlowBehavior.RethrowException))
                    throw;
                else if ((args.FlowBehavior == FlowBehavior.Continue
                            || args.FlowBehavior == FlowBehavior.Return))
                {
                    args.Exception = null;
                    return false;
                }
                else if ((args.FlowBehavior == FlowBehavior.ThrowException))
                    throw args.Exception;
                throw;
        } finally {MethodTable45.CopyToClipboardAspect.OnExit(args);}
    }
    private bool SaveFullToFile()
    {
        var args = new MethodExecutionArgs(null, Arguments.Empty); MethodTable45.SaveFullToFileAspect.OnEntry(args); try {
        {
            this.CaptureScreenshot((ArrayDataAccess.GetIntElement(1) != 0), (ArrayDataAccess.GetIntElement(0) != 0));
            return ((ArrayDataAccess.GetIntElement(1) != 0));
        }
        } catch (System.Exception ex) { args.Exception = ex; MethodTable45.SaveFullToFileAspect.OnException(args);
                if ((args.FlowBehavior == FlowBehavior.Default
                            || args.FlowBehavior == FlowBehavior.RethrowException))
                    throw;
                else if ((args.FlowBehavior == FlowBehavior.Continue
                            || args.FlowBehavior == FlowBehavior.Return))
                {
                    args.Exception = null;
                    return false;
                }
                else if ((args.FlowBehavior == FlowBehavior.ThrowException))
                    throw args.Exception;
                throw;
        } finally {MethodTable45.SaveFullToFileAspect.OnExit(args);}
    }
    private bool SaveToFile()
    {
        var args = new MethodExecutionArgs(null, Arguments.Empty); MethodTable45.SaveToFileAspect.OnEntry(args); try {
        {
            this.CaptureScreenshot((ArrayDataAccess.GetIntElement(0) != 0), (ArrayDataAccess.GetIntElement(0) != 0));
            return ((ArrayDataAccess.GetIntElement(1) != 0));
        }
        } catch (System.Exception ex) { args.Exception = ex; MethodTable45.SaveToFileAspect.OnException(args);
                if ((args.FlowBehavior == FlowBehavior.Default
                            || args.FlowBehavior == FlowBehavior.RethrowException))
                    throw;
                else if ((args.FlowBehavior == FlowBehavior.Continue
                            || args.FlowBehavior == FlowBehavior.Return))
                {
                    args.Exception = null;
                    return false;
                }
                else if ((args.FlowBehavior == FlowBehavior.ThrowException))
                    throw args.Exception;
                throw;
        } finally {MethodTable45.SaveToFileAspect.OnExit(args);}
    }
    private void CaptureScreenshot(bool full, bool toClipboard)
    {
        Bitmap bitmap;
        string fileName;
        // Both flags are packed into Arguments<bool,bool>, so the aspect sees them as Arg0 and
        // Arg1 on entry, exception and exit.
        var arguments = new Arguments<bool,bool>(); arguments.Arg0 = full; arguments.Arg1 = toClipboard;
        var args = new MethodExecutionArgs(null, arguments); MethodTable45.CaptureScreenshotAspect.OnEntry(args); try {
        // CaptureBitmap receives the full flag. A null result shows a message box made of two
        // string-table entries on separate lines and ends the call without copying or saving.
        bitmap = this.CaptureBitmap(full);
        if ((bitmap == null))
        {
            MessageBox.Show((StringTable.GetString(87373) + (Environment.NewLine + StringTable.GetString(87336))));
            return;
        }
        // Clipboard copies return before any dialog is shown, so the toClipboard path never asks
        // for a file name.
        if (toClipboard)
        {
            Clipboard.SetImage(bitmap);
            return;
        }
        // AskFileName returns the empty string when the dialog is not confirmed, which ends the
        // capture silently with nothing written.
        fileName = this.AskFileName();
        if ((fileName == ""))
        {
            return;
        }
        // The image is always encoded as JPEG, whatever extension the chosen file name carries.
        bitmap.Save(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
        } catch (System.Exception ex) { args.Exception = ex; MethodTable45.CaptureScreenshotAspect.OnException(args);
                if ((args.FlowBehavior == FlowBehavior.Default
                            || args.FlowBehavior == FlowBehavior.RethrowException))
                    throw;
                else if ((args.FlowBehavior == FlowBehavior.Continue
                            || args.FlowBehavior == FlowBehavior.Return))
                {
                    args.Exception = null;
                    return;
                }
                else if ((args.FlowBehavior == FlowBehavior.ThrowException))
                    throw args.Exception;
                throw;
        } finally {MethodTable45.CaptureScreenshotAspect.OnExit(args);}
    }
    private string AskFileName()
    {
        string fileName;
        string result;
        var args = new MethodExecutionArgs(null, Arguments.Empty); MethodTable45.AskFileNameAspect.OnEntry(args); try {
        // The using block disposes the dialog before the result is returned, and only the chosen
        // path string is kept.
        using (var dialog = new SaveFileDialog())
        {
            dialog.Title = StringTable.GetString(87285);
            dialog.Filter = StringTable.GetString(87257);
            // RestoreDirectory and OverwritePrompt come from table entries, so whether the working
            // directory is restored and whether overwriting asks first depend on those values.
            dialog.RestoreDirectory = (ArrayDataAccess.GetIntElement(0) != 0);
            dialog.OverwritePrompt = (ArrayDataAccess.GetIntElement(1) != 0);
            // Any result other than OK, such as Cancel, yields the empty string, which
            // CaptureScreenshot takes as the signal not to save.
            if ((dialog.ShowDialog() == DialogResult.OK))
            {
                fileName = dialog.FileName;
            }
            else
            {
                fileName = "";
            }
        }
        result = fileName;
        return result;
        } catch (System.Exception ex) { args.Exception = ex; MethodTable45.AskFileNameAspect.OnException(args);
                if ((args.FlowBehavior == FlowBehavior.Default
                            || args.FlowBehavior == FlowBehavior.RethrowException))
                    throw;
                else if ((args.FlowBehavior == FlowBehavior.Continue
                            || args.FlowBehavior == FlowBehavior.Return))
                {
                    args.Exception = null;
                    // A swallowed exception returns null here, not the empty string used for a
                    // dialog that was not confirmed.
                    return null;
                }
                else if ((args.FlowBehavior == FlowBehavior.ThrowException))
                    throw args.Exception;
                throw;
        } finally {MethodTable45.AskFileNameAspect.OnExit(args);}
    }
}
