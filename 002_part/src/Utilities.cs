/*
 * Static helpers for an SQL Server Management Studio extension, covering file reading, exception
 * and argument formatting, collecting server names, inserting script text into a SQL editor,
 * Deflate compression, and a small hash of the Windows user name. The file readers and the editor
 * helpers report failure by returning null or false instead of throwing. The server list is built
 * from three sources, and every name is upper-cased so that duplicates can be spotted with an
 * exact string match. The shared static fields are set in the static constructor, and the user
 * data folder is worked out once on first use.
 */
using EnvDTE;
using Microsoft.SqlServer.Management.RegisteredServers;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using System.Text;
using System.Threading;

[ComVisible(false)]
public static class Utilities
{
  private static string _extensionPath;

  public static Color AccentColor;

  public static DataTable ServerTable;

  public static SynchronizationContext UiContext;

  public static string Title;

  public static Version AppVersion;

  public static string Label;

  public static string AssemblyDirectory;

  public static string UserDataFolder
  {
    get
    {
      // The path is cached on first read, and the null check is the only thing that triggers a
      // recompute, so an empty result is cached too and never retried.
      string extensionPath = _extensionPath;
      if (extensionPath != null)
        return extensionPath;
      if (string.IsNullOrEmpty(Environment.GetFolderPath(Environment.SpecialFolder.Personal)))
        _extensionPath = "";
      else
        _extensionPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SSMS-Boost");
      return _extensionPath;
    }
  }

  public static void SendTextMessage(IntPtr objIUnknown, string perms)
  {
    NativeApi.SendMessage(objIUnknown, 0, IntPtr.Zero, perms);
  }

  public static void SendCommandText(IntPtr objIDispatch, string perms)
  {
    NativeApi.SendMessage(objIDispatch, 1, IntPtr.Zero, perms);
  }

  public static void PostCloseMessage(IntPtr objIUnknown)
  {
    NativeApi.PostMessage(objIUnknown, 1028, new IntPtr(6), IntPtr.Zero);
  }

  /// <summary>
  /// Returns null when opening or reading fails with an IO, access or security error, which
  /// includes a missing file or folder. Other exception types reach the caller.
  /// </summary>
  public static string ReadFileContent(string filePath)
  {
    string result = (string) null;
    try
    {
      using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        using (ValidCharReader sourceStream = new ValidCharReader((Stream) fileStream))
          result = sourceStream.ReadToEnd();
      }
    }
    catch (IOException ex)
    {
      TraceLogger.LogException("Failed to read file", ex.Message, (Exception) ex);
    }
    catch (UnauthorizedAccessException ex)
    {
      TraceLogger.LogException("Failed to read file", ex.Message, (Exception) ex);
    }
    catch (SecurityException ex)
    {
      TraceLogger.LogException("Failed to read file", ex.Message, (Exception) ex);
    }
    return result;
  }

  /// <summary>
  /// Works the same way as ReadFileContent, but reads through a plain StreamReader and logs under a
  /// different message.
  /// </summary>
  public static string NativeMethods(string filePath)
  {
    string str = (string) null;
    try
    {
      using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        using (StreamReader streamReader = new StreamReader((Stream) fileStream))
          str = streamReader.ReadToEnd();
      }
    }
    catch (IOException ex)
    {
      TraceLogger.LogException("Failed to read text file", ex.Message, (Exception) ex);
    }
    catch (UnauthorizedAccessException ex)
    {
      TraceLogger.LogException("Failed to read text file", ex.Message, (Exception) ex);
    }
    catch (SecurityException ex)
    {
      TraceLogger.LogException("Failed to read text file", ex.Message, (Exception) ex);
    }
    return str;
  }

  public static int GetComPointerValue(object unk)
  {
    // GetIUnknownForObject adds a reference to the object, and it is released at once, so only the
    // pointer value is kept.
    IntPtr unknownForObject = Marshal.GetIUnknownForObject(unk);
    IntPtr num = unknownForObject;
    Marshal.Release(num);
    return num.ToInt32();
  }

  /// <summary>
  /// Each non-null item becomes "TypeName=&lt;value&gt; " and each null becomes "(null) ". For
  /// example, (5, null) gives "Int32=&lt;5&gt; (null) ", and a null or empty array gives "". If a
  /// ToString call throws, the exception message is returned in place of the list.
  /// </summary>
  public static string FormatArguments(params object[] objs)
  {
    try
    {
      string str1 = "";
      if (objs != null)
      {
        for (int index = 0; index < objs.Length; ++index)
        {
          string str2;
          if (objs[index] != null)
          {
            string[] strArray = new string[5];
            strArray[0] = str1;
            strArray[1] = objs[index].GetType().Name;
            strArray[2] = "=<";
            strArray[3] = objs[index].ToString();
            strArray[4] = "> ";
            str2 = string.Concat(strArray);
          }
          else
            str2 = str1 + "(null) ";
          str1 = str2;
        }
      }
      return str1;
    }
    catch (Exception ex)
    {
      return ex.Message;
    }
  }

  /// <summary>
  /// Writes one section per exception, starting with the outermost and following InnerException
  /// until it is null, with an "Inner Exception" heading between sections.
  /// </summary>
  public static string BuildExceptionReport(Exception ex)
  {
    StringBuilder stringBuilder = new StringBuilder();
    do
    {
      stringBuilder.Append("Exception Type: ").AppendLine(ex.GetType().ToString());
      stringBuilder.AppendLine("Exception Details").Append("Message: ").AppendLine(ex.Message);
      // Data values are written with Convert.ToString, so a null value is written as empty.
      if (ex.Data.Count > 0)
      {
        stringBuilder.AppendLine("Data:");
        foreach (object key in (IEnumerable) ex.Data.Keys)
          stringBuilder.Append("Exception Key: ").Append(key.ToString()).Append(" Value: ").AppendLine(Convert.ToString(ex.Data[key]));
      }
      stringBuilder.AppendLine("Stack Trace: ").AppendLine(ex.StackTrace).AppendLine();
      ex = ex.InnerException;
      if (ex != null)
        stringBuilder.AppendLine("Inner Exception");
    }
    while (ex != null);
    return stringBuilder.ToString();
  }

  /// <summary>
  /// Names come from network enumeration, then local registry instances, then registered servers,
  /// and are upper-cased so that List.Contains, which is case-sensitive, can drop duplicates.
  /// Network names are added without checking for duplicates among themselves. If no source yields
  /// anything, the list is just "(local)".
  /// </summary>
  public static IList<string> GetSqlServerNames()
  {
    List<string> servers = new List<string>();
    DataTable availableServers = SmoApplication.EnumAvailableSqlServers(false);
    if (availableServers != null)
    {
      foreach (DataRow row in (InternalDataCollectionBase) availableServers.Rows)
        servers.Add(row["Name"].ToString().ToUpper());
    }
    RegistryKey registryKey1 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server");
    if (registryKey1 != null)
    {
      object obj1 = registryKey1.GetValue("InstalledInstances");
      if (obj1 != null)
      {
        // The cast assumes InstalledInstances holds a multi-string value.
        string[] strArray1 = (string[]) obj1;
        if (strArray1.Length != 0)
        {
          foreach (string str1 in strArray1)
          {
            string str2 = "";
            // The default instance is addressed by the bare machine name, and a named instance by
            // MACHINE\INSTANCE.
            if (str1 == "MSSQLSERVER")
            {
              str2 = Environment.MachineName.ToUpper();
            }
            else
            {
              string[] strArray2 = new string[3];
              int index = 0;
              string machineName = Environment.MachineName;
              strArray2[index] = machineName;
              strArray2[1] = "\\";
              strArray2[2] = str1;
              str2 = string.Concat(strArray2).ToUpper();
            }
            if (!servers.Contains(str2))
              servers.Add(str2);
          }
        }
      }
    }
    IList<RegisteredServer> registeredServers = HostServices.RegisteredServers;
    if (registeredServers != null)
    {
      foreach (RegisteredServer server in (IEnumerable<RegisteredServer>) registeredServers)
      {
        string serverName = "";
        if (server.ServerName != null)
        {
          IPAddress ip;
          // IP addresses are kept as they are, because replacing "." with the machine name would
          // corrupt them. Names have a bare "." host, "(local)" and "localhost" mapped to the machine name so
          // they dedupe against the registry entries.
          if (!IPAddress.TryParse(server.ServerName, out ip))
            serverName = (server.ServerName.StartsWith(".", StringComparison.Ordinal) && (server.ServerName.Length == 1 || server.ServerName[1] == '\\' || server.ServerName[1] == ',') ? Environment.MachineName + server.ServerName.Substring(1) : server.ServerName).Replace("(local)", Environment.MachineName).Replace("localhost", Environment.MachineName).ToUpper();
          else
            serverName = server.ServerName.ToUpper();
          if (!servers.Contains(serverName))
            servers.Add(serverName);
        }
      }
    }
    if (servers.Count == 0)
      servers.Add("(local)");
    return (IList<string>) servers;
  }

  public static bool ExecuteIdeCommand(HostContext info)
  {
    try
    {
      // The availability check runs first so that the command only executes when it can, and any
      // exception from either step is swallowed and reported as false.
      if (info.package.DTE.Commands.Item((object) "View.ObjectExplorer", -1).IsAvailable)
      {
        info.package.DTE.ExecuteCommand("View.ObjectExplorer", "");
        return true;
      }
    }
    catch
    {
    }
    return false;
  }

  /// <summary>
  /// The script is inserted at the start of the free editor's document. The method returns false if
  /// no editor is found. When findAndFocus is set, the result is whatever the Object Explorer
  /// command returns, even though the text was already inserted.
  /// </summary>
  public static bool InsertTextInWindow(HostContext info, string script, bool findAndFocus, UIConnectionInfo uiconnectioninfo)
  {
    Window freeSqlEditor = info.objectexplorer.GetFreeSqlEditor(uiconnectioninfo);
    if (freeSqlEditor != null)
      HostServices.GetTextDocument(freeSqlEditor).StartPoint.CreateEditPoint().Insert(script);
    else
      return false;
    if (findAndFocus)
      return Utilities.ExecuteIdeCommand(info);
    return true;
  }

  public static bool InsertText(HostContext info, string script, bool findAndFocus)
  {
    return Utilities.InsertTextInWindow(info, script, findAndFocus, (UIConnectionInfo) null);
  }

  /// <summary>
  /// The input is copied into the source stream and read back in 41-byte chunks.
  /// </summary>
  public static byte[] CompressBytes(byte[] input)
  {
    using (MemoryStream memoryStream1 = new MemoryStream())
    {
      memoryStream1.Write(input, 0, input.Length);
      memoryStream1.Position = 0L;
      using (MemoryStream memoryStream2 = new MemoryStream())
      {
        using (DeflateStream deflateStream = new DeflateStream((Stream) memoryStream2, CompressionMode.Compress))
        {
          byte[] buffer = new byte[41];
          int count;
          while ((count = memoryStream1.Read(buffer, 0, buffer.Length)) != 0)
            deflateStream.Write(buffer, 0, count);
        }
        // ToArray is called only after the DeflateStream has been disposed, because disposing it
        // writes the final compressed block. Reading the buffer inside the using block would give
        // truncated data.
        return memoryStream2.ToArray();
      }
    }
  }

  public static byte[] DecompressBytes(byte[] input)
  {
    using (MemoryStream memoryStream1 = new MemoryStream())
    {
      memoryStream1.Write(input, 0, input.Length);
      memoryStream1.Position = 0L;
      using (MemoryStream memoryStream2 = new MemoryStream())
      {
        // Decompression reads from memoryStream1, the mirror image of CompressBytes, and the
        // output is collected only after the DeflateStream is closed.
        using (DeflateStream deflateStream = new DeflateStream((Stream) memoryStream1, CompressionMode.Decompress))
        {
          byte[] buffer = new byte[41];
          int count;
          while ((count = deflateStream.Read(buffer, 0, buffer.Length)) != 0)
            memoryStream2.Write(buffer, 0, count);
        }
        return memoryStream2.ToArray();
      }
    }
  }

  public static string SanitizeFileName(string filename)
  {
    // Each invalid character becomes a separator, so "a/b:c" turns into "a b c", and two invalid
    // characters in a row leave two spaces.
    return string.Join(" ", filename.Split(Path.GetInvalidFileNameChars()));
  }

  /// <summary>
  /// Hashes the current Windows user name to a value from 0 to 255. A null name is hashed as empty,
  /// which gives 105.
  /// </summary>
  public static int FlowTable()
  {
    string userName = WindowsIdentity.GetCurrent().Name;
    if (userName == null)
      userName = string.Empty;
    return Utilities.ComputeHash(userName);
  }

  /// <summary>
  /// Starts at 105, then for each character multiplies by 33 and XORs in the char code, letting the
  /// uint wrap around. For "A", 105*33 = 3465, and 3465 ^ 65 = 3528, and only the low byte is kept,
  /// so the result is 200.
  /// </summary>
  public static int ComputeHash(string name)
  {
    uint num = 105;
    for (int index = 0; index < name.Length; ++index)
    {
      num *= 33U;
      num ^= (uint) name[index];
    }
    return (int) num & (int) byte.MaxValue;
  }

  static Utilities()
  {
    // The three-argument overload takes red, green and blue, so this is opaque cyan and the
    // leading 0 is red, not alpha.
    Utilities.AccentColor = Color.FromArgb(0, (int) byte.MaxValue, (int) byte.MaxValue);
    // Leaving the field null makes UserDataFolder compute the path on its first read.
    Utilities._extensionPath = (string) null;
    Utilities.AssemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
    Utilities.Label = "";
  }
}
