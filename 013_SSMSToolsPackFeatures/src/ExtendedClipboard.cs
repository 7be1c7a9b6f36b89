/*
 * Turns grid cell values into script text and sends that text either into the editor or onto the
 * clipboard. ValueFormatterBase maps each .NET cell type to a literal, using culture-invariant
 * numbers and dates and optionally wrapping text-like values. The handler classes and
 * GridBackgroundLoader inherit it. The loader first walks every grid in the shared GridControls
 * list into one StringBuilder and stores it in the worker's Payload; a second step reads that
 * Payload, sends it out according to the mode field, and resets mode and the list. Each instance
 * method runs its body inside a PostSharp aspect's OnEntry, OnException and OnExit hooks, taken
 * from a per-class method table that the static constructor initializes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

/// <summary>Converts grid cell values to script text</summary>
internal class ValueFormatterBase : ScriptWriterBase
{
    /// <summary>Grids whose data is scripted</summary>
    protected IList<GridControl> GridControls;

    /// <summary>
    /// Runs MethodTable052.Initialize once per type, before any instance is created, so the MethodD
    /// and MethodF hooks used below are ready before the first formatting call.
    /// </summary>
    static ValueFormatterBase()
    {
        MethodTable052.Initialize();
    }

    /// <summary>Converts the value to a quoted script literal</summary>
    /// <param name="t"> type of variable</param>
    /// <param name="value"> value which will be converted</param>
    /// <param name="useString"> If true text values are trimmed</param>
    /// <param name="formatValue"> Format of the value</param>
    /// <returns>String which is equivalent to the value</returns>
    protected virtual string FormatValue(Type t, object value, bool useString, string formatValue)
    {
        string result = default(string);

        // Packs the four arguments into the aspect's execution args, so OnEntry, OnException and
        // OnExit all see the same call data.
        var args = new MethodExecutionArgs(null, new Arguments<Type, object, bool, string> { Arg0 = t, Arg1 = value, Arg2 = useString, Arg3 = formatValue });
        MethodTable052.MethodD.OnEntry(args);
        try
        {
            // Always passes col as true, so strings, Guids, dates, offsets and time spans come
            // back wrapped; a caller that wants bare text must call FormatTypedValue with false.
            result = this.FormatTypedValue(t, value, useString, formatValue, true);
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodTable052.MethodD.OnException(args);
            // OnException decides the outcome. Return or Continue clear the exception and fall
            // through to return result, which is still null when FormatTypedValue threw.
            // ThrowException throws whatever exception the aspect left in args. Any other behavior
            // rethrows the caught exception with its stack intact.
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    break;

                case FlowBehavior.ThrowException:
                    throw args.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            // Runs after success, after a swallowed failure and after a rethrow alike, so every
            // OnEntry is paired with an OnExit.
            MethodTable052.MethodD.OnExit(args);
        }

        return result;
    }

    /// <summary>Converts to string</summary>
    /// <param name="t"> Type of the variable</param>
    /// <param name="value"> Value of the variable</param>
    /// <param name="useString"> If true text values are trimmed</param>
    /// <param name="formatValue"> Format of the value</param>
    /// <param name="col"> If true the value is quoted</param>
    /// <returns>String which is equivalent to the value</returns>
    protected string FormatTypedValue(Type t, object value, bool useString, string formatValue, bool col)
    {
        string result = default(string);

        // Uses the same aspect wrapping as FormatValue, with the MethodF hooks; an early return
        // inside try still passes through finally and OnExit.
        var args = new MethodExecutionArgs(null, new Arguments<Type, object, bool, string, bool> { Arg0 = t, Arg1 = value, Arg2 = useString, Arg3 = formatValue, Arg4 = col });
        MethodTable052.MethodF.OnEntry(args);
        try
        {
            if (t == typeof(string))
            {
                // With col false the raw text is returned untouched, with no replacement, trimming
                // or wrapping.
                if (col == false)
                {
                    result = value.ToString();
                    return result;
                }
                bool unicodePrefix;

                // Any of three table format names turns the prefix on; any other formatValue,
                // including null, leaves it off.
                if (formatValue == StringTable.GetString(44720) ||
                    formatValue == StringTable.GetString(44683) ||
                    formatValue == StringTable.GetString(44673))
                {
                    unicodePrefix = true;
                }
                else
                {
                    unicodePrefix = false;
                }

                // Each occurrence of the string that is used below as the closing wrapper is first
                // rewritten to another table string, so the value never carries that string
                // unchanged between the wrappers.
                string svalue = value.ToString().Replace(StringTable.GetString(44703), StringTable.GetString(44697));
                // Only the opening piece depends on unicodePrefix. useString also trims whitespace
                // from the escaped text, so "  ab " becomes "ab" before it is wrapped.
                svalue = useString == true
                    ? (unicodePrefix ? StringTable.GetString(44698) : StringTable.GetString(44703)) + svalue.Trim() + StringTable.GetString(44703)
                    : (unicodePrefix ? StringTable.GetString(44698) : StringTable.GetString(44703)) + svalue + StringTable.GetString(44703);
                result = svalue;
                return result;
            }

            if (t == typeof(Guid))
            {
                if (col == false)
                {
                    result = value.ToString();
                    return result;
                }
                else
                {
                    // Upper-cases the Guid's default hyphenated form, so "1a2b…" becomes "1A2B…";
                    // with col false the lower-case ToString form is returned instead.
                    result = StringTable.GetString(44703) + value.ToString().ToUpper() + StringTable.GetString(44703);
                    return result;
                }
            }

            if (t == typeof(byte[]))
            {
                // Byte arrays ignore col and are never wrapped. BitConverter gives
                // hyphen-separated hex pairs, such as "01-AB" for {1, 171}; one table string is
                // stripped from that text and another is put in front. A null array throws here.
                result = StringTable.GetString(44695) + BitConverter.ToString((byte[])value).Replace(StringTable.GetString(44688), "").ToString();
                return result;
            }

            if (t == typeof(DateTime))
            {
                string format = "";

                // Picks one of three table format strings; any formatValue other than the two
                // tested falls to the third.
                if (formatValue == StringTable.GetString(44690))
                {
                    format = StringTable.GetString(44644);
                }
                else if (formatValue == StringTable.GetString(44616))
                {
                    format = StringTable.GetString(44615);
                }
                else
                {
                    format = StringTable.GetString(44632);
                }

                // The invariant culture keeps separators and digits the same whatever the user's
                // regional settings are.
                var tempResultdt = ((DateTime)value).ToString(format, CultureInfo.InvariantCulture);

                if (col == false)
                {
                    result = tempResultdt;
                    return result;
                }
                else
                {
                    result = StringTable.GetString(44703) + tempResultdt + StringTable.GetString(44703);
                    return result;
                }
            }

            if (t == typeof(DateTimeOffset))
            {
                // Offsets always use one fixed table format, whatever formatValue is.
                var tempResultdto = ((DateTimeOffset)value).ToString(StringTable.GetString(44576), CultureInfo.InvariantCulture);

                if (col == false)
                {
                    result = tempResultdto;
                    return result;
                }
                else
                {
                    result = StringTable.GetString(44703) + tempResultdto + StringTable.GetString(44703);
                    return result;
                }
            }

            if (t == typeof(TimeSpan))
            {
                // The parameterless TimeSpan.ToString uses the constant "c" form, so 1 day 2 hours
                // gives "1.02:00:00" in any culture.
                var tempResultts = ((TimeSpan)value).ToString();

                if (col == false)
                {
                    result = tempResultts;
                    return result;
                }
                else
                {
                    result = StringTable.GetString(44703) + tempResultts + StringTable.GetString(44703);
                    return result;
                }
            }

            if (t == typeof(float) || t == typeof(double))
            {
                // A float is widened to double, so both types share one path and are never
                // wrapped. The invariant culture always uses a dot as decimal separator, so 1.5
                // prints as "1.5" even under a comma culture.
                var res = System.Convert.ToDouble(value);
                result = res.ToString(CultureInfo.InvariantCulture);
                return result;
            }

            if (t == typeof(decimal))
            {
                decimal res = (decimal)value;
                // Decimal text keeps the stored scale, so 1.50m prints as "1.50", not "1.5".
                result = res.ToString(CultureInfo.InvariantCulture);
                return result;
            }

            if (t == typeof(bool))
            {
                // Booleans become one of two table strings and are never wrapped, whatever col
                // says.
                if ((bool)value == false)
                {
                    result = StringTable.GetString(44544);
                    return result;
                }

                result = StringTable.GetString(44546);
                return result;
            }

            // Signed and unsigned 16-, 32- and 64-bit integers print their plain digits without
            // wrapping.
            if (t == typeof(short) ||
                t == typeof(int) ||
                t == typeof(long) ||
                t == typeof(ushort) ||
                t == typeof(uint) ||
                t == typeof(ulong))
            {
                result = value.ToString();
                return result;
            }

            // Types not listed above, such as byte, sbyte or char, get their ToString text,
            // unwrapped even when col is true.
            result = value.ToString();
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodTable052.MethodF.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    break;

                case FlowBehavior.ThrowException:
                    throw args.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            MethodTable052.MethodF.OnExit(args);
        }

        return result;
    }
}

/// <summary>Scripts selected grid cells</summary>
internal sealed partial class CopyCellHandler : ValueFormatterBase
{
    /// <summary>
    /// Sets up MethodTable062, whose MethodD and MethodJ hooks wrap RunStep and PasteText.
    /// </summary>
    static CopyCellHandler()
    {
        MethodTable062.Initialize();
    }

    /// <summary>Runs the given step</summary>
    /// <param name="step"> Step to run</param>
    public override void RunStep(int step)
    {
        var args = new MethodExecutionArgs(null, new Arguments<int> { Arg0 = step });
        MethodTable062.MethodD.OnEntry(args);
        try
        {
            // Delegates to ExecuteStep with false as the second argument; the aspect only adds
            // entry, exception and exit handling around this call.
            this.ExecuteStep(step, false);
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodTable062.MethodD.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    break;

                case FlowBehavior.ThrowException:
                    throw args.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            MethodTable062.MethodD.OnExit(args);
        }
    }

    /// <summary>Pastes the text</summary>
    /// <param name="text"> Text that needs to be pasted</param>
    private void PasteText(string text)
    {
        var args = new MethodExecutionArgs(null, new Arguments<string> { Arg0 = text });
        MethodTable062.MethodJ.OnEntry(args);
        try
        {
            // mode is compared with two values from ArrayDataAccess; if it matches neither, the
            // text is dropped without an error.
            if (mode == ArrayDataAccess.GetIntElement(8))
            {
                try
                {
                    // The listener is switched off around the insert and back on in the inner
                    // finally, so it is reactivated even when InsertText throws.
                    EditorContext.Listener.SetActive(false, false);
                    this.InsertText(text);
                }
                finally
                {
                    EditorContext.Listener.SetActive(true, false);
                }
            }
            else if (mode == ArrayDataAccess.GetIntElement(7))
            {
                // Clipboard.SetText throws on null or empty text and needs an STA thread; either
                // failure reaches OnException. On success a message box is shown, built from table
                // strings and an icon value taken from ArrayDataAccess.
                Clipboard.SetText(text, TextDataFormat.UnicodeText);
                MessageBox.Show(StringTable.GetString(43475), StringTable.GetString(43395), MessageBoxButtons.OK, (MessageBoxIcon)ArrayDataAccess.GetIntElement(46));
            }
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodTable062.MethodJ.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    break;

                case FlowBehavior.ThrowException:
                    throw args.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            MethodTable062.MethodJ.OnExit(args);
        }
    }
}

/// <summary>Scripts grid data as text</summary>
internal sealed class CopyTextHandler : ValueFormatterBase
{
    /// <summary>
    /// Sets up MethodTable072, whose MethodH hooks wrap PasteText.
    /// </summary>
    static CopyTextHandler()
    {
        MethodTable072.Initialize();
    }

    /// <summary>Pastes the text</summary>
    /// <param name="text"> which needs to be pasted</param>
    private void PasteText(string text)
    {
        var args = new MethodExecutionArgs(null, new Arguments<string> { Arg0 = text });
        MethodTable072.MethodH.OnEntry(args);
        try
        {
            // Dispatches on mode the same two ways as CopyCellHandler.PasteText, but inserts
            // through base.InsertText and shows different table strings.
            if (mode == ArrayDataAccess.GetIntElement(8))
            {
                try
                {
                    EditorContext.Listener.SetActive(false, false);
                    base.InsertText(text);
                }
                finally
                {
                    EditorContext.Listener.SetActive(true, false);
                }
            }
            else if (mode == ArrayDataAccess.GetIntElement(7))
            {
                Clipboard.SetText(text, TextDataFormat.UnicodeText);
                MessageBox.Show(StringTable.GetString(43305), StringTable.GetString(43283), MessageBoxButtons.OK, (MessageBoxIcon)ArrayDataAccess.GetIntElement(46));
            }
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodTable072.MethodH.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    break;

                case FlowBehavior.ThrowException:
                    throw args.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            MethodTable072.MethodH.OnExit(args);
        }
    }
}

/// <summary>Collects grid data on a background worker and outputs it</summary>
internal sealed partial class GridBackgroundLoader : ValueFormatterBase
{
    /// <summary>
    /// Sets up MethodTable082 for the MethodF and MethodH hooks used by the two worker steps.
    /// </summary>
    static GridBackgroundLoader()
    {
        MethodTable082.Initialize();
    }

    /// <summary>Collects the text of all grids</summary>
    /// <param name="worker"> Background worker holding the cell count</param>
    /// <returns>True if the text was collected</returns>
    private bool CollectGridText(Triple worker)
    {
        bool result = default(bool);

        var args = new MethodExecutionArgs(null, new Arguments<Triple> { Arg0 = worker });
        MethodTable082.MethodF.OnEntry(args);
        try
        {
            // On entry Payload carries the total cell count; if it is null, nothing is collected
            // and false is returned.
            if (worker.Payload == null)
            {
                result = false;
                return result;
            }

            // This is an unboxing cast, so Payload must hold a boxed long; a boxed int or any
            // other type throws InvalidCastException.
            long totalCells = (long)worker.Payload;
            // rowOffset counts the rows of grids already scripted, so ScriptGrid can measure
            // progress across all grids against totalCells; grids of 10 and 5 rows get offsets 0
            // and 10.
            long rowOffset = 0;
            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < GridControls.Count; i++)
            {
                // Cancellation is checked only between grids here. On cancel, Payload keeps the
                // count and the partly filled builder is discarded.
                if (worker.CancellationPending)
                {
                    result = false;
                    return result;
                }

                GridControl grid = GridControls[i];
                // Grid numbers passed on are 1-based, and every grid appends to the one shared
                // builder.
                this.ScriptGrid(grid, i + 1, builder, worker, rowOffset, totalCells);
                rowOffset += grid.GridStorage.NumRows();
            }

            // The final progress report uses a fixed ArrayDataAccess value. Payload then switches
            // from the count to the StringBuilder, which OutputCollectedText reads with ToString,
            // so the two steps must run in that order.
            worker.ReportProgress(ArrayDataAccess.GetIntElement(66));
            worker.Payload = builder;
            result = true;
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodTable082.MethodF.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    break;

                case FlowBehavior.ThrowException:
                    throw args.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            MethodTable082.MethodF.OnExit(args);
        }

        return result;
    }

    /// <summary>Outputs the collected text</summary>
    /// <param name="worker"> Background worker holding the collected text</param>
    /// <returns>True if the text was output</returns>
    private bool OutputCollectedText(Triple worker)
    {
        bool result = default(bool);

        var args = new MethodExecutionArgs(null, new Arguments<Triple> { Arg0 = worker });
        MethodTable082.MethodH.OnEntry(args);
        try
        {
            // A null Payload returns false before mode and GridControls are reset, so both keep
            // their values.
            if (worker.Payload == null)
            {
                result = false;
                return result;
            }

            if (mode == ArrayDataAccess.GetIntElement(8))
            {
                try
                {
                    // Follows the same listener-off, insert, listener-on pattern as PasteText,
                    // with the listener restored even on failure.
                    EditorContext.Listener.SetActive(false, false);
                    base.InsertText(worker.Payload.ToString());
                }
                finally
                {
                    EditorContext.Listener.SetActive(true, false);
                }
            }
            else if (mode == ArrayDataAccess.GetIntElement(7))
            {
                Clipboard.SetText(worker.Payload.ToString(), TextDataFormat.UnicodeText);
                MessageBox.Show(StringTable.GetString(43948), StringTable.GetString(43876), MessageBoxButtons.OK, (MessageBoxIcon)ArrayDataAccess.GetIntElement(46));
            }

            // After output, mode is reset and the shared grid list is cleared, so a later
            // CollectGridText walks no grids until the list is filled again.
            mode = 0;
            GridControls.Clear();
            result = true;
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            MethodTable082.MethodH.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    break;

                case FlowBehavior.ThrowException:
                    throw args.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            MethodTable082.MethodH.OnExit(args);
        }

        return result;
    }
}
