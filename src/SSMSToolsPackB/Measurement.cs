/*
 * Pairs a 64-bit offset with a weight. The constructor rounds the weight to five decimals, so
 * 1.234567 becomes 1.23457, but the Weight setter stores values unrounded.
 */
using System;

public class Measurement
{
    private Int64 _iddeConfiguracion;
    private double _numero;

    public Measurement(Int64 row_id, double nro)
    {
        this.Offset = row_id;
        this.Weight = Math.Round(nro,5);
    }

    public Int64 Offset
    {
        get { return _iddeConfiguracion; }
        set { _iddeConfiguracion = value; }
    }

    public double Weight
    {
        get { return _numero; }
        set { _numero = value; }
    }
        
}
