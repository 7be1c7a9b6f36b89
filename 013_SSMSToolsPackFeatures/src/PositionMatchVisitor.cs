/*
 * Finds the parsed T-SQL fragment that covers a caret position: the constructor packs the target
 * line and column into one long, and ContainsTarget packs a fragment's start and end the same way
 * and compares them.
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

using System.Runtime;


                internal partial class PositionMatchVisitor : TSqlFragmentVisitor
    {
                protected int TargetLine;

                protected int TargetColumn;
                private long CaretPos;

                public PositionMatchVisitor(int line, int column)
                {
                                // Line and column are each shifted by one so they match the
                                // numbering of fragment positions before being packed.
                                CaretPos = ((long)line + 1) * ArrayDataAccess.GetIntElement(388) + (column + 1);
                                 TargetColumn = column; TargetLine = line;
                }

        protected bool ContainsTarget(TSqlFragment fragment)
        {
             long Start = (long)(fragment.StartLine) * ArrayDataAccess.GetIntElement(388) + fragment.StartColumn;
              TSqlParserToken LastToken = fragment.ScriptTokenStream[fragment.LastTokenIndex];
              long End = (long)(LastToken.Line) * ArrayDataAccess.GetIntElement(388) + LastToken.Column + LastToken.Text.Length;
             // End adds the last token's length, so a caret just past its final character still
             // counts as inside.
             return CaretPos >= Start && CaretPos <= End;
        }
    }
