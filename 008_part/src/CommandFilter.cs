using System;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio;
using System.Collections.Generic;

public class CommandFilter : IOleCommandTarget
{
  IOleCommandTarget nextTarget;
  private IVsTextView textView;

  public CommandFilter( IVsTextView view )
  {
    this.textView = view;
    // The view hands back the previous filter, which receives every command this filter does not
    // consume.
    this.textView.AddCommandFilter( this, out this.nextTarget );
  }

  public void Detach()
  {
    try
    {
      // Only remove when attached; exceptions during teardown are swallowed so detaching never
      // throws.
      if( this.nextTarget != null )
      {
        this.textView.RemoveCommandFilter( this );
      }
      this.nextTarget = null;
    }
    catch
    {
    }
  }

  public int Exec( ref Guid cmdGroup, uint cmdId, uint execOptions, IntPtr input, IntPtr output )
  {
    if( cmdGroup == VSConstants.VSStd2K )
    {
      VSConstants.VSStd2KCmdID command = (VSConstants.VSStd2KCmdID)cmdId;

      IList<CommandRouter.CommandHandler> handlers = CommandRouter.GetHandlers( command );
      if( handlers.Count > 0 )
      {
        bool handled = false;
        // Every handler runs even after one reports handled; the command is consumed if any
        // returned true.
        foreach( CommandRouter.CommandHandler handler in handlers )
        {
          if( handler( command, this.textView, input ) )
            handled = true;
        }
        if( handled )
          return 0;
      }

    }

    // Exceptions from the next filter are swallowed and reported as success (0).
    try
    {
      return this.nextTarget.Exec( ref cmdGroup, cmdId, execOptions, input, output );
    }
    catch
    {
      return 0;
    }
  }

  public int QueryStatus( ref Guid cmdGroup, uint cmdCount, OLECMD[] commands, IntPtr commandText )
  {
    // Status queries are never intercepted; a detached filter has a null next target here.
    return this.nextTarget.QueryStatus( ref cmdGroup, cmdCount, commands, commandText );
  }
}
