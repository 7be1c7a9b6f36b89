/*
 * Registers analyzer commands on the host shell's menu bar, toolbar and context menu, and sends
 * their clicks either to running the analyzer or to opening an options dialog. Each method body
 * runs between OnEntry and OnExit calls on a PostSharp aspect held in MethodRefCache23. On an
 * exception, the aspect's OnException sets a FlowBehavior that decides whether to rethrow, throw a
 * replacement, or swallow the error and return the default result. The static constructor
 * initializes that cache, so the aspects exist before the instance methods use them.
 */
using System;
using System.Configuration;
using System.Data;
using System.Text;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.PlatformUI;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using PostSharp.Aspects;
using SSMSToolsPackFeatures.SqlEPA;

[ComVisible(false)]
public partial class ExtensionPackage : Quad
{
	private ExtensionHost extensionHost;
	static ExtensionPackage()
	{
		// Must run first, because the OnEntry call below reads Aspect2 from this cache.
		MethodRefCache23.Initialize();
		Arguments arguments = Arguments.Empty;
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		MethodRefCache23.Aspect2.OnEntry(methodExecutionArgs);
		try
		{
			// Writes a value under a fixed key into the Context of the shared default settings,
			// before any instance method reads those settings.
			EPACustomSettings.GetDefault().Context[StringTable.GetString(5426)] = StringTable.GetString(5380);
			return;
		}
		catch (Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			MethodRefCache23.Aspect2.OnException(methodExecutionArgs);
			// Default and RethrowException rethrow the original exception and keep its stack.
			// Continue and Return clear the exception and let initialization finish as if it had
			// succeeded. ThrowException throws whatever exception the aspect left in the args.
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				return;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			// Runs whether the method succeeds, swallows the error or rethrows, so OnExit is
			// paired with OnEntry.
			MethodRefCache23.Aspect2.OnExit(methodExecutionArgs);
		}
	}
	private void RegisterCommands()
	{
		Arguments arguments = Arguments.Empty;
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		MethodRefCache23.Aspect4.OnEntry(methodExecutionArgs);
		try
		{
			// One command object is placed on the menu bar, the toolbar and, when present, the
			// context popup, so a single click handler serves all of them.
			Doublet command = base.Owner.Shell.Commands.AddCommand(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(5345), StringTable.GetString(5374), StringTable.GetString(5324), 0, "", vsCommandStyle.vsCommandStylePictAndText);
			command.SetClickHandler(new Doublet.ClickHandler(this.RunAnalyzer));
			command.AddToBar(base.Owner.Shell.MenuBar);
			// The toolbar copy of the button is added disabled.
			command.AddControl(base.Owner.Shell.ToolBar, vsCommandControlType.vsCommandControlTypeButton, true).Enabled = false;
			// Without a context menu, only the menu-bar and toolbar entries are created and the
			// options button is never added.
			if (base.Owner.Shell.ContextMenu != null)
			{
				CommandBar commandBar = base.Owner.Shell.Commands.FindPopup(base.Owner.Shell.ContextMenu, StringTable.GetString(5294)).CommandBar;
				Doublet optionsCommand = base.Owner.Shell.Commands.AddButtonCommand(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(5302), StringTable.GetString(5252), StringTable.GetString(5272), 39, "");
				optionsCommand.AddToBar(commandBar);
				optionsCommand.SetClickHandler(new Doublet.ClickHandler(this.ShowOptions));
				command.AddToBar(commandBar);
			}
		}
		catch (Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			MethodRefCache23.Aspect4.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				// If the error is swallowed here, registration stays partial: controls added
				// before the failure remain in place.
				methodExecutionArgs.Exception = null;
				return;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			MethodRefCache23.Aspect4.OnExit(methodExecutionArgs);
		}
	}
	public override ApplicationSettingsBase CustomSettings
	{
		get
		{
			Arguments arguments = Arguments.Empty;
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, arguments);
			MethodRefCache23.Aspect5.OnEntry(methodExecutionArgs);
			// Stays null if the aspect swallows an exception, so callers can receive null
			// settings.
			ApplicationSettingsBase result = null;
			try
			{
				result = EPACustomSettings.GetDefault();
			}
			catch (Exception ex)
			{
				methodExecutionArgs.Exception = ex;
				MethodRefCache23.Aspect5.OnException(methodExecutionArgs);
				switch (methodExecutionArgs.FlowBehavior)
				{
				case FlowBehavior.Default:
				case FlowBehavior.RethrowException:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					methodExecutionArgs.Exception = null;
					break;
				case FlowBehavior.ThrowException:
					throw methodExecutionArgs.Exception;
				default:
					throw;
				}
			}
			finally
			{
				MethodRefCache23.Aspect5.OnExit(methodExecutionArgs);
			}
			return result;
		}
	}
	private bool ShowOptions()
	{
		Arguments arguments = Arguments.Empty;
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		MethodRefCache23.Aspect6.OnEntry(methodExecutionArgs);
		bool result = false;
		try
		{
			// The dialog gets RunAnalyzer as its handler, so the analyzer can be started from the
			// options form. The using block disposes the form once the modal dialog closes.
			using (OptionsForm optionsForm = new OptionsForm(new Doublet.ClickHandler(this.RunAnalyzer)))
			{
				optionsForm.ShowDialog();
			}
			// Becomes true only after the dialog closes without an exception; a swallowed
			// exception returns false.
			result = true;
		}
		catch (Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			MethodRefCache23.Aspect6.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			MethodRefCache23.Aspect6.OnExit(methodExecutionArgs);
		}
		return result;
	}
	private bool RunAnalyzer()
	{
		Arguments arguments = Arguments.Empty;
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		MethodRefCache23.Aspect8.OnEntry(methodExecutionArgs);
		bool result = false;
		try
		{
			// Disabled settings show a warning and return false. Otherwise true is returned
			// whether or not a runner exists; a null runner simply skips Run.
			if (!EPACustomSettings.GetDefault().Enabled)
			{
				MessageBox.Show(Brace.MainWindow, StringTable.GetString(5240), StringTable.GetString(5211), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				result = false;
			}
			else
			{
				ActionRunner runner = this.GetRunner();
				if (runner == null)
				{
					result = true;
				}
				else
				{
					runner.Run();
					result = true;
				}
			}
		}
		catch (Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			MethodRefCache23.Aspect8.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			MethodRefCache23.Aspect8.OnExit(methodExecutionArgs);
		}
		return result;
	}
}
