/*
 * Runs a named custom script by creating a CustomScriptEntry, handing it to this.f, then rewriting
 * its SQL with each token in the shared static replacements list. Replacements run in list order
 * and each rewrites the whole current text, so a value inserted by an earlier token can itself be
 * matched by a later token. A run stops with a message box when the script settings are disabled.
 * TokenReplacement pairs a token with an optional delegate that supplies its value on demand.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using SSMSToolsPackFeatures.TabClickRunMacro;
using SSMSToolsPackCommon;

namespace SSMSToolsPackFeatures.RunCustomScript
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class TokenReplacer : Quadruple
    {
        private ReplacementSettings replacementSettings;
        /// <summary>
        /// Shared by all instances and must be filled before ReplaceTokens runs, since a foreach
        /// over a null list throws.
        /// </summary>
        internal static List<TokenReplacement> replacements;

        public override ApplicationSettingsBase Settings
        {
            get
            {
                return RunCustomScriptSettings.a();
            }
        }

        private void RunScript(string scriptName)
        {
            CustomScriptEntry entry = null;

            // Checked before the entry is built, so a disabled manager creates nothing.
            if (!RunCustomScriptSettings.a().Enabled)
            {
                MessageBox.Show(global::Twosome.e, "Custom Script Manager disabled.", "Custom Script Manager", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            entry = new CustomScriptEntry(scriptName);

            this.f(entry);
            this.ReplaceTokens(entry);
        }

        private void ReplaceTokens(CustomScriptEntry entry)
        {
            foreach (TokenReplacement replacement in replacements)
            {
                var value = replacement.GetValue();

                // Only file contents get their dollar signs doubled, e.g. "a$b" goes in as "a$$b";
                // other values go in unchanged.
                if (replacement.GetToken() == "$file_contents$")
                    value = value.Replace("$", "$$");

                // Every occurrence of the token is replaced; if the token is absent the text stays
                // the same.
                entry.SetScriptSql(entry.GetScriptSql().Replace(replacement.GetToken(), value));
            }
        }

        /// <summary>
        /// Returns true whatever the dialog result is.
        /// </summary>
        private bool ShowEditor()
        {
            using (ScriptEditorDialog dialog = new ScriptEditorDialog(replacementSettings))
            {
                dialog.ShowDialog();
                this.a();
            }
            return true;
        }

        internal class TokenReplacement
        {
            private string token;
            private string originalText;
            private ValueProvider valueProvider;

            public TokenReplacement(string token, string originalText, ValueProvider valueProvider)
            {
                this.token = token;
                this.originalText = originalText;

                // A null provider leaves the field null, which GetValue turns into an empty
                // string, so the token is deleted from the script.
                if (valueProvider != null)
                    this.valueProvider = valueProvider;
            }

            public string GetValue()
            {
                string value = null;

                if (valueProvider == null)
                    return "";

                value = valueProvider();

                return value;
            }

            public string GetToken()
            {
                string value = null;

                value = token;

                return value;
            }

            public string GetOriginalText()
            {
                string value = null;

                value = originalText;

                return value;
            }

            /// <summary>
            /// Invoked on every GetValue call, so the value is read again at each run rather than
            /// stored.
            /// </summary>
            public delegate string ValueProvider();
        }
    }
}
