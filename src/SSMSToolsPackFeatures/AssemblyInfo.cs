using System.Reflection;

[assembly: AssemblyVersion("7.2.1.0")]
