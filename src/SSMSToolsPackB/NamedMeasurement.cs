/*
 * Extends Measurement with Name and Description. The fourth constructor argument becomes
 * Description, both have private setters, and the inherited Offset and Weight stay publicly
 * settable.
 */
using System;

public class NamedMeasurement : Measurement
{
    private string _nombre;
    private string _url;

    public NamedMeasurement(Int64 row_id, double nro, string nombre, string url)
        : base(row_id, nro)
    {
        this.Name = nombre;
        this.Description = url;
    }

    public string Name
    {
        get { return _nombre; }
        private set { _nombre = value; }
    }

    public string Description
    {
        get { return _url; }
        private set { _url = value; }
    }
}
