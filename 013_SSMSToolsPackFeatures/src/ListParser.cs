/*
 * Turns a stored command string of name=boolean entries into at most one summary entry. The entry
 * lists each name set to false, and a section delimiter set to true inserts a blank line. An empty
 * list comes back when nothing gets listed.
 */
using System;
using System.Collections.Generic;

internal sealed class ListParser : ItemHandler
{
    public IList<SummaryEntry> Parse(SettingsStore context)
    {
        List<SummaryEntry> modelPanelCollection = new List<SummaryEntry>();

        // Returns an empty list, not null, when the command attribute is absent.
        if (context.GetValues().ContainsKey(Constants.CommandExecuteTextAttribute)==false) return modelPanelCollection;

        //parse query
        string query = context.GetValues()[Constants.CommandExecuteTextAttribute].Replace(Environment.NewLine, "");
        // The separator follows the current culture, so the same stored text splits differently
        // across locales; empty pieces are dropped.
        string[] commands = query.Split(new string[] { System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator }, StringSplitOptions.RemoveEmptyEntries);
        string text = "";
        foreach (string command in commands)
        {
            string[] pair = command.Split('=');
            // Each entry needs '=' and a value Convert.ToBoolean accepts, otherwise this throws;
            // with ';', "A=True;B=False" yields "- B" plus a newline.
            bool booleanValue = Convert.ToBoolean(pair[1]);
            if (pair[0] == Constants.NameSectionDelimiterAttribute && booleanValue == true)
            {
                text += Environment.NewLine + Environment.NewLine;
            }
            if (pair[0] != Constants.NameSectionDelimiterAttribute)
            {
                if (booleanValue == false)
                {
                    text += String.Format("- {0}" + Environment.NewLine, pair[0]);
                }
            }

        }
        // Delimiter-only output also counts as non-empty text here.
        if (text != "")
        {
            SummaryEntry modelPanel = new SummaryEntry();
            modelPanel.SetWeight(ArrayDataAccess.GetDoubleElement(12));
            modelPanel.SetName(text);
            modelPanel.SetDescription("Icon: PhraseMissingProperties");
            modelPanelCollection.Add(modelPanel);
        }

        return modelPanelCollection;
    }
}
