using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.SqlServer.TransactSql.ScriptDom;

/// <summary>
/// The add-in's shared state, set once by the connector, and small helpers used across the add-in.
/// </summary>
[ComVisible(false)]
public static partial class ArgumentPacker
{
    // The host version, read from the host executable.
    public static Version lz;

    // The environment table shown in the crash report.
    public static DataTable lw;

    // The text handed to the connector at setup, shown as the crash report summary.
    public static string ly;

    // The host UI thread's context.
    public static SynchronizationContext lx;

    // The main window's hash code, identifying this host instance.
    public static string ma;

    // Names of settings that the settings dialog must not change.
    public static IList<string> mc = new List<string>();

    // Accent colour of the crash report tabs. Its value is not in the first commit, so it stays
    // the default colour.
    public static Color lu;

    /// <summary>
    /// The address of the object's IUnknown, used as a key for the object. The reference that
    /// GetIUnknownForObject adds is released at once, so the value must not be used as a pointer.
    /// </summary>
    public static long j(object comObject)
    {
        IntPtr unknown = Marshal.GetIUnknownForObject(comObject);
        Marshal.Release(unknown);
        return unknown.ToInt64();
    }

    /// <summary>
    /// Each object is wrapped in tags named after its runtime type, and nulls become "&lt;null&gt;".
    /// If a ToString call throws, the exception message is returned instead.
    /// </summary>
    public static string k(params object[] objects)
    {
        try
        {
            string text = "";
            if (objects == null)
                return text;
            foreach (object item in objects)
                text = item == null ? text + "<null>" : text + "<" + item.GetType().Name + ">" + item.ToString() + "</" + item.GetType().Name + ">";
            return text;
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    /// <summary>
    /// One block per exception, from the outermost to the innermost.
    /// </summary>
    public static string l(Exception exception)
    {
        StringBuilder builder = new StringBuilder();
        Exception ex = exception;
        do
        {
            builder.Append("Exception Type: ").AppendLine(ex.GetType().ToString());
            builder.AppendLine("Exception Details").Append("Message: ").AppendLine(ex.Message);
            if (ex.Data.Count > 0)
            {
                builder.AppendLine("Data:");
                foreach (object key in ex.Data.Keys)
                    builder.Append("Exception Key: ").Append(key).Append(" Value: ").AppendLine(Convert.ToString(ex.Data[key]));
            }
            builder.AppendLine("Stack Trace: ").AppendLine(ex.StackTrace).AppendLine();
            ex = ex.InnerException;
            if (ex != null)
                builder.AppendLine("Inner Exception");
        }
        while (ex != null);
        return builder.ToString();
    }

    /// <summary>
    /// The server name used as the catalogue key. The peer copies rewrite it with a pattern that
    /// is hidden in the first commit, so the name is kept as it is.
    /// </summary>
    public static string u(string server)
    {
        return server;
    }

    /// <summary>
    /// The method that the lambda's body calls.
    /// </summary>
    public static MethodInfo c<T1, T2>(Expression<Action<T1, T2>> expression)
    {
        return ((MethodCallExpression)expression.Body).Method;
    }

    /// <summary>
    /// A new parser on each call, so callers share no parser state.
    /// </summary>
    public static TSqlParser ab(bool initialQuotedIdentifiers)
    {
        return new TSql160Parser(initialQuotedIdentifiers);
    }
}
