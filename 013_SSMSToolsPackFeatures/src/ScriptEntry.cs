/*
 * Holds one script's settings, loaded by name from the parallel string lists in
 * RunCustomScriptSettings.Instance. The constructor finds the name's index in ScriptNames, and
 * Assign copies the entries at that index from the other lists, parsing flags and numbers with
 * fallback defaults. The accessors read and write the fields, and reading the SQL turns a stored
 * token back into line breaks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using PostSharp.Aspects;
using SSMSToolsPackFeatures.RunCustomScript;

[ComVisible(false)]
internal sealed class ScriptEntry
{
	private string _scriptName;
	private string _sql;
	private bool _external;
	private bool _showInToolbar;
	private long _toolbarPosition;
	private int _runType;
	public ScriptEntry(string name)
	{
		_scriptName = string.Empty;
		_sql = string.Empty;
		_showInToolbar = true;

		_scriptName = name;
		// IndexOf gives -1 for an unknown name, so Assign changes nothing and the entry keeps the
		// given name, empty SQL and _showInToolbar true.
		int indx = RunCustomScriptSettings.Instance.ScriptNames.IndexOf(name);
		Assign(indx);
	}

	private void Assign(int indx)
	{
		// are we in regular states
		if (indx >= 0 && RunCustomScriptSettings.Instance.ScriptNames.Count > indx &&
			RunCustomScriptSettings.Instance.RunScript.Count > indx &&
			RunCustomScriptSettings.Instance.External.Count > indx &&
			RunCustomScriptSettings.Instance.ScriptNodes.Count > indx &&
			RunCustomScriptSettings.Instance.ScriptSQL.Count > indx)
		{
			_scriptName = RunCustomScriptSettings.Instance.ScriptNames[indx];
			if (!(bool.TryParse(RunCustomScriptSettings.Instance.RunScript[indx], out _showInToolbar)))
			{
				_showInToolbar = true;
			}
			if (!(bool.TryParse(RunCustomScriptSettings.Instance.External[indx], out _external)))
			{
				_external = false;
			}
			if (!(long.TryParse(RunCustomScriptSettings.Instance.ScriptNodes[indx], out _toolbarPosition)))
			{
				_toolbarPosition = 0;
			}
			_sql = RunCustomScriptSettings.Instance.ScriptSQL[indx];

			// fix positions if there is something broke
			while (indx >= RunCustomScriptSettings.Instance.ScriptPosition.Count)
			{
				List<int> iOrders = RunCustomScriptSettings.Instance.ScriptPosition.OfType<string>().Select(strOrder =>
				{
					int iOrder;
					int.TryParse(strOrder, out iOrder);
					return iOrder;
				}).ToList();
				int iMin = 0;
				if (iOrders.Count > 0)
					iMin = iOrders.Max();

				RunCustomScriptSettings.Instance.ScriptPosition.Add((iMin + 1).ToString());
			}
			if (!(int.TryParse(RunCustomScriptSettings.Instance.ScriptPosition[indx], out _runType)))
			{
				_runType = 1;
			}
		}
	}

	public string GetScriptName()
	{
		return _scriptName;
	}
	public void SetScriptName(string value)
	{
		_scriptName = value;
	}
	public bool GetExternal()
	{
		return _external;
	}
	public void SetExternal(bool value)
	{
		_external = value;
	}
	public bool GetRunScript()
	{
		return _showInToolbar;
	}
	public void SetRunScript(bool value)
	{
		_showInToolbar = value;
	}
	public string GetScriptSql()
	{
		// The stored text stays raw, so SetScriptSql followed by GetScriptSql returns the text
		// with the token replaced.
		return TransformMacros(_sql);
	}
	public void SetScriptSql(string value)
	{
		_sql = value;
	}
	public int GetScriptPosition()
	{
		return _runType;
	}
	public void SetScriptPosition(int value)
	{
		_runType = value;
	}

	public override string ToString()
	{
		return _scriptName;
	}

	//restore new lines that were stored as a proxy so that the script fits on one line in a regular text file
	private string TransformMacros(string a_sql)
	{
		a_sql = a_sql.Replace(StringTable.GetString(56137), Environment.NewLine);
		return a_sql;
	}
}
