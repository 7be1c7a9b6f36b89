/// <summary>
/// Describes an item type for ItemTypeInfo. Nothing in the first commit reads or fills it.
/// </summary>
public class ItemDescriptor
{
}
