/// <summary>
/// How a search text is compared. The grid search and the plan search share these modes under
/// their own names: a whole-column match is Straight, StartWith and EndWith are StartsWith and
/// EndsWith, and AnyColumn is Contains. Simple runs every plan comparison and None none.
/// </summary>
public enum MatchMode
{
    None,
    Simple,
    Straight,
    StartsWith,
    EndsWith,
    Contains,
    RegEx,
    WholeColumn = Straight,
    StartWith = StartsWith,
    EndWith = EndsWith,
    AnyColumn = Contains
}
