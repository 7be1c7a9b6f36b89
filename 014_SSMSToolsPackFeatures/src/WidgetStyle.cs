/*
 * Holds a fixed set of display values for one widget: a text split into two upper-cased segments,
 * two flags, a dock position and colours in both System.Drawing and System.Windows.Media form. The
 * constructor sets every value once, and the getters only read them back. Every method runs its
 * body inside PostSharp's method-boundary pattern on the aspect object that AspectRegistry holds
 * for that method. It calls OnEntry first, OnException if the body throws, and OnExit in a finally
 * block.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

internal sealed class WidgetStyle
{
	/// <summary>
	/// Upper-cased segment of the constructor's text, returned by GetPrimaryText.
	/// </summary>
	private readonly string _connectionName;

	/// <summary>
	/// Upper-cased next segment of the constructor's text, or empty when the text has no such
	/// segment; returned by GetSecondaryText.
	/// </summary>
	private readonly string _serverName;

	private readonly bool _rootLevel;

	private readonly DockStyle _dockStyle;

	private readonly System.Drawing.Color _backColorGDI;

	/// <summary>
	/// Holds the same A, R, G and B channels as _backColorGDI, but as a System.Windows.Media
	/// colour.
	/// </summary>
	private readonly Color _backColorWPF;

	private readonly bool _popOut;

	private readonly string _id;

	private readonly string _setId;

	private readonly System.Drawing.Color _highlightBackColor;

	/// <summary>
	/// Returns _connectionName. The execution args carry no instance (null) and an empty argument
	/// list, so the aspect sees only the call itself.
	/// </summary>
	public string GetPrimaryText()
	{
		string result = default(string);
		MethodExecutionArgs methodExecutionArgs;
		Arguments arguments = Arguments.Empty;
		methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		AspectRegistry.b.OnEntry(methodExecutionArgs);
		try
		{
			result = _connectionName;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AspectRegistry.b.OnException(methodExecutionArgs);
			// If OnException sets FlowBehavior to Continue or Return, the exception is cleared and
			// the method returns whatever result holds, here null. ThrowException throws the
			// exception stored in the args, which the handler may have replaced. Any other value
			// rethrows the original exception with its stack trace intact.
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			// OnExit runs on every path, including after an exception is thrown or rethrown.
			AspectRegistry.b.OnExit(methodExecutionArgs);
		}
		return result;
	}

	/// <summary>
	/// Returns _serverName, which after a normal construction is empty rather than null when the
	/// text had no second segment. It uses the same entry, exception and exit calls as
	/// GetPrimaryText, through AspectRegistry.d.
	/// </summary>
	public string GetSecondaryText()
	{
		string result = default(string);
		MethodExecutionArgs methodExecutionArgs;
		Arguments arguments = Arguments.Empty;
		methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		AspectRegistry.d.OnEntry(methodExecutionArgs);
		try
		{
			result = _serverName;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AspectRegistry.d.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectRegistry.d.OnExit(methodExecutionArgs);
		}
		return result;
	}

	/// <summary>
	/// Returns the constructor's isEnabled argument, kept in _rootLevel.
	/// </summary>
	public bool IsEnabled()
	{
		bool result = default(bool);
		MethodExecutionArgs methodExecutionArgs;
		Arguments arguments = Arguments.Empty;
		methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		AspectRegistry.f.OnEntry(methodExecutionArgs);
		try
		{
			result = _rootLevel;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AspectRegistry.f.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectRegistry.f.OnExit(methodExecutionArgs);
		}
		return result;
	}

	/// <summary>
	/// Returns the stored dock value. It came from an int cast in the constructor, so it may hold a
	/// number outside the named DockStyle members.
	/// </summary>
	public DockStyle GetDockStyle()
	{
		DockStyle result = default(DockStyle);
		MethodExecutionArgs methodExecutionArgs;
		Arguments arguments = Arguments.Empty;
		methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		AspectRegistry.h.OnEntry(methodExecutionArgs);
		try
		{
			result = _dockStyle;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AspectRegistry.h.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectRegistry.h.OnExit(methodExecutionArgs);
		}
		return result;
	}

	/// <summary>
	/// Returns the colour exactly as it was passed to the constructor; GetMediaColor returns the
	/// same channels as a WPF colour.
	/// </summary>
	public System.Drawing.Color GetBackColor()
	{
		System.Drawing.Color result = default(System.Drawing.Color);
		MethodExecutionArgs methodExecutionArgs;
		Arguments arguments = Arguments.Empty;
		methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		AspectRegistry.j.OnEntry(methodExecutionArgs);
		try
		{
			result = _backColorGDI;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AspectRegistry.j.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectRegistry.j.OnExit(methodExecutionArgs);
		}
		return result;
	}

	public Color GetMediaColor()
	{
		Color result = default(Color);
		MethodExecutionArgs methodExecutionArgs;
		Arguments arguments = Arguments.Empty;
		methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		AspectRegistry.l.OnEntry(methodExecutionArgs);
		try
		{
			result = _backColorWPF;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AspectRegistry.l.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectRegistry.l.OnExit(methodExecutionArgs);
		}
		return result;
	}

	/// <summary>
	/// Returns the constructor's isActive argument, kept in _popOut.
	/// </summary>
	public bool IsActive()
	{
		bool result = default(bool);
		MethodExecutionArgs methodExecutionArgs;
		Arguments arguments = Arguments.Empty;
		methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		AspectRegistry.n.OnEntry(methodExecutionArgs);
		try
		{
			result = _popOut;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AspectRegistry.n.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectRegistry.n.OnExit(methodExecutionArgs);
		}
		return result;
	}

	/// <summary>
	/// Returns the whole constructor text, unsplit and without the upper-casing applied to the two
	/// segments.
	/// </summary>
	public string GetRawText()
	{
		string result = default(string);
		MethodExecutionArgs methodExecutionArgs;
		Arguments arguments = Arguments.Empty;
		methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		AspectRegistry.p.OnEntry(methodExecutionArgs);
		try
		{
			result = _id;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AspectRegistry.p.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectRegistry.p.OnExit(methodExecutionArgs);
		}
		return result;
	}

	/// <summary>
	/// Returns the label argument unchanged, so it is null if null was passed.
	/// </summary>
	public string GetLabel()
	{
		string result = default(string);
		MethodExecutionArgs methodExecutionArgs;
		Arguments arguments = Arguments.Empty;
		methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		AspectRegistry.r.OnEntry(methodExecutionArgs);
		try
		{
			result = _setId;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AspectRegistry.r.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectRegistry.r.OnExit(methodExecutionArgs);
		}
		return result;
	}

	/// <summary>
	/// Returns the foreColor argument, kept in _highlightBackColor.
	/// </summary>
	public System.Drawing.Color GetForeColor()
	{
		System.Drawing.Color result = default(System.Drawing.Color);
		MethodExecutionArgs methodExecutionArgs;
		Arguments arguments = Arguments.Empty;
		methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		AspectRegistry.t.OnEntry(methodExecutionArgs);
		try
		{
			result = _highlightBackColor;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AspectRegistry.t.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectRegistry.t.OnExit(methodExecutionArgs);
		}
		return result;
	}

	/// <summary>
	/// Keeps the text whole, splits it on a separator string loaded through ResourceStringLoader
	/// into two upper-cased segments, and copies the other arguments into fields. All seven
	/// arguments are packed into the args object before OnEntry, so the aspect can read them.
	/// </summary>
	public WidgetStyle(string text, bool isActive, bool isEnabled, int dockStyle, System.Drawing.Color backColor, string label, System.Drawing.Color foreColor)
	{
		MethodExecutionArgs methodExecutionArgs;
		Arguments<string, bool, bool, int, System.Drawing.Color, string, System.Drawing.Color> val = new Arguments<string, bool, bool, int, System.Drawing.Color, string, System.Drawing.Color>();
		val.Arg0 = text;
		val.Arg1 = isActive;
		val.Arg2 = isEnabled;
		val.Arg3 = dockStyle;
		val.Arg4 = backColor;
		val.Arg5 = label;
		val.Arg6 = foreColor;
		methodExecutionArgs = new MethodExecutionArgs(null, val);
		AspectRegistry.v.OnEntry(methodExecutionArgs);
		try
		{
			_id = text;
			// The separator array's size, the slot written, the split options and both segment
			// indexes all come from ResourceLookup.GetIntAt. Changing those lookups changes how
			// the text is cut.
			string[] separators = new string[ResourceLookup.GetIntAt(1)];
			separators[ResourceLookup.GetIntAt(0)] = ResourceStringLoader.GetString(9028);
			// A null text throws here. If the exception handler then asks to continue, the
			// constructor returns with every field still at its default.
			string[] parts = text.Split(separators, (StringSplitOptions)ResourceLookup.GetIntAt(0));
			_connectionName = parts[ResourceLookup.GetIntAt(0)].ToUpper();
			// The length check stops a text with too few segments from throwing here; in that case
			// the secondary text becomes an empty string.
			_serverName = ((parts.Length > ResourceLookup.GetIntAt(1)) ? parts[ResourceLookup.GetIntAt(1)] : "").ToUpper();
			// Example: a System.Drawing colour with A=255, R=30, G=144, B=255 gives a WPF colour
			// with the same four bytes.
			_backColorWPF = Color.FromArgb(backColor.A, backColor.R, backColor.G, backColor.B);
			_backColorGDI = backColor;
			_popOut = isActive;
			_rootLevel = isEnabled;
			_setId = label;
			// A plain enum cast with no range check; any int is stored as given.
			_dockStyle = (DockStyle)dockStyle;
			_highlightBackColor = foreColor;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AspectRegistry.v.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectRegistry.v.OnExit(methodExecutionArgs);
		}
	}

	/// <summary>
	/// As the type initializer, this runs AspectRegistry.a before the first WidgetStyle is created
	/// or any getter is called.
	/// </summary>
	static WidgetStyle()
	{
		AspectRegistry.a();
	}
}
