using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

#nullable disable

/// <summary>
///     Класс возможности анализа подзапросов с прототипом таблицы
/// </summary>
internal sealed class DerivedTableCollector : TokenRangeVisitor
{
    #region Variables

    /// <summary>
    /// Alias and explicit column list come from this derived table, not from the visited query
    /// specification.
    /// </summary>
    private QueryDerivedTable _currentTable;
    /// <summary>
    /// Set after the first query specification is recorded, so nested subqueries visited later add
    /// no second result.
    /// </summary>
    private bool _isAssigned;
    /// <summary>
    /// Set once a UNION's first branch is handled, so the later branches never add columns; only
    /// the first branch names the columns.
    /// </summary>
    private bool _isDone;
    private List<DerivedTableInfo> _results;

    #endregion

    #region Accessors

    /// <summary>
    ///     Метод возвращает список результатов анализа
    /// </summary>
    /// <returns>Список результатов анализа</returns>
    public List<DerivedTableInfo> GetResults()
    {
        return _results;
    }

    /// <summary>
    ///     Метод задаёт список результатов анализа
    /// </summary>
    /// <param name="results">Список результатов анализа</param>
    private void SetResults(List<DerivedTableInfo> results)
    {
        _results = results;
    }

    #endregion

    #region Constructors

    /// <summary>
    ///     Конструктор класса возможности анализа подзапросов с прототипом таблицы
    /// </summary>
    /// <param name="queryDerived">Фрагмент-подзапрос из TSql-скрипта</param>
    /// <param name="startLineFrag">Строка смещения кода фрагмента</param>
    /// <param name="startColumnFrag">Колонка смещения кода фрагмента</param>
    public DerivedTableCollector(QueryDerivedTable queryDerived, int startLineFrag, int startColumnFrag) :
        base(startLineFrag, startColumnFrag)
    {
        SetResults(new List<DerivedTableInfo>());
        _currentTable = queryDerived;
    }

    #endregion

    #region Events

    /// <summary>
    ///     Событие посещения текущего фрагмента выражения запроса, если выражения объединены через UNION
    /// </summary>
    /// <param name="node">Фрагмент выражения запроса из TSql-скрипта</param>
    public override void Visit(BinaryQueryExpression node)
    {
        // Only the first branch of a UNION is recorded, and it is visited before base traversal so
        // it wins over the other branches.
        if (node.FirstQueryExpression is QuerySpecification specification)
        {
            Visit(specification);
            _isDone = true;
        }

        // Base traversal still runs; the flags make any later query specification return at once.
        base.Visit(node);
    }

    /// <summary>
    ///     Событие обработки фрагмента возможности анализа таблицы прототипа подзапроса
    /// </summary>
    /// <param name="node">Фрагмент подзапроса из TSql-скрипта</param>
    public override void Visit(QuerySpecification node)
    {
        // Only one result is ever added per collector: the outermost or first-UNION-branch
        // specification.
        if (_isDone || _isAssigned)
        {
            return;
        }

        var queryResultDto = new DerivedTableInfo();
        queryResultDto.IsStarSource = false;
        // Without an alias both prefixes stay empty, so column names are used unqualified.
        if (_currentTable.Alias == null)
        {
            queryResultDto.QuotedAlias = String.Empty;
            queryResultDto.PlainAlias = String.Empty;
        }
        else
        {
            queryResultDto.QuotedAlias = WrapWithQuotes(
                _currentTable.Alias.Value,
                _currentTable.Alias.QuoteType
            ) + '.';
            // The prefix keeps its trailing dot, e.g. alias t gives "t." so callers can append a
            // column name directly.
            queryResultDto.PlainAlias = _currentTable.Alias.Value + '.';
        }

        // Columns named in the derived table's own column list name its columns; the select-list
        // names are read only when there is no such list.
        queryResultDto.Columns =
            _currentTable.Columns.Select<Identifier, string>(WrapWithQuotes).ToList();
        // The entry is added before the select list is read; the later Add calls fill the same
        // list instance.
        GetResults().Add(queryResultDto);
        foreach (var selectElement in node.SelectElements.Where(e => _currentTable.Columns.Count == 0))
        {
            if (selectElement is SelectScalarExpression selectExpression)
            {
                if (selectExpression.ColumnName != null)
                {
                    if (selectExpression.ColumnName.Identifier != null)
                    {
                        var identifier = selectExpression.ColumnName.Identifier;
                        queryResultDto.Columns.Add(WrapWithQuotes(identifier.Value, identifier.QuoteType));
                    }
                    else if (selectExpression.ColumnName.ValueExpression is StringLiteral)
                    {
                        var name = TokenTextExtractor.ExtractText(selectExpression.ColumnName);
                        // A name written as a quoted string such as 'Total' is rebracketed as
                        // [Total]; other forms are kept as written.
                        if (name.First() == '\'' && name.Last() == '\'')
                        {
                            queryResultDto.Columns.Add(
                                WrapWithQuotes(selectExpression.ColumnName.Value, QuoteType.SquareBracket)
                            );
                        }
                        else
                        {
                            queryResultDto.Columns.Add(name);
                        }
                    }
                    else
                    {
                        queryResultDto.Columns.Add(
                            $"[anyColumn{TokenTextExtractor.ExtractText(selectExpression.ColumnName)}]"
                        );
                    }
                }
                else if (selectExpression.Expression is ColumnReferenceExpression referenceExpression)
                {
                    // Only the last part of a multi-part name is the result column name, e.g.
                    // t.dbo.Col gives Col.
                    var identifier = referenceExpression
                        .MultiPartIdentifier.Identifiers.Last();
                    queryResultDto.Columns.Add(
                        WrapWithQuotes(identifier.Value, identifier.QuoteType)
                    );
                }
                else
                {
                    // An unnamed expression gets a placeholder name built from its source text, so
                    // the column count still matches the select list.
                    queryResultDto.Columns.Add($"[anyColumn{TokenTextExtractor.ExtractText(selectElement)}]");
                }
            }
            else if (selectElement is SelectStarExpression)
            {
                // A star cannot be expanded here, so it is kept as a literal "*" entry.
                queryResultDto.Columns.Add("*");
            }
            else
            {
                queryResultDto.Columns.Add($"[anyColumn{TokenTextExtractor.ExtractText(selectElement)}]");
            }
        }

        // Marked after the select list is read so the base traversal below cannot add a nested
        // subquery's columns.
        _isAssigned = true;
        base.Visit(node);
    }

    #endregion

    #region Methods

    private string WrapWithQuotes(Identifier identifier)
    {
        return WrapWithQuotes(identifier.Value, identifier.QuoteType);
    }

    #endregion
}
