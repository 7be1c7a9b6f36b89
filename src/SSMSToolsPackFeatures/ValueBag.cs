/// <summary>
/// Carries a query text, a new value and a flag together; only the constructor assigns the three
/// fields, and each getter returns its field unchanged, null included.
/// </summary>
internal sealed class ValueBag
{
    string _queryText;
    string _newValue;
    bool _isFoundOrNotFoundWord;

    public ValueBag(string queryText, string newValue, bool isFoundOrNotFoundWord)
    {
        _queryText = queryText;
        _newValue = newValue;
        _isFoundOrNotFoundWord = isFoundOrNotFoundWord;
    }

    public string GetFirst()
    {
        return _queryText;
    }

    public string GetSecond()
    {
        return _newValue;
    }

    public bool GetFlag()
    {
        return _isFoundOrNotFoundWord;
    }
}
