/*
 * Declares Tier, an enumeration of seven ordered levels.
 */
using EnvDTE80;
using Microsoft.SqlServer.Management.SqlEditor;

/// <summary>
/// Members number 0 to 6 in order, so default(Tier) is First.
/// </summary>
public enum Tier { First, Second, Third, Fourth, Fifth, Sixth, Seventh }
