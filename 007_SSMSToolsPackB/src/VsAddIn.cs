/*
 * Implements EnvDTE.AddIn as a data holder whose constructor fills the identity from the add-in
 * type's attributes and assembly, while the properties return the stored values.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

public class VsAddIn : EnvDTE.AddIn
{

	#region properties
	public EnvDTE.AddIns Collection {
		get {
			return null;
		}
	}


	public bool Connected {
		get {
			return this.connected;
		}
		set {
			this.connected = value;
		}
	}


	public string Description {
		get {
			return this.description;
		}
		set {
			this.description = value;
		}
	}


	public EnvDTE.DTE DTE {
		get {
			return this.dte;
		}
		private set {
			this.dte = value;
		}
	}


	public string Guid {
		get {
			return this.guid;
		}
		private set {
			this.guid = value;
		}
	}


	public string Name {
		get {
			return this.name;
		}
		private set {
			this.name = value;
		}
	}


	public object Object {
		get {
			return this.addInObject;
		}
		set {
			this.addInObject = value;
		}
	}


	public string ProgID {
		get {
			return this.progId;
		}
		private set {
			this.progId = value;
		}
	}


	public string SatelliteDllPath {
		get {
			return this.satelliteDllPath;
		}
	}
	#endregion


	#region fields
	bool connected;
	string description;
	EnvDTE.DTE dte;
	string guid;
	string name;
	object addInObject;
	string progId;
	string satelliteDllPath;
	#endregion


	#region constructors
	public VsAddIn (EnvDTE.DTE environment, Type addInType)
	{
		DTE = environment;
		// Single throws InvalidOperationException when the type lacks the attribute, so the add-in
		// type must declare both ProgId and Guid.
		string progIdValue = addInType.GetCustomAttributes (typeof (ProgIdAttribute), true).OfType<ProgIdAttribute> ().Single ().Value;
		ProgID = progIdValue;
		Guid = addInType.GetCustomAttributes (typeof (GuidAttribute), true).OfType<GuidAttribute> ().Single ().Value;
		string namePrefix = EmbeddedResourceLoader.GetDataValue (9676);
		Version version = addInType.Assembly.GetName ().Version;
		string versionText = version == null ? null : version.ToString ();
		Name = string.Concat (namePrefix, versionText);
		string descriptionPrefix = EmbeddedResourceLoader.GetDataValue (9695);
		DateTime now = DateTime.Now;
		int year = now.Year;
		// Embeds the year at construction time between a prefix and a suffix value. An instance
		// created during 2030 keeps "2030" even if it is still in use the next year.
		Description = string.Concat (descriptionPrefix, year.ToString (), EmbeddedResourceLoader.GetDataValue (9516));
		Connected = true;
	}
	#endregion


	#region methods
	public void Remove ()
	{
	}
	#endregion
}
