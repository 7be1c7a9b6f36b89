/*
 * A borderless dialog asks for a property name, pre-filled with given text, and accepts it only
 * when the name is not already in a caller-supplied list. Clicking OK and pressing Enter both go
 * through CheckAndClose, which either closes with DialogResult.OK or shows an inline error and
 * stays open. Each member except Dispose and the static constructor is wrapped in the same
 * entry/exception/exit hook pattern.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

public class ValueCheckDialog : Form
{
	/// <summary>
	/// Names a new entry must not duplicate. The constructor does not check it for null, and a null
	/// list makes every accept attempt throw from Contains.
	/// </summary>
	private IList<string> _propertiesList;

	private IContainer components;

	private Panel pnlMain;

	private Panel pnlSizer;

	private Button btnOk;

	private Button btnCancel;

	private TextBox txtFilterText;

	private Label lblFilterText;

	private Label lblErrorMessage;

	[DebuggerAspectGeneratedCode]
	static ValueCheckDialog()
	{
		om.a();
	}

	/// <summary>
	/// InitializeComponent must run first because it creates txtFilterText. The given text replaces
	/// the placeholder and is fully selected, so typing overwrites it.
	/// </summary>
	public ValueCheckDialog(string findText, IList<string> propertiesList)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<string, IList<string>>
		{
			Arg0 = findText,
			Arg1 = propertiesList
		});
		om.b.OnEntry(methodExecutionArgs);
		try
		{
			InitializeComponent();
			txtFilterText.Text = findText;
			txtFilterText.SelectAll();
			_propertiesList = propertiesList;
			return;
		}
		catch (Exception e)
		{
			methodExecutionArgs.Exception = e;
			om.b.OnException(methodExecutionArgs);
			// After the hook sees the exception, FlowBehavior picks the outcome: Default or
			// RethrowException rethrows, Continue or Return clears it and leaves normally, and any
			// other value throws the exception left in the args.
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				return;
			default:
				throw methodExecutionArgs.Exception;
			}
		}
		finally
		{
			om.b.OnExit(methodExecutionArgs);
		}
	}

	public string InputText
	{
		get
		{
			// Starts as null so a swallowed exception makes the getter return null.
			string inputText = null;
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
			om.d.OnEntry(methodExecutionArgs);
			try
			{
				inputText = txtFilterText.Text;
			}
			catch (Exception e)
			{
				methodExecutionArgs.Exception = e;
				om.d.OnException(methodExecutionArgs);
				switch (methodExecutionArgs.FlowBehavior)
				{
				case FlowBehavior.Default:
				case FlowBehavior.RethrowException:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					methodExecutionArgs.Exception = null;
					break;
				default:
					throw methodExecutionArgs.Exception;
				}
			}
			finally
			{
				om.d.OnExit(methodExecutionArgs);
			}
			return inputText;
		}
	}

	private void Dialog_MouseDown(object sender, MouseEventArgs e)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<object, MouseEventArgs>
		{
			Arg0 = sender,
			Arg1 = e
		});
		om.f.OnEntry(methodExecutionArgs);
		try
		{
			// Only the left button acts. The handler is attached to the main panel, the bottom
			// strip and the prompt label, but not to the text box or buttons.
			if (e.Button == MouseButtons.Left)
			{
				Tandem.ReleaseCapture();
				Tandem.SendMessage(base.Handle, 161, 2, 0);
			}
			return;
		}
		catch (Exception e2)
		{
			methodExecutionArgs.Exception = e2;
			om.f.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				return;
			default:
				throw methodExecutionArgs.Exception;
			}
		}
		finally
		{
			om.f.OnExit(methodExecutionArgs);
		}
	}

	private void OkButton_Click(object sender, EventArgs e)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<object, EventArgs>
		{
			Arg0 = sender,
			Arg1 = e
		});
		om.h.OnEntry(methodExecutionArgs);
		try
		{
			// btnOk's DialogResult is None, so the click alone never closes the form.
			CheckAndClose();
			return;
		}
		catch (Exception e2)
		{
			methodExecutionArgs.Exception = e2;
			om.h.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				return;
			default:
				throw methodExecutionArgs.Exception;
			}
		}
		finally
		{
			om.h.OnExit(methodExecutionArgs);
		}
	}

	private void CheckAndClose()
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
		om.j.OnEntry(methodExecutionArgs);
		try
		{
			// Matching uses the list's own Contains on the raw text with no trimming. With a
			// List<string> holding "Name", typing "Name" is rejected but "Name " or "name" is
			// accepted.
			if (!_propertiesList.Contains(txtFilterText.Text))
			{
				DialogResult = DialogResult.OK;
				Close();
			}
			else
			{
				lblErrorMessage.Text = "This property already in list";
				// Nothing in this class hides the label again, so it stays visible after later
				// edits.
				lblErrorMessage.Visible = true;
			}
			return;
		}
		catch (Exception e)
		{
			methodExecutionArgs.Exception = e;
			om.j.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				return;
			default:
				throw methodExecutionArgs.Exception;
			}
		}
		finally
		{
			om.j.OnExit(methodExecutionArgs);
		}
	}

	private void FilterTextBox_KeyPress(object sender, KeyPressEventArgs e)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<object, KeyPressEventArgs>
		{
			Arg0 = sender,
			Arg1 = e
		});
		om.l.OnEntry(methodExecutionArgs);
		try
		{
			if (e.KeyChar == '\u0016')
			{
				e.Handled = true;
			}
			else if (e.KeyChar == '\r' || e.KeyChar == (char)Keys.Enter)
			{
				CheckAndClose();
			}
			return;
		}
		catch (Exception e2)
		{
			methodExecutionArgs.Exception = e2;
			om.l.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				return;
			default:
				throw methodExecutionArgs.Exception;
			}
		}
		finally
		{
			om.l.OnExit(methodExecutionArgs);
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Minimum and maximum size are both 632x183, so the form cannot be resized. Escape maps to
	/// btnCancel, which closes with DialogResult.Cancel and skips the duplicate check.
	/// </summary>
	private void InitializeComponent()
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
		om.n.OnEntry(methodExecutionArgs);
		try
		{
			pnlMain = new Panel();
			lblErrorMessage = new Label();
			pnlSizer = new Panel();
			btnOk = new Button();
			btnCancel = new Button();
			txtFilterText = new TextBox();
			lblFilterText = new Label();
			pnlMain.SuspendLayout();
			SuspendLayout();
			pnlMain.BorderStyle = BorderStyle.FixedSingle;
			pnlMain.Controls.Add(lblErrorMessage);
			pnlMain.Controls.Add(pnlSizer);
			pnlMain.Controls.Add(btnOk);
			pnlMain.Controls.Add(btnCancel);
			pnlMain.Controls.Add(txtFilterText);
			pnlMain.Controls.Add(lblFilterText);
			pnlMain.Dock = DockStyle.Fill;
			pnlMain.Location = new Point(0, 0);
			pnlMain.Name = "pnlMain";
			pnlMain.Size = new Size(624, 183);
			pnlMain.TabIndex = 49;
			pnlMain.MouseDown += Dialog_MouseDown;
			lblErrorMessage.BackColor = Color.White;
			lblErrorMessage.BorderStyle = BorderStyle.FixedSingle;
			lblErrorMessage.FlatStyle = FlatStyle.Flat;
			lblErrorMessage.ForeColor = Color.DarkRed;
			lblErrorMessage.Location = new Point(38, 70);
			lblErrorMessage.Name = "lblErrorMessage";
			lblErrorMessage.Size = new Size(553, 94);
			lblErrorMessage.TabIndex = 78;
			lblErrorMessage.Text = "No found error";
			lblErrorMessage.TextAlign = ContentAlignment.MiddleCenter;
			lblErrorMessage.Visible = false;
			pnlSizer.BackColor = Color.FromArgb(0, 131, 132);
			pnlSizer.Dock = DockStyle.Bottom;
			pnlSizer.Location = new Point(0, 218);
			pnlSizer.Margin = new Padding(2);
			pnlSizer.Name = "pnlSizer";
			pnlSizer.Size = new Size(622, 5);
			pnlSizer.TabIndex = 34;
			pnlSizer.MouseDown += Dialog_MouseDown;
			btnOk.Anchor = AnchorStyles.Bottom;
			btnOk.DialogResult = DialogResult.None;
			btnOk.Location = new Point(187, 398);
			btnOk.Name = "btnOk";
			btnOk.Size = new Size(112, 38);
			btnOk.TabIndex = 1;
			btnOk.Text = "&OK";
			btnOk.UseVisualStyleBackColor = true;
			btnOk.Click += OkButton_Click;
			btnCancel.Anchor = AnchorStyles.Bottom;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(332, 398);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(112, 38);
			btnCancel.TabIndex = 2;
			btnCancel.Text = "&Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			txtFilterText.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			txtFilterText.Font = new Font("Segoe UI Symbol", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			txtFilterText.Location = new Point(38, 65);
			txtFilterText.Name = "txtFilterText";
			txtFilterText.Size = new Size(548, 28);
			txtFilterText.TabIndex = 0;
			txtFilterText.Text = "Placeholder";
			txtFilterText.KeyPress += FilterTextBox_KeyPress;
			lblFilterText.AutoSize = true;
			lblFilterText.Location = new Point(5, 38);
			lblFilterText.Name = "lblFilterText";
			lblFilterText.Size = new Size(202, 13);
			lblFilterText.TabIndex = 49;
			lblFilterText.Text = "Enter the name of the property:";
			lblFilterText.MouseDown += Dialog_MouseDown;
			AutoScaleDimensions = new SizeF(8f, 16f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new Size(624, 183);
			Controls.Add(pnlMain);
			FormBorderStyle = FormBorderStyle.None;
			MaximizeBox = false;
			MaximumSize = new Size(632, 183);
			MinimizeBox = false;
			MinimumSize = new Size(632, 183);
			Name = "PropertiesFilterForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Text = "Filter properties";
			pnlMain.ResumeLayout(performLayout: false);
			pnlMain.PerformLayout();
			ResumeLayout(performLayout: false);
		}
		catch (Exception e)
		{
			methodExecutionArgs.Exception = e;
			om.n.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			default:
				throw methodExecutionArgs.Exception;
			}
		}
		finally
		{
			om.n.OnExit(methodExecutionArgs);
		}
	}
}
