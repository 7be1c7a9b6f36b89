/// <summary>
/// The kind of a result column's values, as ItemTypeInfo describes it (part 010 calls it ColumnKind).
/// </summary>
public enum ItemDescriptor
{
    Unknown,
    Number,
    Text,
    Bytes,
    Date,
    TimeSpan
}
