using Microsoft.Win32;

public sealed class RegistryReader
{
    public static string ConfigKeyPath = StringLookup.GetString(34108);

    public static bool CanAccessRegistry()
    {
        try
        {
            int result;
            return RegistryProbe.TryOpen(out result, 0);
        }
        catch
        {
            return false;
        }
    }

    public static string ReadRegistryValue()
    {
        string keyPath = StringLookup.GetString(34250);
        return Registry.CurrentUser.OpenSubKey(keyPath, true)?.GetValue(StringLookup.GetString(34062), "").ToString() ?? "";
    }
}
