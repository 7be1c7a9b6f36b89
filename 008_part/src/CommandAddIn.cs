using System;
using System.Linq;
using System.Runtime.InteropServices;
using EnvDTE;

/// <summary>
/// Describes the add-in to the host environment.
/// </summary>
public class CommandAddIn : AddIn
{
	private bool _Connected;
	private string _Description;
	private DTE _DTE;
	private string _Guid;
	private string _Name;
	private object _Object;
	private string _ProgID;
	private string _SatelliteDllPath;

	/// <summary>
	/// Initializes a new instance of the CommandAddIn class from the attributes of the given type.
	/// </summary>
	/// <param name="dte">The host environment</param>
	/// <param name="addInType">The type carrying the ProgId and Guid attributes</param>
	public CommandAddIn(DTE dte, Type addInType)
	{
		DTE = dte;
		// Single throws if the type has no ProgId attribute or more than one.
		ProgID = addInType.GetCustomAttributes(typeof(ProgIdAttribute), true).OfType<ProgIdAttribute>().Single().Value;
		Guid = addInType.GetCustomAttributes(typeof(GuidAttribute), true).OfType<GuidAttribute>().Single().Value;
		Version version = addInType.Assembly.GetName().Version;
		// When the assembly reports no version, concatenating null leaves only the looked-up
		// prefix.
		Name = StringVault.LookupString(15036) + (version == null ? null : version.ToString());
		// The year comes from the local clock when the object is created, not from the assembly.
		Description = StringVault.LookupString(15021) + DateTime.Now.Year.ToString() + StringVault.LookupString(15068);
		// Reported as connected at once; nothing here checks that the host has loaded the add-in.
		Connected = true;
	}

	public AddIns Collection
	{
		get { return null; }
	}

	public bool Connected
	{
		get { return _Connected; }
		set { _Connected = value; }
	}

	public string Description
	{
		get { return _Description; }
		set { _Description = value; }
	}

	public DTE DTE
	{
		get { return _DTE; }
		private set { _DTE = value; }
	}

	public string Guid
	{
		get { return _Guid; }
		private set { _Guid = value; }
	}

	public string Name
	{
		get { return _Name; }
		private set { _Name = value; }
	}

	public object Object
	{
		get { return _Object; }
		set { _Object = value; }
	}

	public string ProgID
	{
		get { return _ProgID; }
		private set { _ProgID = value; }
	}

	public string SatelliteDllPath
	{
		get { return _SatelliteDllPath; }
	}

	public void Remove()
	{
	}
}
