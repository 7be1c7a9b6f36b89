/*
 * Presents the text statistics as a description followed by the per-value counts, and as a
 * dictionary of its fields keyed by labels from the string table.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using System.Data;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.SqlServer.Management.QueryExecution;
using Microsoft.SqlServer.TransactSql.ScriptDom;

public class TextSummary : FrequencyTable<object>
{
	public TextSummary()
	{
	}

	public override string Describe()
	{
		// The counts text is appended after the base description.
		return base.Describe() + DescribeCounts();
	}

	public override Dictionary<string, object> ToDictionary()
	{
		return new Dictionary<string, object>
		{
			{ StringTable.GetString(55984), First },
			{ StringTable.GetString(55994), Second },
			{ StringTable.GetString(55979), Difference },
			{ StringTable.GetString(55964), Third + Math.Sign(Difference) },
			{ StringTable.GetString(55949), Secondary },
			{ StringTable.GetString(55945), Primary }
		};
	}
}
