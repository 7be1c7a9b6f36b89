/// <summary>
/// Holds a batch number with a schema and table name; the constructor sets each through a private
/// setter, so the values cannot change after construction. ToString joins schema and table with no
/// separator, so schema "dbo" and table "Orders" give "dboOrders", and a null name counts as empty.
/// </summary>
internal sealed class StatementBatch {
    private int batchNumber;
    private string tableName;
    private string schemaName;

    public StatementBatch(int batchNumber, string schemaName, string tableName) {
        SetBatchNumber(batchNumber);
        SetSchemaName(schemaName);
        SetTableName(tableName);
    }

    public int GetBatchNumber() {
        return batchNumber;
    }

    private void SetBatchNumber(int value) {
        batchNumber = value;
    }

    public string GetTableName() {
        return tableName;
    }

    private void SetTableName(string value) {
        tableName = value;
    }

    public string GetSchemaName() {
        return schemaName;
    }

    private void SetSchemaName(string value) {
        schemaName = value;
    }

    public override string ToString() {
        return string.Concat(new string[] { "", GetSchemaName(), "", GetTableName(), "" });
    }
}
