/*
 * Turns the focused results-grid row into text and sends it either to a query editor or to the
 * clipboard, rendering each cell as plain display text. RunCommand checks the feature switch,
 * stores the destination in a field and takes the first focused grid. ProcessContent routes the
 * text by that field. FormatValue leaves strings, Guids, dates and times unquoted and unescaped,
 * keeps booleans as True or False, and gives only binary data a 0x prefix.
 */
using PostSharp.Aspects;
using SSMSToolsPackFeatures.InsertStatements;
using SSMSToolsPackFeatures.Logging;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

[LogMethodCalls]
internal sealed partial class ScriptStatementsCommand : GridCommandBase
{
    public override void RunCommand(int arg)
    {
        // Reads the same settings instance as the insert command, so turning that switch off
        // disables both commands.
        if (InsertStatementsSettings.GetInstance().Enabled == false)
        {
            MessageBox.Show("Results to Editor feature is disabled.", "SSMS Tools Pack Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // Must be set before ProcessContent, which reads the field to choose the destination.
        this.destination = arg;
        ExplorerContext.TabLocator.Refresh();
        grids = ExplorerContext.TabLocator.SelectedTab.Results.Grids;
        // Only the first focused grid is used. With none focused, nothing happens and no message
        // is shown.
        var focusedGrid = grids.Where(e => e.Focused).FirstOrDefault();
        if (focusedGrid != null)
        {
            var content = base.RowCells(focusedGrid);
            this.ProcessContent(content);
        }
    }

    private void ProcessContent(string text)
    {
        // A destination matching neither constant leaves the text unused.
        if (destination == Global.CopyRowToEditor)
        {
            this.PasteToEditor(text);
        }
        else if (destination == Global.CopyRowToClipboard)
        {
            Clipboard.SetText(text, System.Windows.Forms.TextDataFormat.UnicodeText);
            MessageBox.Show("Selected row copied to clipboard!", "SSMST Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    protected override string FormatValue(Type dataType, object data, bool unicodeOption, string timeFormat)
    {
        string temp;

        // Text is returned raw, with no quotes and no quote doubling, so O'Brien stays O'Brien.
        if (dataType == typeof(string))
        {
            temp = data.ToString();
        }
        else
        {
            if (dataType == typeof(Guid))
            {
                temp = data.ToString().ToUpper();
            }
            else
            {
                if (dataType == typeof(byte[]))
                {
                    // Writes a hex literal with the dashes removed, so the bytes 0x0A and 0xFF
                    // give 0x0AFF.
                    temp = "0x" + BitConverter.ToString(((byte[])data)).Replace("-", "");
                }
                else
                {
                    if (dataType == typeof(DateTime))
                    {
                        string format = "";
                        // Same precision rule as the insert command: "24i" gives seven fractional
                        // digits, "24" gives milliseconds, and anything else gives a 12-hour clock
                        // with AM/PM.
                        if (timeFormat == "24i")
                        {
                            format = "yyyy-MM-dd HH:mm:ss.fffffff";
                        }
                        else
                        {
                            if (timeFormat == "24")
                            {
                                format = "yyyy-MM-dd HH:mm:ss.fff";
                            }
                            else
                            {
                                format = "yyyy-MM-dd hh:mm:ss.fff tt";
                            }
                        }

                        var dt = (DateTime)data;
                        temp = dt.ToString(format, CultureInfo.InvariantCulture);
                    }
                    else if (dataType == typeof(DateTimeOffset))
                    {
                        var timeOffset = (DateTimeOffset)data;
                        temp = timeOffset.ToString("yyyy-MM-dd HH:mm:ss.fffffff zzz", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        if (dataType == typeof(TimeSpan))
                        {
                            var tsData = (TimeSpan)data;
                            temp = tsData.ToString();
                            // Pads times that have no dot with milliseconds, so 01:02:03 becomes
                            // 01:02:03.000. A value of one day or more, such as 1.02:03:04,
                            // already contains a dot and is left as is.
                            if (temp.Contains(".") == false)
                            {
                                temp += ".000";
                            }
                        }
                        else
                        {
                            if (dataType == typeof(float) ||
                                dataType == typeof(double))
                            {
                                var v = Convert.ToDouble(data);
                                temp = v.ToString(CultureInfo.InvariantCulture);
                            }
                            else if (dataType == typeof(decimal))
                            {
                                var v = (decimal)data;
                                temp = v.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                if (dataType == typeof(bool))
                                {
                                    // Uses Boolean's own ToString, giving True or False rather
                                    // than 1 or 0.
                                    temp = data.ToString();
                                }
                                else
                                {
                                    // Both branches call ToString, so integers and any unlisted
                                    // type come out the same way.
                                    if (dataType == typeof(Int16) ||
                                        dataType == typeof(Int32) ||
                                        dataType == typeof(Int64) ||
                                        dataType == typeof(UInt16) ||
                                        dataType == typeof(UInt32) ||
                                        dataType == typeof(UInt64))
                                    {
                                        temp = data.ToString();
                                    }
                                    else {
                                        temp = data.ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return temp;
    }
}
