/*
 * Chooses a strip color for a connection by walking the stored coloring rules in order and
 * matching its server and database names. Also reads the color of the last visible colored panel
 * inside a control. The rules are rebuilt on each call from parallel settings lists that share an
 * index.
 */
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using SSMSToolsPackFeatures.WindowColoring;
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal sealed class WindowColorResolver
{
	public static Color GetConnectionColor(Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connectionInfo)
	{
		Color result;
		// A null connection or globally disabled coloring yields Color.Empty, meaning no color.
		if (connectionInfo == null || !SSMSToolsPackFeatures.WindowColoring.WindowColoringSettings.Get().Enabled)
		{
			result = Color.Empty;
		}
		else
		{
			string serverName = connectionInfo.ServerName.ToUpper();
			string databaseName = UIConnectionInfoUtil.GetDatabaseName(connectionInfo).ToUpper();
			ColoringRule match = null;
			for (int i = 0; i < SSMSToolsPackFeatures.WindowColoring.WindowColoringSettings.Get().ServerName.Count; i++)
			{
				// The settings lists are read in parallel at index i. Dock and fallback color are
				// unused here.
				ColoringRule rule = new ColoringRule(SSMSToolsPackFeatures.WindowColoring.WindowColoringSettings.Get().ServerName[i], Convert.ToBoolean(SSMSToolsPackFeatures.WindowColoring.WindowColoringSettings.Get().StripIsRegex[i]), Convert.ToBoolean(SSMSToolsPackFeatures.WindowColoring.WindowColoringSettings.Get().ColoringEnabled[i]), 0, Color.FromArgb(Convert.ToInt32(SSMSToolsPackFeatures.WindowColoring.WindowColoringSettings.Get().StripColor[i])), "", Color.Empty);
				if (rule.IsEnabled && rule.IsRegex)
				{
					if (Regex.IsMatch(serverName, rule.ServerPattern))
					{
						// A non-empty database pattern that fails to match skips the rule. An
						// empty one accepts any database.
						if (!Regex.IsMatch(databaseName, rule.DatabasePattern) && rule.DatabasePattern != "")
						{
							continue;
						}
						// A server-only match is kept, but scanning goes on. A later server-only
						// match replaces it, and a match with a database part wins and stops the
						// search. For example, rules "PROD" then "PROD#SALES" give PROD/SALES the
						// second rule's color.
						match = rule;
						if (rule.DatabasePattern != "")
						{
							break;
						}
					}
				}
				else if (rule.IsEnabled && serverName == rule.ServerPattern && (databaseName == rule.DatabasePattern || rule.DatabasePattern == ""))
				{
					match = rule;
					if (rule.DatabasePattern != "")
					{
						break;
					}
				}
			}
			Color color;
			if (match != null)
			{
				color = match.StripColor;
			}
			else
			{
				color = Color.Empty;
			}
			result = color;
		}
		return result;
	}

	public static Color GetControlColor(Control parent)
	{
		Color color;
		if (parent == null)
		{
			color = Color.Empty;
		}
		else
		{
			// Children are scanned from last to first, and the first visible BorderedLabelPanel
			// found supplies the color.
			for (int i = parent.Controls.Count - 1; i >= 0; i--)
			{
				Control control = parent.Controls[i];
				if (control is BorderedLabelPanel && control.Visible)
				{
					return (control as BorderedLabelPanel).GetEffectiveColor();
				}
			}
			// With no such panel the result is White, not Empty as for a null parent.
			color = Color.White;
		}
		return color;
	}
}
