/*
 * Each instance method packs its arguments into an object array and hands them, with a fixed
 * integer and in two cases a method descriptor, to Invoker.o, casting whatever comes back to its
 * declared return type. The two static methods are fixed lookup tables from small integer keys to
 * negative numbers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

internal sealed class SettingsResolver
{
    public IDictionary<string, string> ResolveSettings(string fileName, Version version, string assemblyPath)
    {
        object[] args = new object[] { fileName, version, assemblyPath };
        // The cast means a returned object that isn't an IDictionary<string, string> throws
        // InvalidCastException, while null passes through as null.
        return (IDictionary<string, string>)Invoker.o(3903093, MethodBase.GetMethodFromHandle(MethodBase.GetCurrentMethod().MethodHandle, this.GetType().TypeHandle), this, args);
    }

    private void CreateDefaultDocument(XmlDocument a)
    {
        object[] args = new object[] { a };
        // No method descriptor is passed here, only the integer and the arguments, and any return
        // value is dropped.
        Invoker.o(3902493, null, this, args);
    }

    private IDictionary<string, string> MergeSettings(XmlDocument a, Version version, string assemblyPath)
    {
        object[] args = new object[] { a, version, assemblyPath };
        return (IDictionary<string, string>)Invoker.o(3899992, MethodBase.GetMethodFromHandle(MethodBase.GetCurrentMethod().MethodHandle, this.GetType().TypeHandle), this, args);
    }

    private byte[] ReadResource(Assembly a)
    {
        object[] args = new object[] { a };
        return (byte[])Invoker.o(3905838, null, this, args);
    }

    internal static int ComputeOffset(int a)
    {
        // Only the seven listed keys get their own value, and none of them maps to -1; any other
        // input, such as 67, falls to -1.
        switch (a)
        {
            case 63:
                return -4;
            case 64:
                return -120;
            case 65:
                return -125;
            case 66:
                return -121;
            case 68:
                return -127;
            case 71:
                return -119;
            case 72:
                return -15;
            default:
                return -1;
        }
    }

    internal static int ComputeShift(int a)
    {
        // Keys 137 to 139 map to -242, -243 and -246; every other input, 140 included, gives -1.
        switch (a)
        {
            case 137:
                return -242;
            case 138:
                return -243;
            case 139:
                return -246;
            default:
                return -1;
        }
    }
}
