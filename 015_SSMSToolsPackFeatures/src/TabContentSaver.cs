/*
 * Gathers the open SQL editor documents from the IDE, fingerprints text by hashing it line by line
 * in chunks, and runs a timer that saves tab contents periodically. The timer and its interval are
 * shared state: each Elapsed tick and each ResetTimer call pass through
 * UpdatePlannedSaveContentsTimer, which reads the logger settings again and restarts the timer.
 * SaveTabContent writes the content first and then records it in the tab history.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using EnvDTE;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SSMSToolsPackFeatures.SqlHistory;
using Timer = System.Timers.Timer;

internal sealed partial class TabContentSaver
{
	/// <summary>
	/// Holds one connection's server name, database name, connection info and connected flag; the
	/// constructor sets both names to empty strings, so connection info stays null and the flag
	/// stays false.
	/// </summary>
	internal class ConnectionSettings
	{
		private string serverName;

		private UIConnectionInfo connectionInfo;

		private string databaseName;

		private bool connected;

		public ConnectionSettings()
		{
			SetServerName("");
			SetDatabaseName("");
		}

		public string GetServerName()
		{
			return serverName;
		}

		public void SetServerName(string value)
		{
			serverName = value;
		}

		public UIConnectionInfo GetConnectionInfo()
		{
			return connectionInfo;
		}

		public void SetConnectionInfo(UIConnectionInfo value)
		{
			connectionInfo = value;
		}

		public string GetDatabaseName()
		{
			return databaseName;
		}

		public void SetDatabaseName(string value)
		{
			databaseName = value;
		}

		public bool GetConnected()
		{
			return connected;
		}

		public void SetConnected(bool value)
		{
			connected = value;
		}
	}

	private class DocumentEntry
	{
		public string FilePath;

		public string FileName;

		public string Title;

		public string Language;

		public string ContentHash;

		public bool IsDirty;

		public UIConnectionInfo ConnectionInfo;
	}

	private object saveLock;

	private Timer saveTimer;

	/// <summary>
	/// Each tick reschedules from the current settings, so a changed interval applies from the next
	/// cycle.
	/// </summary>
	private void SaveTimerTick(object sender, ElapsedEventArgs args)
	{
		UpdatePlannedSaveContentsTimer();
	}

	private void UpdatePlannedSaveContentsTimer()
	{
		// When saving is disabled this returns without restarting the timer.
		if (!ActionLoggerSettings.GetInstance().TabContentSaveEnabled)
		{
			return;
		}
		// The interval is only assigned when it differs, because setting Interval on a
		// System.Timers.Timer restarts its countdown.
		int interval = ActionLoggerSettings.GetInstance().TabContentSaveInterval * ResourceTables.GetInt(229);
		if (saveTimer.Interval != interval)
		{
			saveTimer.Interval = interval;
		}
		StartSaveTimer();
	}

	/// <summary>
	/// CreateDocumentEntry may return null, and those entries are dropped from the list.
	/// </summary>
	private List<DocumentEntry> GetOpenSqlDocuments()
	{
		return DteAccessor.Dte.Windows.OfType<Window>()
			.Where(w => w != null)
			.Select(w => Twosome.GetTextDocument(w))
			.Where(x => x != null && x.Language.ToUpper().StartsWith(StringTable.GetString(32531)))
			.Select(new Func<TextDocument, DocumentEntry>(CreateDocumentEntry))
			.Where(o => o != null)
			.ToList();
	}

	/// <summary>
	/// Each line's hash is added to a chunk buffer, and when the line counter is a multiple of the
	/// table value, the chunk's hash moves to the outer buffer and the chunk is cleared. The final
	/// partial chunk is flushed after the loop, so empty content still yields the hash of one empty
	/// chunk.
	/// </summary>
	private int ComputeContentHash(string content)
	{
		StringBuilder stringBuilder = new StringBuilder();
		StringBuilder stringBuilder2 = new StringBuilder();
		using (StringReader stringReader = new StringReader(content))
		{
			int num = ResourceTables.GetInt(0);
			string line;
			while ((line = stringReader.ReadLine()) != null)
			{
				stringBuilder2.Append(line.GetHashCode());
				num = num + ResourceTables.GetInt(1);
				if (num % ResourceTables.GetInt(66) == 0)
				{
					stringBuilder.Append(stringBuilder2.ToString().GetHashCode());
					stringBuilder2.Length = ResourceTables.GetInt(0);
				}
			}
			stringBuilder.Append(stringBuilder2.ToString().GetHashCode());
			stringBuilder2.Length = ResourceTables.GetInt(0);
		}
		return stringBuilder.ToString().GetHashCode();
	}

	/// <summary>
	/// Applies the same chunked scheme as ComputeContentHash to the lines read from a file stream.
	/// </summary>
	private int ComputeFileHash(string tableFilePath)
	{
		StringBuilder stringBuilder = new StringBuilder();
		StringBuilder stringBuilder2 = new StringBuilder();
		using (FileStream fileStream = new FileStream(tableFilePath, (FileMode)ResourceTables.GetInt(8), (FileAccess)ResourceTables.GetInt(1), (FileShare)ResourceTables.GetInt(1)))
		using (StreamReader streamReader = new StreamReader(fileStream))
		{
			int num = ResourceTables.GetInt(0);
			string line;
			while ((line = streamReader.ReadLine()) != null)
			{
				stringBuilder2.Append(line.GetHashCode());
				num = num + ResourceTables.GetInt(1);
				if (num % ResourceTables.GetInt(66) == 0)
				{
					stringBuilder.Append(stringBuilder2.ToString().GetHashCode());
					stringBuilder2.Length = ResourceTables.GetInt(0);
				}
			}
			stringBuilder.Append(stringBuilder2.ToString().GetHashCode());
			stringBuilder2.Length = ResourceTables.GetInt(0);
		}
		return stringBuilder.ToString().GetHashCode();
	}

	public void SaveTabContent(string content)
	{
		WriteTabContent(content);
		UpdateTabContentHistory(content);
	}

	public void ResetTimer()
	{
		// Sets Enabled from a table value, then reschedules; the timer is restarted only if saving
		// is enabled.
		saveTimer.Enabled = ResourceTables.GetInt(0) != 0;
		UpdatePlannedSaveContentsTimer();
	}
}
