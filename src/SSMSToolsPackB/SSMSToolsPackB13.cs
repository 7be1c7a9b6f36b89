/*
 * Adds entries to the Object Explorer context menu and provides a base settings dialog. Setting an
 * ExplorerMenuNode's Parent derives NodeType from the node's URN path. GetMenuItems then filters
 * the node and its child tree against each node's allowed types, rebuilding the dropdown on every
 * call. It returns the surviving menu between two separators, or nothing. RegistryReader reads
 * per-user registry data. SettingsDialogBase saves an ApplicationSettingsBase through Ok, Apply
 * and Reset buttons and vetoes changes to settings listed in ArgumentPacker.ServerNames.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class RegistryReader
{
	public static string DefaultKeyPath = @"Software\ToolsPack";

	/// <summary>
	/// Any exception from the probe is caught and reported as false, so callers never see one from
	/// here.
	/// </summary>
	public static bool IsRegistryAvailable()
	{
		try
		{
			int state;
			return f.d(out state, 0);
		}
		catch
		{
			return false;
		}
	}

	public static string ReadUserRegistryValue()
	{
		string keyPath = @"Software\ToolsPack\Settings";
		// Opens the key writable; a missing key or a missing "Value" reads as an empty string.
		return Registry.CurrentUser.OpenSubKey(keyPath, true)?.GetValue("Value", "").ToString() ?? "";
	}
}

[System.Runtime.InteropServices.ComVisibleAttribute(false)]
public class ExplorerMenuNode : IWinformsMenuHandler, IMenuHandler
{
	private INodeInformation currentNodeInformation;
	private List<ExplorerMenuNode> subMenuItems;
	private NodeActionHandler onClickHandler;
	private NodeMenuItem containerMenu;
	private ObjectExplorerBridge.NodeTypes nodeTypes;
	private ObjectExplorerBridge.NodeTypes availableNodeTypes;
	private string hostName;

	// instance constructors

	public ExplorerMenuNode(string displayName) : this(displayName, null)
	{
	}

	/// <summary>
	/// When no types are given, the node accepts NodeTypes.All.
	/// </summary>
	public ExplorerMenuNode(string displayName, NodeActionHandler onClickHandler) : this(displayName, ObjectExplorerBridge.NodeTypes.All, onClickHandler)
	{
	}

	public ExplorerMenuNode(string displayName, ObjectExplorerBridge.NodeTypes availableNodeTypes) : this(displayName, availableNodeTypes, null)
	{
	}

	public ExplorerMenuNode(string displayName, ObjectExplorerBridge.NodeTypes availableNodeTypes, NodeActionHandler onClickHandler)
	{
		this.AllowedNodeTypes = availableNodeTypes;
		// Clicking the item runs InvokeAction, which passes Label to the handler, so one handler
		// can serve several nodes and tell them apart by label.
		this.containerMenu = new NodeMenuItem(displayName, null, new EventHandler(this.InvokeAction));
		this.onClickHandler = onClickHandler;
		this.Label = displayName;
		this.subMenuItems = new List<ExplorerMenuNode>();
	}

	// non-virtual public methods

	public void ClearChildren()
	{
		this.subMenuItems.Clear();
	}

	public void AddChild(ExplorerMenuNode menuItem)
	{
		this.subMenuItems.Add(menuItem);
	}

	public void AddChildren(IList<ExplorerMenuNode> menuItems)
	{
		this.subMenuItems.AddRange(menuItems);
	}

	public void InvokeAction(object sender, EventArgs e)
	{
		if (this.onClickHandler != null)
		{
			this.onClickHandler(this.Label);
		}
	}

	/// <summary>
	/// NodeType stays 0 until Parent is assigned, and a 0 type is rejected unless AllowedNodeTypes
	/// is -1, so before that the result is usually empty.
	/// </summary>
	public ToolStripItem[] GetMenuItems()
	{
		ToolStripItem[] returnValue = new ToolStripItem[0];

		// CanWorkOnType adds items to this dropdown on every call, so clearing it first keeps
		// children from piling up across menu openings.
		this.containerMenu.DropDownItems.Clear();

		if (this.CanWorkOnType(this.NodeType))
		{
			returnValue = new ToolStripItem[]
			{
				new ToolStripSeparator(),
				this.containerMenu,
				new ToolStripSeparator()
			};
		}

		return returnValue;
	}

	// private methods

	private bool CanWorkOnType(ObjectExplorerBridge.NodeTypes workingType)
	{
		// A mask of -1 skips the type test entirely. Otherwise every bit of the working type must
		// be allowed. For example, allowed 6 with working 2 passes because 6 & 2 is 2. Working 8
		// fails because 6 & 8 is 0.
		if ((long)this.AllowedNodeTypes != -1L)
		{
			if (((long)this.AllowedNodeTypes & (long)workingType) != (long)workingType || workingType == 0L)
			{
				return(false);
			}
		}

		// Each child clears and refills its own dropdown before the test, so the whole subtree is
		// rebuilt for the current type.
		foreach (ExplorerMenuNode item in this.subMenuItems)
		{
			item.containerMenu.DropDownItems.Clear();
			if (item.CanWorkOnType(workingType))
			{
				this.containerMenu.DropDownItems.Add(item.containerMenu);
			}
		}

		// A node with at least one matching child appears as a submenu even without a handler. A
		// leaf appears only if it has a handler.
		if (this.containerMenu.DropDownItems.Count > 0)
		{
			return(true);
		}

		return(this.onClickHandler != null);
	}

	// interface related methods

	public INodeInformation Parent
	{
		get
		{
			return(this.currentNodeInformation);
		}
		set
		{
			this.currentNodeInformation = value;
			// NodeType is derived again on every assignment, so reusing the handler for another
			// node updates the filtering.
			this.NodeType = ObjectExplorerBridge.ParseNodeType(new NodeWrapper(value).UrnPath);
		}
	}

	public ObjectExplorerBridge.NodeTypes NodeType
	{
		get
		{
			return(this.nodeTypes);
		}
		private set
		{
			this.nodeTypes = value;
		}
	}

	public ObjectExplorerBridge.NodeTypes AllowedNodeTypes
	{
		get
		{
			return(this.availableNodeTypes);
		}
		private set
		{
			this.availableNodeTypes = value;
		}
	}

	public void UpdateMenuCommandsStatus(System.ComponentModel.Design.MenuCommand command)
	{
	}

	public string Label
	{
		get
		{
			return(this.hostName);
		}
		private set
		{
			this.hostName = value;
		}
	}

	public System.ComponentModel.Design.CommandID ContextMenuID
	{
		get
		{
			return(null);
		}
	}

	// no-op implementations

	public void DoDefaultAction()
	{
	}

	public void FillMenuCommands(System.ComponentModel.Design.IMenuCommandService menuService)
	{
	}

	public void InvokeProperties()
	{
	}

	// delegates

	public delegate void NodeActionHandler(string hostName);

	// events

	public event EventHandler OnRefresh;
}

public class NodeMenuItem : ToolStripMenuItem
{
	// instance constructors

	public NodeMenuItem()
	{
	}

	public NodeMenuItem(string displayName) : base(displayName)
	{
	}

	public NodeMenuItem(string displayName, Image image) : base(displayName, image)
	{
	}

	public NodeMenuItem(string displayName, Image image, EventHandler onClick) : base(displayName, image, onClick)
	{
	}
}

public partial class SettingsDialogBase : Form
{
	protected ApplicationSettingsBase LocalSettings;
	private System.ComponentModel.IContainer components;
	private Button cancelButton;
	private Button okButton;
	private Button applyButton;
	private Button resetButton;
	private Panel line;

	// instance constructors

	public SettingsDialogBase()
	{
		this.InitializeComponent();
	}

	// non-virtual protected methods

	protected void WireSettingsEvents()
	{
		// Requires LocalSettings to be assigned first, or this throws.
		this.LocalSettings.SettingChanging += new SettingChangingEventHandler(this.SettingChanging);
	}

	// private methods

	private void SettingChanging(object sender, SettingChangingEventArgs e)
	{
		// Changes to settings named in ArgumentPacker.ServerNames are cancelled, so those values
		// keep their current values while this dialog's settings are wired.
		if (ArgumentPacker.ServerNames.Contains(e.SettingName))
		{
			e.Cancel = true;
		}
	}

	// virtual protected methods

	protected virtual bool ApplySettings()
	{
		this.LocalSettings.Save();
		return(true);
	}

	protected virtual void OnSettingsReset()
	{
	}

	protected virtual void ResetSettings()
	{
		// Answering No leaves the settings untouched and the dialog open.
		if (MessageBox.Show("Are you sure you want to reset all settings to their default values?", "Reset settings", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
		{
			return;
		}

		this.LocalSettings.Reset();
		this.OnSettingsReset();
		// After a reset the dialog closes with OK at once, so the caller sees the same result as a
		// successful Ok.
		this.DialogResult = DialogResult.OK;
		this.Close();
	}

	private void OnReset(object sender, EventArgs e)
	{
		this.ResetSettings();
	}

	private void OnApply(object sender, EventArgs e)
	{
		// The return value is ignored, so Apply never closes the dialog.
		this.ApplySettings();
	}

	private void OnOk(object sender, EventArgs e)
	{
		if (this.ApplySettings())
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Ok, Apply and Cancel anchor bottom-right and Reset bottom-left, so they follow the lower
	/// edge when the form is resized above its 600 by 400 minimum. Cancel is the form's
	/// CancelButton, so Escape closes with Cancel without any handler.
	/// </summary>
	private void InitializeComponent()
	{
		this.cancelButton = new Button();
		this.okButton = new Button();
		this.applyButton = new Button();
		this.resetButton = new Button();
		this.line = new Panel();
		this.SuspendLayout();
		// 
		// cancelButton
		// 
		this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cancelButton.BackColor = SystemColors.Control;
		this.cancelButton.DialogResult = DialogResult.Cancel;
		this.cancelButton.FlatAppearance.BorderColor = Color.Black;
		this.cancelButton.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.cancelButton.ForeColor = SystemColors.ControlText;
		this.cancelButton.Location = new Point(404, 325);
		this.cancelButton.Margin = new Padding(2);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.Size = new Size(80, 26);
		this.cancelButton.TabIndex = 1;
		this.cancelButton.Text = "Cancel";
		this.cancelButton.UseVisualStyleBackColor = false;
		// 
		// okButton
		// 
		this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.okButton.BackColor = SystemColors.Control;
		this.okButton.FlatAppearance.BorderColor = Color.Black;
		this.okButton.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.okButton.ForeColor = SystemColors.ControlText;
		this.okButton.Location = new Point(318, 325);
		this.okButton.Margin = new Padding(2);
		this.okButton.Name = "okButton";
		this.okButton.Size = new Size(80, 26);
		this.okButton.TabIndex = 2;
		this.okButton.Text = "Ok";
		this.okButton.UseVisualStyleBackColor = false;
		this.okButton.Click += new EventHandler(this.OnOk);
		// 
		// applyButton
		// 
		this.applyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.applyButton.BackColor = SystemColors.Control;
		this.applyButton.FlatAppearance.BorderColor = Color.Black;
		this.applyButton.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.applyButton.ForeColor = SystemColors.ControlText;
		this.applyButton.Location = new Point(490, 325);
		this.applyButton.Margin = new Padding(2);
		this.applyButton.Name = "applyButton";
		this.applyButton.Size = new Size(80, 26);
		this.applyButton.TabIndex = 3;
		this.applyButton.Text = "Apply";
		this.applyButton.UseVisualStyleBackColor = false;
		this.applyButton.Click += new EventHandler(this.OnApply);
		// 
		// resetButton
		// 
		this.resetButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.resetButton.BackColor = SystemColors.Control;
		this.resetButton.FlatAppearance.BorderColor = Color.Black;
		this.resetButton.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.resetButton.ForeColor = SystemColors.ControlText;
		this.resetButton.Location = new Point(12, 325);
		this.resetButton.Margin = new Padding(2);
		this.resetButton.Name = "resetButton";
		this.resetButton.Size = new Size(110, 26);
		this.resetButton.TabIndex = 4;
		this.resetButton.Text = "Reset";
		this.resetButton.UseVisualStyleBackColor = false;
		this.resetButton.Click += new EventHandler(this.OnReset);
		// 
		// line
		// 
		this.line.BackColor = Color.FromArgb(0, 122, 204);
		this.line.Dock = DockStyle.Bottom;
		this.line.Location = new Point(0, 357);
		this.line.Margin = new Padding(2);
		this.line.Name = "line";
		this.line.Size = new Size(584, 5);
		this.line.TabIndex = 5;
		// 
		// SettingsDialogBase
		// 
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = SystemColors.Control;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new Size(584, 362);
		this.Controls.Add(this.resetButton);
		this.Controls.Add(this.applyButton);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.line);
		this.Margin = new Padding(2);
		this.MinimumSize = new Size(600, 400);
		this.Name = "BaseForm";
		this.ShowIcon = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "SqlWorkbench";
		this.ResumeLayout(false);
	}
}
