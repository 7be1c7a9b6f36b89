/*
 * Every method packs its parameters into an object array in declared order and passes it, with a
 * fixed number and this instance, to Dispatcher.q, then casts the result to the declared return
 * type. BuildLicenseValues and ReadLicenseValues also pass their own MethodBase; the other two
 * pass null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

internal sealed class LicenseFileReader
{
    public IDictionary<string, string> BuildLicenseValues(string content, Version version, string value)
    {
        // The array order content, version, value must match the parameter order.
        object[] args = new object[] { content, version, value };
        RuntimeMethodHandle handle2 = MethodBase.GetCurrentMethod().MethodHandle;
        RuntimeTypeHandle typeFromHandle = GetType().TypeHandle;
        MethodBase methodFromHandle = MethodBase.GetMethodFromHandle(handle2, typeFromHandle);
        return (IDictionary<string, string>)Dispatcher.q(4739509, methodFromHandle, this, args);
    }
    /// <summary>
    /// Passes null for the method and ignores whatever comes back.
    /// </summary>
    private void ProcessDocument(XmlDocument document)
    {
        object[] args = new object[] { document };
        Dispatcher.q(4740036, null, this, args);
    }
    private IDictionary<string, string> ReadLicenseValues(XmlDocument document, Version version, string value)
    {
        object[] args = new object[] { document, version, value };
        RuntimeMethodHandle handle2 = MethodBase.GetCurrentMethod().MethodHandle;
        RuntimeTypeHandle typeFromHandle = GetType().TypeHandle;
        MethodBase methodFromHandle = MethodBase.GetMethodFromHandle(handle2, typeFromHandle);
        return (IDictionary<string, string>)Dispatcher.q(4742640, methodFromHandle, this, args);
    }
    /// <summary>
    /// A result that is not a byte array throws InvalidCastException at the cast.
    /// </summary>
    private byte[] ReadAssemblyBytes(Assembly assembly)
    {
        object[] args = new object[] { assembly };
        return (byte[])Dispatcher.q(4736718, null, this, args);
    }
}
