// Parts 003, 007 and 008 reach the core's RegistryReader (005) as RegistryHelper: the registry
// probe that gates every web service call, and the web service's base URL.
global using RegistryHelper = RegistryReader;

using System.Configuration;

public sealed partial class RegistryReader
{
	/// <summary>
	/// The base URL of the add-in's web service (version check, feedback, error report): the
	/// setting "WebServiceUrl" of the host's configuration.
	/// </summary>
	public static string RegistryPath = ConfigurationManager.AppSettings["WebServiceUrl"];

	public static bool CanAccessRegistry()
	{
		return IsRegistryAvailable();
	}
}
