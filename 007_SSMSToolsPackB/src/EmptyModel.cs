/// <summary>
/// Declares a type with no members, so its instances carry no state.
/// </summary>
public class EmptyModel
{
}
