/*
 * A Windows Forms tile that shows a bitmap, with a placeholder label and header and footer panels
 * that start hidden and are switched by callers. Single clicks on the tile, its picture box or its
 * label raise the Selected handlers, and double clicks raise Activated. Each event passes this
 * control as sender, so subscribers can read its index and caption. The index is fixed at
 * construction, and the caption is only stored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Threading;

internal sealed class PreviewControl : UserControl
{

	#region Fields.

	/// <summary>
	/// Combined delegate list for Selected; null while nobody is subscribed.
	/// </summary>
	private EventHandler _selected;
	private EventHandler _activated;
	private int _index;
	private string _caption;
	private System.ComponentModel.IContainer components;
	private Label _placeholderLabel;
	private Panel _headerPanel;
	private PictureBox _pictureBox;
	private Panel _footerPanel;

	#endregion

	#region Constructors.

	public PreviewControl(int index)
	{
		this.InitializeComponent();
		this.SetIndex(index);
	}

	#endregion

	#region Add / Remove "Selected" EventHandler.

	/// <summary>
	/// Lock-free add: combine onto a snapshot and publish only if the field still holds that
	/// snapshot. If another thread installed handler B in between, CompareExchange returns the list
	/// with B, and the loop combines onto it so B is kept.
	/// </summary>
	public void AddSelected(EventHandler value)
	{
		EventHandler selected, newValue, actualValue;

		selected = this._selected;
		do
		{
			actualValue = selected;
			newValue = (EventHandler)Delegate.Combine(actualValue, value);
			selected = Interlocked.CompareExchange(ref this._selected, newValue, actualValue);
		}
		while ((object)selected != (object)actualValue);
	}

	public void RemoveSelected(EventHandler value)
	{
		EventHandler selected, newValue, actualValue;

		selected = this._selected;
		do
		{
			actualValue = selected;
			// Delegate.Remove drops the last matching entry. An absent handler leaves the list
			// unchanged, and removing the only handler yields null.
			newValue = (EventHandler)Delegate.Remove(actualValue, value);
			selected = Interlocked.CompareExchange(ref this._selected, newValue, actualValue);
		}
		while ((object)selected != (object)actualValue);
	}

	#endregion

	#region Add / Remove "Activated" EventHandler.

	public void AddActivated(EventHandler value)
	{
		EventHandler activated, newValue, actualValue;

		activated = this._activated;
		do
		{
			actualValue = activated;
			newValue = (EventHandler)Delegate.Combine(actualValue, value);
			activated = Interlocked.CompareExchange(ref this._activated, newValue, actualValue);
		}
		while ((object)activated != (object)actualValue);
	}

	public void RemoveActivated(EventHandler value)
	{
		EventHandler activated, newValue, actualValue;

		activated = this._activated;
		do
		{
			actualValue = activated;
			newValue = (EventHandler)Delegate.Remove(actualValue, value);
			activated = Interlocked.CompareExchange(ref this._activated, newValue, actualValue);
		}
		while ((object)activated != (object)actualValue);
	}

	#endregion

	public int GetIndex()
	{
		return this._index;
	}

	private void SetIndex(int index)
	{
		this._index = index;
	}

	/// <summary>
	/// A null bitmap reveals the placeholder label. Otherwise the bitmap becomes the picture box's
	/// background, stretched to its size.
	/// </summary>
	public void SetImage(Bitmap value)
	{
		if (value == null)
		{
			this._placeholderLabel.Visible = true;
		}
		else
		{
			this._pictureBox.BackgroundImageLayout = ImageLayout.Stretch;
			this._pictureBox.BackgroundImage = value;
		}
	}

	public bool IsHeaderVisible()
	{
		return this._headerPanel.Visible;
	}

	public void SetHeaderVisible(bool value)
	{
		this._headerPanel.Visible = value;
	}

	public string GetCaption()
	{
		return this._caption;
	}

	public void SetCaption(string value)
	{
		this._caption = value;
	}

	public void ShowFooter()
	{
		this._footerPanel.Visible = true;
	}

	public void HideFooter()
	{
		this._footerPanel.Visible = false;
	}

	public bool IsFooterVisible()
	{
		return this._footerPanel.Visible;
	}

	private void OnImageClick(object sender, EventArgs e)
	{
		// Sender is replaced with this control, so handlers receive the tile rather than the inner
		// picture box.
		if (this._selected != null)
			this._selected.Invoke(this, e);
	}

	private void OnControlClick(object sender, EventArgs e)
	{
		if (this._selected != null)
			this._selected.Invoke(this, e);
	}

	private void OnLabelClick(object sender, EventArgs e)
	{
		if (this._selected != null)
			this._selected.Invoke(this, e);
	}

	/// <summary>
	/// Double clicks on any of the three surfaces raise Activated.
	/// </summary>
	private void OnLabelDoubleClick(object sender, EventArgs e)
	{
		if (this._activated != null)
			this._activated.Invoke(this, e);
	}

	private void OnControlDoubleClick(object sender, EventArgs e)
	{
		if (this._activated != null)
			this._activated.Invoke(this, e);
	}

	private void OnImageDoubleClick(object sender, EventArgs e)
	{
		if (this._activated != null)
			this._activated.Invoke(this, e);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// BeginInit and SuspendLayout are paired with EndInit and ResumeLayout at the end. Controls
	/// added earlier sit higher in z-order, so the placeholder label draws above the picture box.
	/// </summary>
	private void InitializeComponent()
	{
		this._placeholderLabel = new Label();
		this._headerPanel = new Panel();
		this._pictureBox = new PictureBox();
		this._footerPanel = new Panel();
		((System.ComponentModel.ISupportInitialize)(this._pictureBox)).BeginInit();
		base.SuspendLayout();

		this._placeholderLabel.BackColor = Color.White;
		this._placeholderLabel.Font = new Font("Rockwell Condensed", ConstantProvider.fp(9), FontStyle.Bold, GraphicsUnit.Point, (byte)ConstantProvider.fn(0x3E));
		this._placeholderLabel.ForeColor = Color.DarkRed;
		this._placeholderLabel.Location = new Point(ConstantProvider.fn(0x36), ConstantProvider.fn(0x36));
		this._placeholderLabel.Name = "_colHist";
		this._placeholderLabel.Size = new Size(ConstantProvider.fn(0x6D), ConstantProvider.fn(0x6D));
		this._placeholderLabel.TabIndex = ConstantProvider.fn(0x2D);
		this._placeholderLabel.Text = "X";
		this._placeholderLabel.TextAlign = ContentAlignment.MiddleCenter;
		this._placeholderLabel.Visible = false;
		this._placeholderLabel.Click += new EventHandler(this.OnLabelClick);
		this._placeholderLabel.DoubleClick += new EventHandler(this.OnLabelDoubleClick);

		this._headerPanel.BackColor = Color.DarkRed;
		this._headerPanel.BorderStyle = BorderStyle.FixedSingle;
		this._headerPanel.Location = new Point(ConstantProvider.fn(0xB7), ConstantProvider.fn(0x26));
		this._headerPanel.Name = "panel_3334";
		this._headerPanel.Size = new Size(ConstantProvider.fn(0x2E), ConstantProvider.fn(0x1C));
		this._headerPanel.TabIndex = ConstantProvider.fn(0x10);
		this._headerPanel.Visible = false;

		this._pictureBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this._pictureBox.BackColor = SystemColors.Window;
		this._pictureBox.BorderStyle = BorderStyle.FixedSingle;
		this._pictureBox.Location = new Point(ConstantProvider.fn(0x26), ConstantProvider.fn(0x26));
		this._pictureBox.Name = "barImage";
		this._pictureBox.Size = new Size(ConstantProvider.fn(0x4F), ConstantProvider.fn(0x4F));
		this._pictureBox.TabIndex = ConstantProvider.fn(0x16);
		this._pictureBox.TabStop = false;
		this._pictureBox.Click += new EventHandler(this.OnImageClick);
		this._pictureBox.DoubleClick += new EventHandler(this.OnImageDoubleClick);

		this._footerPanel.BackColor = Color.FromArgb(0, ConstantProvider.fn(0x83), ConstantProvider.fn(0x84));
		this._footerPanel.Dock = DockStyle.Left;
		this._footerPanel.Location = new Point(0, ConstantProvider.fn(0x67));
		this._footerPanel.Name = "panel_3335";
		this._footerPanel.Size = new Size(ConstantProvider.fn(0x44), ConstantProvider.fn(0x2D));
		this._footerPanel.TabIndex = ConstantProvider.fn(0x11);
		this._footerPanel.Visible = false;

		base.AutoScaleDimensions = new SizeF(ConstantProvider.fp(7), ConstantProvider.fp(8));
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = Color.WhiteSmoke;
		base.Controls.Add(this._placeholderLabel);
		base.Controls.Add(this._headerPanel);
		base.Controls.Add(this._footerPanel);
		base.Controls.Add(this._pictureBox);
		this.Name = "BarChartLine";
		base.Size = new Size(ConstantProvider.fn(0x44), ConstantProvider.fn(0x44));
		base.Click += new EventHandler(this.OnControlClick);
		base.DoubleClick += new EventHandler(this.OnControlDoubleClick);
		((System.ComponentModel.ISupportInitialize)(this._pictureBox)).EndInit();
		base.ResumeLayout(false);
	}
}
