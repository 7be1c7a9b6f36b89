/*
 * Static helpers that check registry access and read one string value from a current-user key.
 */
using Microsoft.Win32;

public sealed class RegistryHelper
{
	public static bool IsRegistryAccessible()
	{
		try
		{
			int f;
			return NativeMethods.d(out f, 0);
		}
		catch
		{
			return false;
		}
	}

	public static string ReadRegistryValue()
	{
		string name = StringTable.fe(10251);
		// A missing key or value yields an empty string rather than null.
		return Registry.CurrentUser.OpenSubKey(name, true)?.GetValue(StringTable.fe(10447), "")?.ToString() ?? "";
	}

	public static string RegistryKeyPath = StringTable.fe(10461);
}
