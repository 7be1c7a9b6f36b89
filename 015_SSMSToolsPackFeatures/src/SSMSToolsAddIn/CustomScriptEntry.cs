/*
 * Holds one custom script's settings (name, SQL text, run flag, external flag, node number and
 * position), read from parallel string lists in RunCustomScriptSettings.Default. The constructor
 * finds the name's index in ScriptNames, and Load then reads the same index from every other list.
 * After that, the getters and setters work only on the fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace SSMSToolsAddIn {
    [ComVisible(false)]
    internal sealed class CustomScriptEntry {
        private string _mScriptName = string.Empty;
        private string _mScriptSql = string.Empty;
        private bool _mIsExternal;
        /// <summary>
        /// These initial values stay in place whenever Load finds nothing to read.
        /// </summary>
        private bool _mRunScript = true;
        private long _mScriptNode;
        private int _mScriptPosition;

        /// <summary>
        /// IndexOf gives -1 for an unknown name, so Load reads nothing and the entry keeps the
        /// given name and the field defaults.
        /// </summary>
        public CustomScriptEntry(string scriptName) {
            _mScriptName = scriptName;
            var index = SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.ScriptNames.IndexOf(scriptName);
            Load(index);
        }

        private void Load(int index) {
            // The index must exist in all five lists before any of them is read; ScriptPosition is
            // left out of this check because the loop below extends it.
            if (index >= 0 && SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.ScriptNames.Count > index
                && SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.RunScript.Count > index
                && SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.External.Count > index
                && SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.ScriptNodes.Count > index
                && SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.ScriptSQL.Count > index) {
                _mScriptName = SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.ScriptNames[index];
                // A failed TryParse still writes false to the field, so the default of true has to
                // be set again.
                if (!bool.TryParse(SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.RunScript[index], out _mRunScript))
                    _mRunScript = true;
                if (!bool.TryParse(SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.External[index], out _mIsExternal))
                    _mIsExternal = false;
                if (!long.TryParse(SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.ScriptNodes[index], out _mScriptNode))
                    _mScriptNode = 0;
                _mScriptSql = SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.ScriptSQL[index];
                // Adds positions until the index exists, each one more than the current maximum.
                // For example, with ["1","3"] and index 3, the loop adds "4" and then "5", and 5
                // is read.
                while (index >= SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.ScriptPosition.Count) {
                    // Entries that can't be parsed count as 0 when the maximum is taken.
                    List<int> myIntegers = SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.ScriptPosition.OfType<string>().Select(m => { int i; int.TryParse(m, out i); return i; }).ToList();
                    int newInsertPosition = ((myIntegers.Count > 0) ? myIntegers.Max() : 0) + 1;
                    SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.ScriptPosition.Add(newInsertPosition.ToString());
                }
                // A stored position that can't be parsed falls back to 1.
                if (!int.TryParse(SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings.Default.ScriptPosition[index], out _mScriptPosition))
                    _mScriptPosition = 1;
            }
        }

        public string GetScriptName() {
            return _mScriptName;
        }

        public void SetScriptName(string newName) {
            _mScriptName = newName;
        }

        public bool GetExternal() {
            return _mIsExternal;
        }

        public void SetExternal(bool isExternal) {
            _mIsExternal = isExternal;
        }

        public bool GetRunScript() {
            return _mRunScript;
        }

        public void SetRunScript(bool run) {
            _mRunScript = run;
        }

        /// <summary>
        /// Each carriage return is replaced with Environment.NewLine when the text is read;
        /// SetScriptSql stores the text unchanged.
        /// </summary>
        public string GetScriptSql() {
            return ReplaceNewlines(_mScriptSql);
        }

        public void SetScriptSql(string sql) {
            _mScriptSql = sql;
        }

        public int GetPosition() {
            return _mScriptPosition;
        }

        public void SetPosition(int pos) {
            _mScriptPosition = pos;
        }

        private string ReplaceNewlines(string s) {
            s = s.Replace("\r", Environment.NewLine);
            return s;
        }

        /// <summary>
        /// Converting the entry to a string gives its script name.
        /// </summary>
        public override string ToString() {
            return _mScriptName;
        }
    }
}
