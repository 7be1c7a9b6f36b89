/*
 * Connects the shared LicensingSettings store to the host's command bars and dialogs. The static
 * constructor writes a context entry into that store before any instance runs. AddMenuButton wires
 * a button to the registration dialog. CheckLicenseExpiry uses checkTime, InstalledVersion and the
 * saved LicenseExpiredLastShown ticks to decide whether to show the expiry dialog. Third deletes
 * licenseFile and then checks productPath, raising a composed message on failure.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures.Licensing;

[ComVisible(false)]
public partial class LicenseChecker : Quad
{
  private IDictionary<string, string> contextItems;
  private string licenseFile;
  internal bool ReminderPending;
  internal string productPath;
  internal string productKey;
  internal Version InstalledVersion;
  internal DateTime checkTime;

  public override ApplicationSettingsBase Settings
  {
    get { return LicensingSettings.GetInstance(); }
  }

  internal void First()
  {
    Process.Start(StringTable.GetString(61616));
  }

  internal void Third()
  {
    // Only an empty string skips deletion; a null path reaches File.Delete, which throws, so the
    // first message is raised.
    if (this.licenseFile == "")
    {
      return;
    }

    try
    {
      File.Delete(this.licenseFile);
    }
    catch
    {
      throw new Exception(StringTable.GetString(61545) + Environment.NewLine + StringTable.GetString(61516));
    }

    try
    {
      // Whether this check fails or the call itself throws, the catch below raises the same
      // composed message.
      if (new PayloadResolver(Silent.machineKey).b(this.productPath) < ArrayDataAccess.GetIntElement(1))
      {
        string[] strArray = new string[ArrayDataAccess.GetIntElement(35)];
        strArray[ArrayDataAccess.GetIntElement(0)] = StringTable.GetString(61453);
        strArray[ArrayDataAccess.GetIntElement(1)] = Environment.NewLine;
        strArray[ArrayDataAccess.GetIntElement(4)] = StringTable.GetString(62442);
        strArray[ArrayDataAccess.GetIntElement(8)] = Environment.NewLine;
        strArray[ArrayDataAccess.GetIntElement(7)] = StringTable.GetString(62400);
        strArray[ArrayDataAccess.GetIntElement(25)] = this.productPath;
        strArray[ArrayDataAccess.GetIntElement(44)] = StringTable.GetString(62342);
        strArray[ArrayDataAccess.GetIntElement(45)] = Silent.machineKey;
        strArray[ArrayDataAccess.GetIntElement(33)] = Environment.NewLine;
        strArray[ArrayDataAccess.GetIntElement(52)] = StringTable.GetString(62365);
        throw new Exception(string.Concat(strArray));
      }
    }
    catch
    {
      string[] strArray = new string[ArrayDataAccess.GetIntElement(35)];
      strArray[ArrayDataAccess.GetIntElement(0)] = StringTable.GetString(61453);
      strArray[ArrayDataAccess.GetIntElement(1)] = Environment.NewLine;
      strArray[ArrayDataAccess.GetIntElement(4)] = StringTable.GetString(62442);
      strArray[ArrayDataAccess.GetIntElement(8)] = Environment.NewLine;
      strArray[ArrayDataAccess.GetIntElement(7)] = StringTable.GetString(62400);
      strArray[ArrayDataAccess.GetIntElement(25)] = this.productPath;
      strArray[ArrayDataAccess.GetIntElement(44)] = StringTable.GetString(62342);
      strArray[ArrayDataAccess.GetIntElement(45)] = Silent.machineKey;
      strArray[ArrayDataAccess.GetIntElement(33)] = Environment.NewLine;
      strArray[ArrayDataAccess.GetIntElement(52)] = StringTable.GetString(62365);
      // string.Concat treats unset slots as empty, so only the assigned entries appear, in index
      // order.
      throw new Exception(string.Concat(strArray));
    }
  }

  internal IDictionary<string, string> GetContextItems()
  {
    // Returns the field itself, so callers share the same dictionary.
    return this.contextItems;
  }

  static LicenseChecker()
  {
    LicensingSettings.GetInstance().Context[(object) StringTable.GetString(61713)] = (object) StringTable.GetString(61675);
  }

  public string GetProductId()
  {
    // With no arguments, this forwards the current method's descriptor to Invoker.o and casts the
    // result to string.
    return (string) Invoker.o(3907200, MethodBase.GetMethodFromHandle(MethodBase.GetCurrentMethod().MethodHandle, base.GetType().TypeHandle), this, null);
  }

  public void AddMenuButton()
  {
    CommandBar commandBar = base.b.w.g;
    // If no command bar is found, no button is added and no handler is subscribed.
    if (commandBar == null)
    {
      return;
    }

    CommandBar toolsBar = base.b.w.k.m(base.b.w.g, StringTable.GetString(62322)).CommandBar;
    Doublet button = base.b.w.k.e((vsCommandControlType) ArrayDataAccess.GetIntElement(4), StringTable.GetString(62276), StringTable.GetString(62295), StringTable.GetString(62251), ArrayDataAccess.GetIntElement(39), "");
    button.c(toolsBar);
    button.a(new Doublet.ClickHandler(this.ShowRegistrationDialog));
  }

  public void CheckLicenseExpiry()
  {
    int currentMajor = Assembly.GetExecutingAssembly().GetName().Version.Major;
    // The dialog is considered only when the running assembly's major version is above the
    // installed one, e.g. 6 against 5.
    if (currentMajor <= this.InstalledVersion.Major)
    {
      return;
    }

    DateTime now = DateTime.UtcNow;
    TimeSpan span = this.checkTime - now;
    // Days truncates toward zero, so 10 days 5 hours gives 10, and a checkTime already past gives
    // a negative count.
    int daysLeft = span.Days;
    // With the default of 0 ticks, this yields DateTime.MinValue, so daysSinceShown is very large
    // and any tier whose days condition holds will fire.
    span = this.checkTime - new DateTime(LicensingSettings.GetInstance().LicenseExpiredLastShown);
    int daysSinceShown = span.Days;

    bool showDialog = false;
    if (daysLeft <= ArrayDataAccess.GetIntElement(4) && ArrayDataAccess.GetIntElement(4) < daysSinceShown)
    {
      showDialog = true;
    }
    else if (daysLeft <= ArrayDataAccess.GetIntElement(50) && ArrayDataAccess.GetIntElement(50) < daysSinceShown)
    {
      showDialog = true;
    }
    else if (daysLeft <= ArrayDataAccess.GetIntElement(344) && ArrayDataAccess.GetIntElement(344) < daysSinceShown)
    {
      showDialog = true;
    }

    if (!showDialog)
    {
      return;
    }

    using (ExpiryDialog dialog = new ExpiryDialog(currentMajor, this.InstalledVersion.Major, daysLeft, this))
    {
      // The show time is saved and persisted before the modal dialog opens.
      LicensingSettings.GetInstance().LicenseExpiredLastShown = now.Ticks;
      LicensingSettings.GetInstance().Save();
      dialog.ShowDialog();
    }
  }

  private bool ShowRegistrationDialog()
  {
    using (RegistrationDialog dwDialog = new RegistrationDialog(this))
      dwDialog.ShowDialog();
    // The result is true whatever the user chose in the dialog.
    return true;
  }
}
