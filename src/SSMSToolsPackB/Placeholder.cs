/*
 * Declares an empty public class that has no fields, properties or methods.
 */
using Microsoft.SqlServer.Management.UI.Grid;

public class Placeholder
{


}
