/*
 * Holds the values an EnvDTE AddIn reports. The constructor fills them once from the host DTE
 * object and from the attributes and assembly version of a given type. Most properties simply
 * store values; Collection returns null and Remove does nothing.
 */
using System;
using System.Linq;
using EnvDTE;
using System.Runtime.InteropServices;

public class VisualStudioAddIn : AddIn {
    //
    // Private "bindings"
    //
    private bool   _Connected       ; public bool   Connected         { get { return _Connected       ; } set { _Connected        = value; } }
    private string _Description     ; public string Description       { get { return _Description     ; } set { _Description      = value; } }
    private DTE    _DTE             ; public DTE    DTE               { get { return _DTE             ; } private set { _DTE = value; } }
    private string _Guid            ; public string Guid              { get { return _Guid            ; } private set { _Guid = value; } }// Read/write only by the constructor  
    private string _Name            ; public string Name              { get { return _Name            ; } private set { _Name    = value; } } // Read/write only by the constructor
    private object _Object          ; public object Object            { get { return _Object          ; } set { _Object           = value; } } // External programmability object - host specific
    private string _ProgID          ; public string ProgID           { get { return _ProgID          ; } private set { _ProgID  = value; } } // Read/write only by the constructor
    private string _SatelliteDllPath; public string SatelliteDllPath  { get { return _SatelliteDllPath; } }

    public AddIns Collection { get { return null; } }

    public void Remove    ()                                                {                                                           }

    /// <summary>
    /// Single throws unless exactly one ProgId attribute, and exactly one Guid attribute, is found
    /// on t, inherited ones included.
    /// </summary>
    public VisualStudioAddIn( DTE applicationObject, Type t) {
        DTE    = applicationObject;
        ProgID = t.GetCustomAttributes( typeof( ProgIdAttribute ), 1 != 0)
        .OfType<ProgIdAttribute>().Single().Value;
        Guid   = t.GetCustomAttributes( typeof( GuidAttribute   ), 1 != 0)
        .OfType<GuidAttribute>()  .Single().Value;
		Name   = "AddInForSSMS"+ (t.Assembly.GetName().Version + null);

		// The year is read from the clock when the object is constructed.
		Description = 
			"A free add-in for Microsoft's SQL Server Management Studio.\r\n\r\nhttp://www.addin.example\r\n\r\n©" 
            + DateTime.Now.Year + " Example Software";
        // Connected starts as true; its setter is public, so callers can change it later.
        Connected = true;
    }
}
