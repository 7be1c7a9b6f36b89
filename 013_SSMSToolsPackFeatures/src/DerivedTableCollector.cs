/*
 * Builds the column list of one derived table: a ScriptDom visitor walks a query, and the first
 * SELECT it reaches yields a DerivedTableInfo holding the derived table's alias and column names.
 * The constructor seeds an empty list, the Visit overrides fill it, and GetResults returns that
 * same list. Two flags shared across visits make only the first SELECT count, including the first
 * branch of a set operation such as UNION.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System;
using System.Collections.Generic;
using System.Linq;
using PostSharp.Aspects;
using PostSharp.Extensibility;

sealed class DerivedTableCollector : PositionMatchVisitor
{
    private QueryDerivedTable mDTable;
    /// <summary>
    /// Set once a set operation's first branch has been read and never cleared, so every later
    /// SELECT in this walk returns early.
    /// </summary>
    private bool bIgnoreUnionSelect;
    private bool bFirstSelectVisited;
    private List<DerivedTableInfo> mDerivedTables;

    [Trace]
    public List<DerivedTableInfo> GetResults()
    {
        // Returns the live list, so entries added by later visits show up in a reference the
        // caller already holds.
        return mDerivedTables;
    }

    [Trace]
    private void SetResults(List<DerivedTableInfo> value)
    {
        mDerivedTables = value;
    }

    [Trace]
    public DerivedTableCollector(QueryDerivedTable dTable, int startPos, int endPos) : base(startPos, endPos)
    {
        SetResults(new List<DerivedTableInfo>());
        mDTable = dTable;
        bFirstSelectVisited = false;
    }

    [Trace]
    public override void Visit(BinaryQueryExpression node)
    {
		// The left branch is read first, so for A UNION B the columns come from A; the flag then
		// keeps B, and any repeat visit of A, from adding entries.
		if(node.FirstQueryExpression is QuerySpecification)
		{
			Visit(node.FirstQueryExpression as QuerySpecification);
			bIgnoreUnionSelect = true;
		}
        base.Visit(node);
    }

	[Trace]
	public override void Visit(QuerySpecification node)
	{
		// One entry per collector: after the first SELECT, nested SELECTs and further branches
		// stop here.
		if (bIgnoreUnionSelect ||
			bFirstSelectVisited)
		{
			return;
		}
        DerivedTableInfo aliasAssociation = new DerivedTableInfo();
        aliasAssociation.IsResolved = false;
        if (mDTable.Alias == null)
        {
            aliasAssociation.QuotedAlias = "";
            aliasAssociation.AliasValue = "";
        }
        else
        {
            aliasAssociation.QuotedAlias = AddQuotes(mDTable.Alias.Value, mDTable.Alias.QuoteType) + "";
            aliasAssociation.AliasValue = mDTable.Alias.Value + "";
        }
        // Columns declared in the derived table's own column list, as in AS t(a, b), name its
        // columns; the SELECT's columns are read only when there is no such list.
        aliasAssociation.Columns = (from id in mDTable.Columns.ToList()
                                    select AddQuotes(id)).ToList();
        // The entry is added before its columns are filled; the loop below appends to the same
        // list object.
        this.GetResults().Add(aliasAssociation);
        foreach (SelectElement e1 in node.SelectElements.Where(e => mDTable.Columns.Count == 0))
        {
            if (e1 is SelectScalarExpression)
            {
                SelectScalarExpression se1 = e1 as SelectScalarExpression;
                if (se1.ColumnName != null)
                {
                    if (se1.ColumnName.Identifier != null)
                    {
                        Identifier id = se1.ColumnName.Identifier;
                        aliasAssociation.Columns.Add(AddQuotes(id.Value, id.QuoteType));
                    }
                    else if (se1.ColumnName.ValueExpression is StringLiteral)
                    {
                        string s = FragmentTextExtractor.GetFragmentText(se1.ColumnName);
                        // A literal alias such as 'Total' is stored as [Total]; literal text not
                        // wrapped in single quotes is kept as written.
                        if (s.Last<char>() == '\'' && s.First<char>() == '\'') {
                            aliasAssociation.Columns.Add(AddQuotes(se1.ColumnName.Value, QuoteType.SquareBracket));
                        } else {
                            aliasAssociation.Columns.Add(s);
                        }
                    }
                    else aliasAssociation.Columns.Add("'" + FragmentTextExtractor.GetFragmentText(se1.ColumnName) + "'");
                }
                else
                {
                    if (se1.Expression is ColumnReferenceExpression)
                    {
                        // An unaliased column reference keeps only its last name part, so t.Amount
                        // yields Amount, quoted with its own quote type.
                        Identifier id = (se1.Expression as ColumnReferenceExpression).MultiPartIdentifier.Identifiers.Last();
                        aliasAssociation.Columns.Add(AddQuotes(id.Value, id.QuoteType));
                    }
                    else aliasAssociation.Columns.Add("'" + FragmentTextExtractor.GetFragmentText(e1) + "'");
                }
            }
            else if (e1 is SelectStarExpression)
            {
				aliasAssociation.Columns.Add("*");
            }
            else
            {
                // Elements that are neither scalar nor star expressions are kept as their text in
                // single quotes.
                aliasAssociation.Columns.Add("'"+FragmentTextExtractor.GetFragmentText(e1)+ "'");
            }
        }
        // Set before base.Visit, so any SELECT reached while visiting this one is skipped by the
        // check above.
        bFirstSelectVisited = true;
        base.Visit(node);
    }

	private string AddQuotes(Identifier id)
    {
        return AddQuotes(id.Value, id.QuoteType);
    }
}

sealed class DerivedTableInfo
{
    public string SchemaName = "";
    public string OwnerName = "";
    public string DatabaseName = "";
    public string ServerName = "";
    public string SchemaPrefix = "";
    public string Name = "";
    public string TableName = "";
    public string QualifiedName = "";
    public string QuotedAlias = "";
    public string AliasValue = "";
    public string Suffix = "";
    public List<string> Columns = new List<string>();
    /// <summary>
    /// Defaults to true; entries made by the collector start as false.
    /// </summary>
    public bool IsResolved = true;

    [Trace]
    public DerivedTableInfo()
    {
    }

    [Trace]
    public bool Matches(string name, string qualifiedName)
    {
        // String == compares ordinally and case-sensitively, so dbo.T and DBO.T do not match.
        return this.Name == name && this.QualifiedName == qualifiedName;

    }
    public override string ToString()
    {
        // With DatabaseName db, SchemaPrefix dbo, TableName T, QuotedAlias [x] and columns [a] and
        // [b], this gives db.dbo.T AS [x] ([a],[b]) followed by Suffix.
        return this.DatabaseName + @"." + this.SchemaPrefix + @"." + this.TableName + @" AS " +
            this.QuotedAlias + @" (" + String.Join(",", this.Columns) + @")" + this.Suffix;
    }
    [Trace]
    public DerivedTableInfo Clone()
    {
        // Columns is copied into a new list, so adding to or removing from the clone's columns
        // leaves this instance unchanged.
        return new DerivedTableInfo()
        {
            SchemaName = this.SchemaName,
            OwnerName = this.OwnerName,
            DatabaseName = this.DatabaseName,
            ServerName = this.ServerName,
            SchemaPrefix = this.SchemaPrefix,
            Name = this.Name,
            TableName = this.TableName,
            QualifiedName = this.QualifiedName,
            QuotedAlias = this.QuotedAlias,
            AliasValue = this.AliasValue,
            Suffix = this.Suffix,
            IsResolved = this.IsResolved,
			Columns = this.Columns.ToList<string>()
        };
    }
}
