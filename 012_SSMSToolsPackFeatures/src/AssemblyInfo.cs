// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.

[assembly: System.Reflection.AssemblyVersion("7.2.1.0")]
