using Microsoft.Win32;

public sealed class RegistrySettings
{
  public static string DefaultKey = "https://updates.fabrikam.example/net-sparkle-updates-ssms-2016/appcast.xml";

  /// <summary>
  /// Reports only the local WinINet connection state, not reachability of the update feed; any
  /// failure counts as offline.
  /// </summary>
  public static bool IsEnabled()
  {
    try
    {
      int num;
      return NativeApi.InternetGetConnectedState(out num, 0);
    }
    catch
    {
      return false;
    }
  }

  public static string ReadRegistryValue()
  {
    // OpenSubKey returns null when the key is absent, in which case the empty
    // default is returned.
    using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Fabrikam Software\\SSMS-Boost10", true))
      return registryKey == null ? "" : registryKey.GetValue("UserId", (object) "").ToString();
  }
}
