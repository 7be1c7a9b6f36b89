/// <summary>
/// Declares no members, so it carries neither state nor behavior.
/// </summary>
internal sealed class EntryFilters
{
}
