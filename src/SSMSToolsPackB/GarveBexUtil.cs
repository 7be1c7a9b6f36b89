/*
 * Static helpers for the add-in: shared colors, paths and state, expression-tree method lookup,
 * window messages, file reading that logs and returns null on failure, exception and object text,
 * discovery of server names, running editor commands and inserting script text, Deflate
 * compression, string and bitmap cleanup, and a stable name hash. Most methods stand alone.
 * InsertTextIntoWindow calls TryExecuteDefaultCommand when asked to run the script, and
 * GetCurrentUserHash feeds the Windows user name into ComputeNameHash. The public static fields
 * are mutable process-wide state with no locking here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using EnvDTE;
using Microsoft.SqlServer.Management.RegisteredServers;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.Win32;

[ComVisible(false)]
public static partial class GarveBexUtil
{
	public static Color AccentColor = Color.FromArgb(0, 216, 232);

	public static Color SeparatorColor = Color.FromArgb(45, 45, 45);

	public static DataTable InfoTable;

	public static SynchronizationContext UiContext;

	public static string AddInName;

	public static Version AssemblyVersion;

	public static string MainWindowHash = "";

	/// <summary>
	/// Evaluated once at type initialization from the location of the executing assembly, so it
	/// names the add-in's own folder rather than the host's.
	/// </summary>
	public static string AssemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

	public static IList<string> ServerNames = new List<string>();

	private static string appDataFolder;

	public const string CommandSetGuid = "D5EDFDF5-D37B-49D9-88A1-34CDBD7BD991";

	public const string ToolWindowGuid = "7560377F-344C-4C07-9FF2-846324B903E4";

	public static string AppDataFolder
	{
		get
		{
			// Lazily computed and cached. When the roaming application-data path is unavailable
			// the empty string is cached, so the lookup is not retried.
			string folder = GarveBexUtil.appDataFolder;
			if (folder == null)
			{
				folder = (GarveBexUtil.appDataFolder = ((!string.IsNullOrEmpty(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData))) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZZZ Code Generator SSMS20 2") : ""));
			}
			return folder;
		}
	}

	/// <summary>
	/// The expression is never invoked, only inspected: GetMethodInfo(() =&gt; Console.WriteLine())
	/// returns WriteLine's MethodInfo. A body that is not a method call throws
	/// InvalidCastException.
	/// </summary>
	public static MethodInfo GetMethodInfo(Expression<Action> expression)
	{
		return ((MethodCallExpression)expression.Body).Method;
	}

	public static MethodInfo GetMethodInfoWithArg<T>(Expression<Action<T>> expression)
	{
		return ((MethodCallExpression)expression.Body).Method;
	}

	public static MethodInfo GetMethodInfoWithTwoArgs<T1, T2>(Expression<Action<T1, T2>> expression)
	{
		return ((MethodCallExpression)expression.Body).Method;
	}

	public static void SendSetText(IntPtr handle, string text)
	{
		// SendMessage blocks until the target window has processed message 78, with the text as
		// lParam.
		global::NativeMethods.SendMessage(handle, 78u, IntPtr.Zero, text);
	}

	public static void SendSetTextEx(IntPtr handle, string text)
	{
		global::NativeMethods.SendMessage(handle, 79u, IntPtr.Zero, text);
	}

	public static void NativeMethods(IntPtr handle)
	{
		// PostMessage queues message 24 with wParam 10 and returns without waiting;
		// PostMessageWithValue below does the same with a caller-chosen wParam.
		global::NativeMethods.PostMessage(handle, 24u, new IntPtr(10), IntPtr.Zero);
	}

	public static void PostMessageWithValue(IntPtr handle, uint value)
	{
		global::NativeMethods.PostMessage(handle, 24u, new IntPtr(value), IntPtr.Zero);
	}

	/// <summary>
	/// Returns null instead of throwing when the file is missing, locked, or denied; those three
	/// failure kinds are logged. Other exceptions, such as an invalid path argument, still
	/// propagate. FileShare.Read lets other readers open the file but keeps writers out while it is
	/// read.
	/// </summary>
	public static string ReadFileText(string path)
	{
		string result = null;
		try
		{
			using FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			using FilteredStreamReader reader = new FilteredStreamReader(fileStream);
			result = reader.ReadToEnd();
		}
		catch (IOException ex)
		{
			TraceLog.LogException("Unable to load class from path {0}", ex.Message, ex);
		}
		catch (UnauthorizedAccessException ex)
		{
			TraceLog.LogException("Unauthorized access to class at path '{0}'", ex.Message, ex);
		}
		catch (SecurityException ex)
		{
			TraceLog.LogException("Security violation while loading class from path {0}", ex.Message, ex);
		}
		return result;
	}

	public static string ReadFileContent(string path)
	{
		string result = null;
		try
		{
			using FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			using StreamReader streamReader = new StreamReader(fileStream);
			result = streamReader.ReadToEnd();
		}
		catch (IOException ex)
		{
			TraceLog.LogException("Unable to load schema from path {0}", ex.Message, ex);
		}
		catch (UnauthorizedAccessException ex)
		{
			TraceLog.LogException("Unauthorized access to schema at path '{0}'", ex.Message, ex);
		}
		catch (SecurityException ex)
		{
			TraceLog.LogException("Security violation while loading schema from path {0}", ex.Message, ex);
		}
		return result;
	}

	public static int GetComPointerValue(object comObject)
	{
		// GetIUnknownForObject adds a reference, which is released at once so the object's
		// reference count is unchanged; only the address value is kept.
		IntPtr iUnknownForObject = Marshal.GetIUnknownForObject(comObject);
		Marshal.Release(iUnknownForObject);
		return iUnknownForObject.ToInt32();
	}

	public static string DescribeObjects(params object[] objects)
	{
		try
		{
			string text = "";
			if (objects == null || objects.Length == 0)
			{
				return text;
			}
			for (int i = 0; i < objects.Length; i++)
			{
				// Each item becomes a type-name tag around its ToString text, so (5, null) gives
				// "<Int32>5</Int32><null>". If any ToString throws, that exception's message is
				// returned instead.
				text = ((objects[i] == null) ? (text + "<null>") : (text + "<" + objects[i].GetType().Name + ">" + objects[i].ToString() + "</" + objects[i].GetType().Name + ">"));
			}
			return text;
		}
		catch (Exception ex)
		{
			return ex.Message;
		}
	}

	public static string FormatException(Exception exception)
	{
		StringBuilder stringBuilder = new StringBuilder();
		Exception ex = exception;
		// Walks the InnerException chain outermost first; for each exception it writes type,
		// message, any Data entries, and stack trace, with an inner-exception header between
		// links.
		do
		{
			stringBuilder.Append(StringTable.fe(12046)).AppendLine(ex.GetType().ToString());
			stringBuilder.AppendLine("-------------------Exception-------------------").Append("\t").AppendLine(ex.Message);
			if (ex.Data.Count > 0)
			{
				stringBuilder.AppendLine("-------------------Exception data-------------------");
				foreach (object key in ex.Data.Keys)
				{
					stringBuilder.Append("\t").Append(key.ToString()).Append("=")
						.AppendLine(Convert.ToString(ex.Data[key]));
				}
			}
			stringBuilder.AppendLine("--------------------Stack--------------------").AppendLine(ex.StackTrace).AppendLine();
			ex = ex.InnerException;
			if (ex != null)
			{
				stringBuilder.AppendLine("--------------------Inner Exception--------------------");
			}
		}
		while (ex != null);
		return stringBuilder.ToString();
	}

	public static IList<string> GetAvailableServerNames()
	{
		// Merges three sources: network enumeration, the local client server list in the registry,
		// and registered servers. Names are upper-cased and duplicates dropped, with first-seen
		// order kept. Only the last source is wrapped in a try; failures in the first two
		// propagate to the caller.
		List<string> list = new List<string>();
		DataTable dataTable = SmoApplication.EnumAvailableSqlServers(false);
		if (dataTable != null && dataTable.Rows.Count > 0)
		{
			foreach (DataRow row in dataTable.Rows)
			{
				string serverName = row["Name"].ToString().ToUpper();
				if (!list.Contains(serverName))
				{
					list.Add(serverName);
				}
			}
		}
		// On a 64-bit OS the 32-bit registry view is opened explicitly, so the same key is read
		// whichever view the process would use by default.
		Microsoft.Win32.RegistryKey registryKey = ((!Environment.Is64BitOperatingSystem) ? Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server\\100\\Tools\\ClientSetup\\ServerList") : Microsoft.Win32.RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server\\100\\Tools\\ClientSetup\\ServerList"));
		object value;
		if (registryKey != null && (value = registryKey.GetValue("ServerInstances")) != null && ((string[])value).Length != 0)
		{
			foreach (string instance in (string[])value)
			{
				// The default instance maps to the bare machine name; a named instance maps to
				// machine\instance, e.g. machine dev1 with instance sqlexpress gives
				// DEV1\SQLEXPRESS.
				string serverName = ((instance == "MSSQLSERVER") ? Environment.MachineName.ToUpper() : (Environment.MachineName + "\\" + instance).ToUpper());
				if (!list.Contains(serverName))
				{
					list.Add(serverName);
				}
			}
		}
		try
		{
			IList<RegisteredServer> registeredServers = ServiceLocator.RegisteredServers;
			if (registeredServers != null)
			{
				foreach (RegisteredServer server in registeredServers)
				{
					string serverName = "";
					if (server.ServerName != null)
					{
						serverName = server.ServerName.ToUpper();
						if (!list.Contains(serverName))
						{
							list.Add(serverName);
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			TraceLog.LogException(StringTable.fe(12212), ex.Message, ex);
		}
		return list;
	}

	public static bool TryExecuteCommand(DteConnector connector, string commandName)
	{
		try
		{
			// An unavailable command returns false without running. Any exception from the lookup
			// or the execution is swallowed and also yields false.
			if (!((_DTE)connector.Dte.DTE).Commands.Item(commandName, -1).IsAvailable)
			{
				return false;
			}
			((_DTE)connector.Dte.DTE).ExecuteCommand(commandName, "");
			return true;
		}
		catch
		{
		}
		return false;
	}

	public static bool TryExecuteDefaultCommand(DteConnector connector)
	{
		try
		{
			if (!((_DTE)connector.Dte.DTE).Commands.Item(StringTable.fe(10310), -1).IsAvailable)
			{
				return false;
			}
			((_DTE)connector.Dte.DTE).ExecuteCommand(StringTable.fe(10310), "");
			return true;
		}
		catch
		{
		}
		return false;
	}

	public static bool InsertTextIntoWindow(DteConnector connector, string text, bool execute, UIConnectionInfo connectionInfo)
	{
		// The text goes at the start of the new script window's document. The result is false when
		// no window was created; with execute set, the result is whether the default command ran.
		Window window = connector.ScriptWindows.CreateScriptWindow(connectionInfo);
		if (window == null)
		{
			return false;
		}
		ServiceLocator.GetWindowDocument(window).StartPoint.CreateEditPoint().Insert(text);
		if (execute)
		{
			return TryExecuteDefaultCommand(connector);
		}
		return true;
	}

	/// <summary>
	/// Passing null connection info leaves the choice of window to connector.ScriptWindows.CreateScriptWindow.
	/// </summary>
	public static bool InsertTextAtSelection(DteConnector connector, string text, bool execute)
	{
		return InsertTextIntoWindow(connector, text, execute, null);
	}

	public static byte[] CompressBytes(byte[] data)
	{
		using MemoryStream input = new MemoryStream();
		// The input is copied into a memory stream and rewound so it can be read in 4096-byte
		// chunks into the compressor. The output is raw Deflate with no GZip header.
		input.Write(data, 0, data.Length);
		input.Position = 0L;
		using MemoryStream output = new MemoryStream();
		using (DeflateStream deflateStream = new DeflateStream(output, CompressionMode.Compress))
		{
			byte[] buffer = new byte[4096];
			int count;
			while ((count = input.Read(buffer, 0, buffer.Length)) != 0)
			{
				deflateStream.Write(buffer, 0, count);
			}
		}
		// The DeflateStream must be disposed before ToArray so that its final compressed block is
		// flushed into output. Reading earlier would return truncated output.
		return output.ToArray();
	}

	public static Stream CompressStream(Stream source)
	{
		MemoryStream output = new MemoryStream();
		// leaveOpen is true so disposing the compressor flushes its final block without closing
		// output. The caller owns the returned stream, rewound to position 0. The source is read
		// from its current position to its end.
		using (DeflateStream deflateStream = new DeflateStream(output, CompressionMode.Compress, true))
		{
			byte[] buffer = new byte[4096];
			int count;
			while ((count = source.Read(buffer, 0, buffer.Length)) != 0)
			{
				deflateStream.Write(buffer, 0, count);
			}
		}
		output.Position = 0L;
		return output;
	}

	public static byte[] DecompressBytes(byte[] data)
	{
		using MemoryStream input = new MemoryStream();
		input.Write(data, 0, data.Length);
		input.Position = 0L;
		using MemoryStream output = new MemoryStream();
		// Expects raw Deflate data as produced by CompressBytes or CompressStream; other data
		// makes the read throw.
		using (DeflateStream deflateStream = new DeflateStream(input, CompressionMode.Decompress))
		{
			byte[] buffer = new byte[4096];
			int count;
			while ((count = deflateStream.Read(buffer, 0, buffer.Length)) != 0)
			{
				output.Write(buffer, 0, count);
			}
		}
		return output.ToArray();
	}

	public static string ReplaceMachineName(string text)
	{
		// The pattern is matched case-insensitively and every match is replaced with the current
		// machine name.
		text = Regex.Replace(text, StringTable.fe(10324), Environment.MachineName, RegexOptions.IgnoreCase);
		return text;
	}

	public static string DescribeConnection(UIConnectionInfo connectionInfo)
	{
		if (connectionInfo == null)
		{
			// A null connection gets a fixed text instead of throwing.
			return StringTable.fe(10336);
		}
		return StringTable.fe(10359) + connectionInfo.ServerName + StringTable.fe(10353) + UIConnectionInfoUtil.GetDatabaseName(connectionInfo) + StringTable.fe(10253);
	}

	public static string SanitizeFileName(string fileName)
	{
		// Each invalid character is replaced by the separator string, since splitting on it and
		// rejoining puts the separator at each split point; two adjacent invalid characters give
		// two separators.
		return string.Join(StringTable.fe(10255), fileName.Split(Path.GetInvalidFileNameChars()));
	}

	public static string SanitizePath(string path)
	{
		return string.Join(StringTable.fe(10249), path.Split(Path.GetInvalidPathChars()));
	}

	public static void ReplaceBitmapColor(Bitmap bitmap, Color oldColor, Color newColor)
	{
		// Scans every pixel with GetPixel and SetPixel, so cost grows with width times height.
		// Color equality also compares known-color names and GetPixel returns unnamed colors, so
		// oldColor must be an unnamed value such as one from Color.FromArgb.
		for (int x = 0; x < bitmap.Width; x++)
		{
			for (int y = 0; y < bitmap.Height; y++)
			{
				if (bitmap.GetPixel(x, y) == oldColor)
				{
					bitmap.SetPixel(x, y, newColor);
				}
			}
		}
	}

	public static int GetCurrentUserHash()
	{
		string text = WindowsIdentity.GetCurrent().Name;
		// A null identity name is hashed as the empty string, so this never throws on it.
		if (text == null)
		{
			text = string.Empty;
		}
		return ComputeNameHash(text);
	}

	public static int ComputeNameHash(string name)
	{
		// 32-bit FNV-1a style: each UTF-16 code unit is XORed in and then multiplied by the prime,
		// with unchecked wraparound. The result does not depend on process or runtime, unlike
		// string.GetHashCode.
		uint num2 = 2166136261u;
		string text = name;
		for (int num = 0; num < text.Length; num++)
		{
			char c = text[num];
			num2 ^= c;
			num2 *= 16777619;
		}
		// The top bit is cleared so the result is non-negative; the empty string gives 2166136261
		// & 0x7FFFFFFF = 18652613.
		return (int)num2 & 0x7FFFFFFF;
	}

	public static TSqlParser CreateTSqlParser(bool initialQuotedIdentifiers)
	{
		// The flag sets the parser's initial QUOTED_IDENTIFIER setting.
		return new TSql160Parser(initialQuotedIdentifiers);
	}
}
