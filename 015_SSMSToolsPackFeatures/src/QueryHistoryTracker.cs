/*
 * Captures the text of the active query document before a command runs and turns it into a log
 * entry for window history and two save queues. SaveWindowText reads the ActionLoggerSettings
 * singleton at each check, takes the selection or the whole document, drops oversized text, builds
 * a server and database label, then queues the entry unless an exclusion prefix matches. The other
 * members start or stop the buffers, save settings, and open viewer forms or dialogs.
 */
using EnvDTE;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using SSMSToolsPackFeatures.SqlHistory;

[ComVisible(false)]
public partial class QueryHistoryTracker : Quadruple {
	
	ActionLogWriter dbSaveBuffer = new ActionLogWriter();
	TabContentSaver localSaveBuffer = new TabContentSaver();
	ActionLogFlusher serverSaveBuffer = new ActionLogFlusher();
	WindowHistoryTracker dataViewer = new WindowHistoryTracker();
	/// <summary>
	/// Time of the latest queued entry per window handle; written only when an entry is queued, not
	/// when it is excluded.
	/// </summary>
	Dictionary<int,DateTime> lastSave = new Dictionary<int,DateTime>();
	static QueryHistoryTracker() {
		// Runs once before any instance is made, so every settings read in this class sees the
		// FeatureGroup context.
		ActionLoggerSettings.GetInstance().Context["FeatureGroup"] = "SqlHistory";
	}
	public static string EscapeSqlIdentifier(string s) {
		// Walks backward so text inserted at index i only shifts characters already visited; each
		// matched character gets a bracket on each side, and the other listed code gets a quote
		// before it.
		for (int i = s.Length - 1; i >= 0; --i) {
			char c = s[i];
			if (c == 100 || c == 179 || c == 93 || c == 98) {
				s = s.Insert(i + 1, "]");
				s = s.Insert(i, "[");
			} else if (c == 230) {
				s = s.Insert(i, "'");
			}
		}
		return s;
	}
	/// <summary>
	/// Order: start the db buffer, stop the server buffer, save visibility state and settings, then
	/// reset the local timer.
	/// </summary>
	public override void GetFirst() {
		dbSaveBuffer.Start();
		serverSaveBuffer.Stop();
		dataViewer.SaveVisibilityState();
		ActionLoggerSettings.GetInstance().Save();
		localSaveBuffer.ResetTimer();
	}
	void doWork(object sender, DoWorkEventArgs e) {
		SaveCurrentWindow();
	}
	public override ApplicationSettingsBase LoggerSettings {
		get {
			return ActionLoggerSettings.GetInstance();
		}
	}
	bool ShowLoadDataDialog() {
		bool result = true;
		using(ConfirmDialog loadDataDB = new ConfirmDialog())
			loadDataDB.ShowDialog();
		return result;
	}
	bool ShowLoadServerLogDialog() {
		// Both viewer forms open modeless with Twosome.GUIParent as owner and receive the local
		// buffer's NotifyNewDbLogData callback.
		HistoryViewerForm frm = new HistoryViewerForm(plugin, localSaveBuffer.NotifyNewDbLogData);
		frm.Show(Twosome.GUIParent);
		return true;
	}
	bool ShowLoadDataFileDialog() {
		MainForm frm = new MainForm(plugin, localSaveBuffer.NotifyNewDbLogData);
		frm.Show(Twosome.GUIParent);
		return true;
	}
	bool DataViewerToggle() {
		dataViewer.SetWindowVisible(true);
		return true;
	}
	bool LocalViewerToggle() {
		if(localSaveBuffer.IsEmpty())
			MessageBox.Show("No log to show", " SSMS Tools Pack", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
		return true;
	}
	/// <summary>
	/// Ignores all its arguments and leaves cancelDefault unchanged; it only snapshots the active
	/// window text.
	/// </summary>
	void beforeExecute(string guid, int id, ref object customIn, ref object customOut, ref bool cancelDefault) {
		SaveWindowText();
	}
	private void SaveWindowText() {
		var w = plugin.dte.ActiveWindow;
		if (w.Type == vsWindowType.vsWindowTypeDocument) {
			// Nothing to do unless file saving, db saving or window history is turned on.
			if (!(ActionLoggerSettings.GetInstance().FileSaveEnabled || ActionLoggerSettings.GetInstance().DbSaveEnabled || ActionLoggerSettings.GetInstance().CurrentWindowHistoryEnabled))
				return;
			TextDocument td = Twosome.GetDocument(w);
			if (null == td)
				return;
			string caption = w.Caption;                
			bool exclusionsEnabled = false;
			EditPoint start, end;
			// With no selection the whole document is taken, and exclusions apply only to a
			// selected fragment.
			if (td.Selection.IsEmpty) {
				start = td.StartPoint.CreateEditPoint();
				end = td.EndPoint.CreateEditPoint();
			} else {
				if(ActionLoggerSettings.GetInstance().EnableExclusions)
					exclusionsEnabled = true;
				start = td.Selection.TopPoint.CreateEditPoint();
				end = td.Selection.BottomPoint.CreateEditPoint();
			}
			// Estimates four bytes per character against MaxLOC megabytes; with MaxLOC 1 the limit
			// is 1,048,576 bytes, so more than 262,144 characters is dropped.
			if((end.AbsoluteCharOffset - start.AbsoluteCharOffset) * 4 > ActionLoggerSettings.GetInstance().MaxLOC * 1024 * 1024)
				return;
			// With no selection, GetLines returns the lines from the start line up to, but not
			// including, end.Line+1, which is the whole document.
			string text = (td.Selection.Text == string.Empty)?start.GetLines(start.Line,end.Line+1):td.Selection.Text;
			if(text == string.Empty)
				return;
			var wti_local = plugin.connectionInfoManager.CurrentConnectionInfo;
			var serverList = plugin.connectionInfoManager.CurrentServerGroup;
			var w_DatabaseName = "";
			if (wti_local != null) {
				// Label is Server\Database; with no current connection, the group name is used
				// only when the group holds more than one server, otherwise it stays empty.
				w_DatabaseName = wti_local.ServerName + "\\" + (UIConnectionInfoUtil.GetDatabaseName(wti_local) ?? "");
			} else {
				if (null != serverList && serverList.Count > 1) {
					w_DatabaseName = serverList.Name + "\\" + (UIConnectionInfoUtil.GetDatabaseName(serverList.First()) ?? "");
				}
			}
			ActionLogEntry sr = new ActionLogEntry();
			sr.DateTime = DateTime.Now;
			// Strips the host IDE suffixes from the caption so only the document title remains.
			sr.Window = caption.Replace(" - Microsoft Visual Studio", "").Replace(" - Visual Studio Express", "").Replace(" - Microsoft SQL Server Management Studio", "").Replace(" - Microsoft Visual Web Developer", "");
			sr.Text = text;
			sr.UserName = WindowsIdentity.GetCurrent().Name;
			sr.ComputerName = $"{Environment.MachineName}\\{w_DatabaseName}";
			sr.WindowHwnd = w.HWnd;
			sr.WindowColor = WindowColoringHelpers.FindControlColor(plugin.connectionInfoManager.CurrentEditorControl);
			ActionLogEntry save = sr;
			// Window history records the entry even if the exclusion check below keeps it out of
			// the queues.
			if(ActionLoggerSettings.GetInstance().CurrentWindowHistoryEnabled)
				dataViewer.Record(save);
			if(exclusionsEnabled) {
				string trimmedbuf = text.TrimStart();
				// Compares the start of the trimmed text without regard to case; with identifier
				// "--nolog", the text "  --NoLog select 1" gives prefix "--nolog", so it is not
				// queued.
				string prefix = trimmedbuf.Substring(0, Math.Min(ActionLoggerSettings.GetInstance().ExclusionIdentifier.Length, trimmedbuf.Length)).ToLower();
				if(prefix != ActionLoggerSettings.GetInstance().ExclusionIdentifier.ToLower()) {
					lastSave[w.HWnd] = save.DateTime;
					dbSaveBuffer.Enqueue(save);       
					serverSaveBuffer.Enqueue(save);
				}
			} else {
				lastSave[w.HWnd] = save.DateTime;
				dbSaveBuffer.Enqueue(save);       
				serverSaveBuffer.Enqueue(save);
			}
		}
	}
}
