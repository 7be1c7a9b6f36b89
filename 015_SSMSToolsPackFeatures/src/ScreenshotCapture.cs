/*
 * Exports an image from CreateImage either to the clipboard or to a JPEG file picked in a save
 * dialog. Four parameterless entry points call ExportImage with flag pairs read from
 * ResourceTables entries 0 and 1. The first flag goes only to CreateImage, and the second chooses
 * clipboard or file. Every method uses the same PostSharp aspect pattern: OnEntry before the body,
 * OnException when the body throws, with FlowBehavior deciding whether to swallow or rethrow, and
 * OnExit in a finally block.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

[ComVisible(false)]
public partial class ScreenshotCapture : Quadruple
{
    /// <summary>
    /// Passes ResourceTables entry 1 for both ExportImage flags. The result is assigned only after
    /// ExportImage returns, so if an exception is swallowed the method returns the initial false.
    /// </summary>
    private bool CopyImageToClipboard()
    {
        bool result = false;
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        MethodRegistry28.CopyImageToClipboardAspect.OnEntry(args);
        try
        {
            try
            {
                this.ExportImage(ResourceTables.GetInt(1) != 0, ResourceTables.GetInt(1) != 0);
                result = ResourceTables.GetInt(1) != 0;
            }
            catch (Exception ex)
            {
                args.Exception = ex;
                MethodRegistry28.CopyImageToClipboardAspect.OnException(args);
                // Continue and Return both clear the exception and fall through to return result,
                // which is still false. ThrowException throws args.Exception, which the
                // OnException handler may have replaced. Any other value rethrows the original
                // exception with its stack trace intact.
                switch (args.FlowBehavior)
                {
                    case FlowBehavior.Continue:
                    case FlowBehavior.Return:
                        args.Exception = null;
                        break;
                    case FlowBehavior.ThrowException:
                        throw args.Exception;
                    default:
                        throw;
                }
            }
        }
        finally
        {
            // Runs on every exit path, including rethrows, so each OnEntry call is matched by one
            // OnExit call.
            MethodRegistry28.CopyImageToClipboardAspect.OnExit(args);
        }
        return result;
    }

    [DebuggerAspectGeneratedCode]
    static ScreenshotCapture()
    {
        MethodRegistry28.Initialize();
    }

    /// <summary>
    /// Same as CopyImageToClipboard except that entry 0, not entry 1, supplies the first flag,
    /// which is passed on to CreateImage.
    /// </summary>
    private bool CopyAlternateImageToClipboard()
    {
        bool result = false;
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        MethodRegistry28.CopyAlternateImageToClipboardAspect.OnEntry(args);
        try
        {
            try
            {
                this.ExportImage(ResourceTables.GetInt(0) != 0, ResourceTables.GetInt(1) != 0);
                result = ResourceTables.GetInt(1) != 0;
            }
            catch (Exception ex)
            {
                args.Exception = ex;
                MethodRegistry28.CopyAlternateImageToClipboardAspect.OnException(args);
                switch (args.FlowBehavior)
                {
                    case FlowBehavior.Continue:
                    case FlowBehavior.Return:
                        args.Exception = null;
                        break;
                    case FlowBehavior.ThrowException:
                        throw args.Exception;
                    default:
                        throw;
                }
            }
        }
        finally
        {
            MethodRegistry28.CopyAlternateImageToClipboardAspect.OnExit(args);
        }
        return result;
    }

    /// <summary>
    /// Uses entry 0 as the useClipboard flag, so whether ExportImage goes to the clipboard or to
    /// the save dialog depends on that table entry.
    /// </summary>
    private bool SaveImageToFile()
    {
        bool result = false;
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        MethodRegistry28.SaveImageToFileAspect.OnEntry(args);
        try
        {
            try
            {
                this.ExportImage(ResourceTables.GetInt(1) != 0, ResourceTables.GetInt(0) != 0);
                result = ResourceTables.GetInt(1) != 0;
            }
            catch (Exception ex)
            {
                args.Exception = ex;
                MethodRegistry28.SaveImageToFileAspect.OnException(args);
                switch (args.FlowBehavior)
                {
                    case FlowBehavior.Continue:
                    case FlowBehavior.Return:
                        args.Exception = null;
                        break;
                    case FlowBehavior.ThrowException:
                        throw args.Exception;
                    default:
                        throw;
                }
            }
        }
        finally
        {
            MethodRegistry28.SaveImageToFileAspect.OnExit(args);
        }
        return result;
    }

    /// <summary>
    /// Uses entry 0 for both flags. The four wrappers cover every pairing of entries 0 and 1.
    /// </summary>
    private bool SaveAlternateImageToFile()
    {
        bool result = false;
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        MethodRegistry28.SaveAlternateImageToFileAspect.OnEntry(args);
        try
        {
            try
            {
                this.ExportImage(ResourceTables.GetInt(0) != 0, ResourceTables.GetInt(0) != 0);
                result = ResourceTables.GetInt(1) != 0;
            }
            catch (Exception ex)
            {
                args.Exception = ex;
                MethodRegistry28.SaveAlternateImageToFileAspect.OnException(args);
                switch (args.FlowBehavior)
                {
                    case FlowBehavior.Continue:
                    case FlowBehavior.Return:
                        args.Exception = null;
                        break;
                    case FlowBehavior.ThrowException:
                        throw args.Exception;
                    default:
                        throw;
                }
            }
        }
        finally
        {
            MethodRegistry28.SaveAlternateImageToFileAspect.OnExit(args);
        }
        return result;
    }

    /// <summary>
    /// The first flag only selects what CreateImage builds. useClipboard chooses between
    /// Clipboard.SetImage and a save to disk.
    /// </summary>
    private void ExportImage(bool a, bool useClipboard)
    {
        // Packs both flags into the execution args so the aspect hooks can inspect the call's
        // parameters.
        Arguments<bool, bool> arguments = new Arguments<bool, bool>();
        arguments.Arg0 = a;
        arguments.Arg1 = useClipboard;
        MethodExecutionArgs args = new MethodExecutionArgs(null, arguments);
        MethodRegistry28.ExportImageAspect.OnEntry(args);
        try
        {
            Bitmap a1 = this.CreateImage(a);
            // A null bitmap stops the export after the message box, with nothing written. The
            // finally block still calls OnExit.
            if (a1 == null)
            {
                MessageBox.Show("No images on current page" + Environment.NewLine + "At least two images must be present");
                return;
            }
            if (useClipboard)
            {
                Clipboard.SetImage((Image) a1);
                return;
            }
            string str = this.PromptForFileName();
            // PromptForFileName returns an empty string when the dialog is not confirmed with OK,
            // so a cancel ends the export silently.
            if (str == "")
                return;
            // Always encodes as JPEG, whatever extension the user typed in the dialog.
            a1.Save(str, ImageFormat.Jpeg);
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodRegistry28.ExportImageAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                // ExportImage returns void, so a swallowed exception returns at once instead of
                // falling through to a result.
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            MethodRegistry28.ExportImageAspect.OnExit(args);
        }
    }

    private string PromptForFileName()
    {
        // Starts as empty so that a dialog closed without OK yields the empty string that
        // ExportImage treats as cancel.
        string result1 = "";
        // Stays null unless the body completes, so a swallowed exception makes the method return
        // null rather than an empty string.
        string result2 = null;
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        MethodRegistry28.PromptForFileNameAspect.OnEntry(args);
        try
        {
            try
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.Title = "Save as PDF ...";
                    saveFileDialog.Filter = "JPEG Image|*.jpg";
                    // Both dialog options come from the same table entries the wrappers use.
                    // RestoreDirectory resets the working directory after the dialog closes, and
                    // OverwritePrompt asks before replacing an existing file.
                    saveFileDialog.RestoreDirectory = ResourceTables.GetInt(0) != 0;
                    saveFileDialog.OverwritePrompt = ResourceTables.GetInt(1) != 0;
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        result1 = saveFileDialog.FileName;
                }
                // Copied only after the using block has disposed the dialog. result1 holds the
                // chosen file name or the empty string.
                result2 = result1;
            }
            catch (Exception ex)
            {
                args.Exception = ex;
                MethodRegistry28.PromptForFileNameAspect.OnException(args);
                switch (args.FlowBehavior)
                {
                    case FlowBehavior.Continue:
                    case FlowBehavior.Return:
                        args.Exception = null;
                        break;
                    case FlowBehavior.ThrowException:
                        throw args.Exception;
                    default:
                        throw;
                }
            }
        }
        finally
        {
            MethodRegistry28.PromptForFileNameAspect.OnExit(args);
        }
        return result2;
    }
}
