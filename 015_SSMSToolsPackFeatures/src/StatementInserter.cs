/*
 * Turns the selection of the focused results grid into text, then either passes it to the base
 * class or copies it to the clipboard. Execute checks the enabled setting, stores the menu item
 * type, gathers the grid controls and hands the focused grid's text to handleInsertCopyCommand,
 * which branches on the stored type.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;
using SSMSToolsPackFeatures.InsertStatements;

internal sealed partial class StatementInserter : SqlValueFormatterBase
{
    public override void Execute( int menuItemType )
    {
        if ( !InsertStatementsSettings.Current().Enabled )
        {
            MessageBox.Show( "Insert Statements has been disabled under the Tools->Options, however, you might still want :" + Environment.NewLine + "Tools->Extensions and Updates->Installed->then using the context menu to disable.", "SSMS Tools Pack", (MessageBoxButtons) ResourceTables.GetInt( 0 ), (MessageBoxIcon) ResourceTables.GetInt( 46 ) );
            return;
        }
        // The type is kept in a field so the handler can pick its branch without a parameter.
        savedIndex = menuItemType;
        PackageHost.ad.a();
        GridControls = PackageHost.ad.c.e.c;
        var gridControl = GridControls
            .Where( p => p.Focused ).FirstOrDefault();

        // With no focused grid there is no selection, so the command quietly does nothing.
        if ( gridControl == null )
        {
            return;
        }

        string str = this.a( gridControl );
        handleInsertCopyCommand( str );
    }

    void handleInsertCopyCommand( string selectionToInsert )
    {
        if ( savedIndex == ResourceTables.GetInt( 8 ) )
        {
            try
            {
                PackageHost.ac.e( ResourceTables.GetInt( 0 ) != 0, ResourceTables.GetInt( 0 ) != 0 );
                base.a( selectionToInsert );
            }
            finally
            {
                PackageHost.ac.e( ResourceTables.GetInt( 1 ) != 0, ResourceTables.GetInt( 0 ) != 0 );
            }
            return;
        }

        // A type matching neither branch leaves the text unused.
        if ( savedIndex == ResourceTables.GetInt( 7 ) )
        {
            Clipboard.SetText( selectionToInsert, (TextDataFormat) ResourceTables.GetInt( 1 ) );
            MessageBox.Show( StringTable.fh( 50377 ), StringTable.fh( 50432 ), (MessageBoxButtons) ResourceTables.GetInt( 0 ), (MessageBoxIcon) ResourceTables.GetInt( 46 ) );
        }
    }
}
