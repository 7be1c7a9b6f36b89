/*
 * Provides a minimal EnvDTE.AddIn object built around an existing DTE, so code expecting an add-in
 * can be given one. Its identity comes from the ProgId and Guid attributes on the given type, and
 * its name from that type's assembly version. The object is marked as connected as soon as it is
 * constructed.
 */
using System.ComponentModel.Design;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;
using System;

public class VisualStudioAddIn : EnvDTE.AddIn
{
    private bool connected;
    private string description;
    private EnvDTE.DTE dte;
    private string guid;
    private string name;
    private object addInObject;
    private string progId;
    private string satelliteDllPath;

    public EnvDTE.AddIns Collection
    {
        get { return null; }
    }

    public bool Connected
    {
        get { return this.connected; }
        set { this.connected = value; }
    }

    public string Description
    {
        get { return this.description; }
        set { this.description = value; }
    }

    public EnvDTE.DTE DTE
    {
        get { return this.dte; }
        // DTE, Guid, Name and ProgID have private setters and are assigned only in the
        // constructor.
        private set { this.dte = value; }
    }

    public string Guid
    {
        get { return this.guid; }
        private set { this.guid = value; }
    }

    public string Name
    {
        get { return this.name; }
        private set { this.name = value; }
    }

    public object Object
    {
        get { return this.addInObject; }
        set { this.addInObject = value; }
    }

    public string ProgID
    {
        get { return this.progId; }
        private set { this.progId = value; }
    }

    public string SatelliteDllPath
    {
        get
        {
            return this.satelliteDllPath;
        }
    }

    public VisualStudioAddIn(EnvDTE.DTE dte, Type addinType)
    {
        this.DTE = dte;
        // Single throws unless exactly one ProgIdAttribute, counting inherited ones, is found on
        // addinType. The Guid lookup below follows the same rule.
        this.ProgID = System.Linq.Enumerable.Single<System.Runtime.InteropServices.ProgIdAttribute>(System.Linq.Enumerable.OfType<System.Runtime.InteropServices.ProgIdAttribute>((System.Collections.IEnumerable)addinType.GetCustomAttributes(typeof(System.Runtime.InteropServices.ProgIdAttribute), true))).Value;
        this.Guid = System.Linq.Enumerable.Single<System.Runtime.InteropServices.GuidAttribute>(System.Linq.Enumerable.OfType<System.Runtime.InteropServices.GuidAttribute>((System.Collections.IEnumerable)addinType.GetCustomAttributes(typeof(System.Runtime.InteropServices.GuidAttribute), true))).Value;
        // When the assembly has no version, the null-conditional yields null and the name is just
        // "SqlPackage".
        this.Name = "SqlPackage" + addinType.Assembly.GetName().Version?.ToString();
        this.Description = "SQL Package for SSMS " + DateTime.Now.Year.ToString() + " (various utilities for SQL Server and Azure SQL Database) Win32 and .NET Framework 4.5";
        Connected = true;
    }

    public void Remove()
    {
    }
}
