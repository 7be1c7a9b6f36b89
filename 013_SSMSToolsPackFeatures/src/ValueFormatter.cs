/*
 * Turns a cell value into literal script text, choosing the form by its runtime type and, for
 * dates, by the SQL type name. String-like values are quoted and passed through EscapeString, and
 * OutputScript then places the text in the editor or on the clipboard.
 */
using System;
using PostSharp.Aspects;
using System.Windows.Forms;
using System.Linq;
using System.Text;

internal sealed class ValueFormatter : ValueFormatterBase
{
	private string EscapeString(string input)
	{
		StringBuilder stringBuilder = new StringBuilder();
		string array = input;
		for (int i = 0; i < array.Length; i++)
		{
			char c = array[i];
			switch (c)
			{
			case '\'':
				stringBuilder.Append("''");
				break;
			case '"':
				stringBuilder.Append('"');
				break;
			case '\\':
				stringBuilder.Append('\\');
				break;
			case '\0':
				stringBuilder.Append('\0');
				break;
			case '\a':
				stringBuilder.Append('\a');
				break;
			case '\b':
				stringBuilder.Append('\b');
				break;
			case '\f':
				stringBuilder.Append('\f');
				break;
			case '\n':
				stringBuilder.Append('\n');
				break;
			case '\r':
				stringBuilder.Append('\r');
				break;
			case '\t':
				stringBuilder.Append('\t');
				break;
			case '\v':
				stringBuilder.Append('\v');
				break;
			default:
				if (char.IsControl(c))
				{
					stringBuilder.AppendFormat("\\u{0:X4}", (int)c);
				}
				else
				{
					stringBuilder.Append(c);
				}
				break;
			}
		}
		return stringBuilder.ToString();
	}
	private void OutputScript(string script)
	{
		// Modes 8 and 7 are tested separately, and any other mode value outputs nothing.
		if (mode == 8)
		{
			try
			{
				EditorContext.ab.e(false, false);
				base.InsertText(script);
			}
			finally
			{
				EditorContext.ab.e(true, false);
			}
		}
		if (mode == 7)
		{
			Clipboard.SetText(script);
			MessageBox.Show("Script Copied", "SSMS Tools", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
	}
	protected override string FormatValue(Type type, object data, bool flag, string typeName)
	{
		string result = null;
		string text = null;
		string text2;
		DateTime dateTime;
		DateTimeOffset dateTimeOffset;
		TimeSpan timeSpan;
		double value;
		decimal num;
		if (type == typeof(string))
		{
			text2 = "'" + this.EscapeString(data.ToString()) + "'";
		}
		else if (type == typeof(Guid))
		{
			text2 = "'" + data.ToString().ToUpper() + "'";
		}
		else if (type == typeof(byte[]))
		{
			// BitConverter gives hyphenated hex, so bytes 0x0A and 0xFF give 0A-FF, which becomes
			// 0x0AFF.
			text2 = "0x" + BitConverter.ToString((byte[])data).Replace("-", "");
		}
		else if (type == typeof(DateTime))
		{
			string format = "";
			// "date" keeps only the day, "datetime" keeps three fraction digits, and every other
			// type name gets seven.
			if (typeName == "date")
			{
				format = "yyyy-MM-dd";
			}
			else if (typeName == "datetime")
			{
				format = "yyyy-MM-dd HH:mm:ss.fff";
			}
			else
			{
				format = "yyyy-MM-dd HH:mm:ss.fffffff";
			}
			dateTime = (DateTime)data;
			result = dateTime.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
			text2 = "'" + result + "'";
		}
		else if (type == typeof(DateTimeOffset))
		{
			dateTimeOffset = (DateTimeOffset)data;
			text = dateTimeOffset.ToString("yyyy-MM-dd HH:mm:ss.fffffff zzz", System.Globalization.CultureInfo.InvariantCulture);
			text2 = "'" + text + "'";
		}
		else if (type == typeof(TimeSpan))
		{
			timeSpan = (TimeSpan)data;
			// Uses the default TimeSpan form, so 1 day 2 hours gives 1.02:00:00.
			text = timeSpan.ToString();
			text2 = "'" + text + "'";
		}
		else if (type == typeof(float) || type == typeof(double))
		{
			// Float is widened to double, and the invariant culture keeps a period as the decimal
			// separator.
			value = Convert.ToDouble(data);
			text2 = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		else if (type == typeof(decimal))
		{
			num = (decimal)data;
			text2 = num.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		else if (type == typeof(bool))
		{
			// Yields the bit values 1 and 0.
			text2 = (((bool)data) ? "1" : "0");
		}
		else if (type == typeof(short) || type == typeof(int) || type == typeof(long) || type == typeof(ushort) || type == typeof(uint) || type == typeof(ulong))
		{
			// Types not named here, such as byte, fall through to the quoted and escaped branch
			// below.
			text2 = data.ToString();
		}
		else
		{
			text2 = "'" + this.EscapeString(data.ToString()) + "'";
		}
		return text2;
	}
}
