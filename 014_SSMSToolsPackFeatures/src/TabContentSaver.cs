/*
 * Periodically saves the contents of open editor windows whose language matches a resource-defined
 * prefix. A timer tick calls SaveIfEnabled, which checks the settings, syncs the timer interval
 * and then saves the tabs. The two hash methods reduce a text or a file to one integer using the
 * same chunked line scheme, so in-memory and on-disk contents with the same lines hash alike.
 */
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SSMSToolsPackFeatures.SqlHistory;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;

internal sealed partial class TabContentSaver {

  private object syncLock = new object();
  /// <summary>
  /// Its interval is recomputed from settings on every enabled save pass.
  /// </summary>
  private Timer saveTimer;

  /// <summary>
  /// Server and user names start as empty strings rather than null, and the connected flag starts
  /// false.
  /// </summary>
  internal class ConnectionState {
    private string serverName;
    private UIConnectionInfo connectionInfo;
    private string userName;
    private bool isConnected = false;
    public ConnectionState() {
      this.SetServerName("");
      this.SetUserName("");
    }
    public string GetServerName() {
      return this.serverName;
    }
    public void SetServerName(string a) {
      this.serverName = a;
    }
    public UIConnectionInfo GetConnectionInfo() {
      return this.connectionInfo;
    }
    public void SetConnectionInfo(UIConnectionInfo a) {
      this.connectionInfo = a;
    }
    public string GetUserName() {
      return this.userName;
    }
    public void SetUserName(string a) {
      this.userName = a;
    }
    public bool GetIsConnected() {
      return this.isConnected;
    }
    public void SetIsConnected(bool a) {
      this.isConnected = a;
    }
  }

  /// <summary>
  /// Snapshot of one open editor window, built by CreateEntry during collection.
  /// </summary>
  private class DocumentEntry {
    public string Title;
    public string FilePath;
    public string FileName;
    public string Content;
    public string Language;
    public bool IsDirty;
    public UIConnectionInfo ConnectionInfo;
  }

  private void OnTimerElapsed(object sender, ElapsedEventArgs e) {
    this.SaveIfEnabled();
  }

  /// <summary>
  /// When saving is disabled this returns before touching the timer, so the interval is only
  /// updated while saving is enabled.
  /// </summary>
  private void SaveIfEnabled() {

    if (!ActionLoggerSettings.a().TabContentSaveEnabled)
      return;

    var interval = ActionLoggerSettings.a().TabContentSaveInterval * ResourceLookup.GetIntAt(229);

    // Assigned only on change, since setting Interval on a System.Timers.Timer restarts its
    // countdown.
    if (this.saveTimer.Interval != interval) {
      this.saveTimer.Interval = interval;
    }

    this.SaveTabs();
  }

  private List<DocumentEntry> CollectEntries() {

    // Null windows and null conversions are dropped, the language is upper-cased before the prefix
    // test, and a null from CreateEntry excludes that window.
    var entries = global::aik.q.Windows.OfType<global::EnvDTE.Window>().Where(w => w != null).Select(w => Dyad.a(w)).Where(d => d != null && d.Language.ToUpper().StartsWith(ResourceStringLoader.GetString(30210))).Select(this.CreateEntry).Where(e => e != null);
    return entries.ToList();
  }

  public void StartMonitoring() {

    // Disabling first keeps a tick from running alongside this immediate save, and re-enabling
    // restarts the full interval.
    this.saveTimer.Enabled = false;
    this.SaveIfEnabled();
    this.saveTimer.Enabled = true;
  }

  /// <summary>
  /// With a chunk size of 2 and three lines, this hashes the concatenation of hash(h1h2) and
  /// hash(h3). The remainder chunk is always appended, even when empty.
  /// </summary>
  private int ComputeTextHash(string a) {

    var chunk = new StringBuilder();
    var hashes = new StringBuilder();
    using (var reader = new StringReader(a)) {
      int lineCount = 0;
      for (string line; (line = reader.ReadLine()) != null;) {
        chunk.Append(line.GetHashCode());
        lineCount++;
        if (lineCount % ResourceLookup.GetIntAt(66) == 0) {
          hashes.Append(chunk.ToString().GetHashCode());
          chunk.Length = 0;
        }
      }
      hashes.Append(chunk.ToString().GetHashCode());
      chunk.Length = 0;
    }
    return hashes.ToString().GetHashCode();
  }

  /// <summary>
  /// ReadLine splits on the same line breaks as the text version, so line-ending differences do not
  /// change the result.
  /// </summary>
  private int ComputeFileHash(string a) {

    var chunk = new StringBuilder();
    var hashes = new StringBuilder();
    using (FileStream stream = new FileStream(a, FileMode.Open, FileAccess.Read, FileShare.Read)) {
      using (StreamReader reader = new StreamReader(stream)) {
        int lineCount = 0;
        for (string line; (line = reader.ReadLine()) != null;) {
          chunk.Append(line.GetHashCode());
          lineCount++;
          if (lineCount % ResourceLookup.GetIntAt(66) == 0) {
            hashes.Append(chunk.ToString().GetHashCode());
            chunk.Length = 0;
          }
        }
        hashes.Append(chunk.ToString().GetHashCode());
        chunk.Length = 0;
      }
    }
    return hashes.ToString().GetHashCode();
  }

  public void SaveFile(string a) {

    // Writing runs before cleanup.
    this.WriteTabContents(a);
    this.CleanUpSaveFolder(a);
  }
}
