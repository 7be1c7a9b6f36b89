/*
 * Helpers for the position visitor: a containment test on token index ranges, and a wrapper that
 * puts square brackets or double quotes around an identifier.
 */
using System.Windows.Forms;

using EnvDTE;
using EnvDTE80;

using Microsoft.VisualStudio.CommandBars;

using Microsoft.SqlServer.Management.UI.VSIntegration;

using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;

using Microsoft.SqlServer.TransactSql.ScriptDom;

                internal partial class PositionMatchVisitor : TSqlFragmentVisitor
    {

                /// <summary>
                /// True when the contained fragment's token range lies inside the source's,
                /// inclusive at both ends, so a fragment contains itself; false if either is null.
                /// </summary>
                protected  bool FragmentContains(TSqlFragment fragmentSource, TSqlFragment fragmentContained)
                {
                    return fragmentSource != null && fragmentContained != null &&
                          (fragmentSource.FirstTokenIndex <= fragmentContained.FirstTokenIndex && fragmentContained.LastTokenIndex <= fragmentSource.LastTokenIndex);
                }


                /// <summary>
                /// Any QuoteType other than these two returns the identifier unchanged, and the
                /// text inside the quotes is used as given.
                /// </summary>
                protected  string AddQuotes(string sIdentifier, QuoteType qtType)
                {
                    if (qtType == QuoteType.SquareBracket)
                    {
                        sIdentifier = "[" + sIdentifier + "]";
                    }
                    else if (qtType == QuoteType.DoubleQuote)
                    {
                        sIdentifier = "\"" + sIdentifier + "\"";
                    }
                    return sIdentifier;
                }
    }
