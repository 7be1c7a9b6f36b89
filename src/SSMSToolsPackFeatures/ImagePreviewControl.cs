/*
 * A WinForms user control that shows a preview image in a bordered picture box, with a hidden
 * instruction label and two hidden coloured panels that callers can toggle. Single clicks on the
 * control, picture box or label raise one activation event, and double clicks raise a second one.
 * In both cases the control itself is the sender. Handler lists are changed with a
 * compare-exchange loop, so a concurrent subscribe or unsubscribe is not lost.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed class ImagePreviewControl : UserControl
{
	private EventHandler itemActivated;

	private EventHandler itemDoubleActivated;

	private int index;

	private string title;

	private IContainer components;

	private Label tooltipLabel;

	private Panel contentPanel;

	private PictureBox previewPictureBox;

	private Panel detailsPanel;

	/// <summary>
	/// The index is set only here, because SetIndex is private, so GetIndex returns the constructor
	/// argument for the control's lifetime.
	/// </summary>
	public ImagePreviewControl(int index)
	{
		InitializeComponent();
		SetIndex(index);
	}

	/// <summary>
	/// Combines the handler with a snapshot of the field and stores the result only if the field
	/// still holds that snapshot. If it does not, it retries with the value CompareExchange
	/// returned.
	/// </summary>
	public void AddItemActivated(EventHandler handler)
	{
		EventHandler current = itemActivated;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler value = (EventHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref this.itemActivated, value, previous);
		}
		while ((object)current != previous);
	}

	/// <summary>
	/// Same retry loop using Delegate.Remove. Removing the last handler leaves the field null,
	/// which the click handlers test before invoking.
	/// </summary>
	public void RemoveItemActivated(EventHandler handler)
	{
		EventHandler current = itemActivated;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler value = (EventHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref this.itemActivated, value, previous);
		}
		while ((object)current != previous);
	}

	public void AddItemDoubleActivated(EventHandler handler)
	{
		EventHandler current = itemDoubleActivated;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler value = (EventHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref this.itemDoubleActivated, value, previous);
		}
		while ((object)current != previous);
	}

	public void RemoveItemDoubleActivated(EventHandler handler)
	{
		EventHandler current = itemDoubleActivated;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler value = (EventHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref this.itemDoubleActivated, value, previous);
		}
		while ((object)current != previous);
	}

	public int GetIndex()
	{
		return index;
	}

	private void SetIndex(int value)
	{
		index = value;
	}

	/// <summary>
	/// A null image only reveals the instruction label and leaves any earlier background image in
	/// place. A non-null image is centred, not scaled, and does not hide the label again.
	/// </summary>
	public void SetPreviewImage(Bitmap image)
	{
		if (image == null)
		{
			tooltipLabel.Visible = true;
		}
		else
		{
			previewPictureBox.BackgroundImageLayout = ImageLayout.Center;
			previewPictureBox.BackgroundImage = image;
		}
	}

	public bool IsContentVisible()
	{
		bool visible = contentPanel.Visible;
		return visible;
	}

	public void SetContentVisible(bool visible)
	{
		contentPanel.Visible = visible;
	}

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public void ShowDetailsPanel()
	{
		detailsPanel.Visible = true;
	}

	public void HideDetailsPanel()
	{
		detailsPanel.Visible = false;
	}

	public bool IsDetailsVisible()
	{
		bool visible = detailsPanel.Visible;
		return visible;
	}

	/// <summary>
	/// Passes this rather than the sender, so subscribers receive the control whichever child was
	/// clicked.
	/// </summary>
	private void OnPictureClick(object sender, EventArgs e)
	{
		if (itemActivated != null)
		{
			itemActivated(this, e);
		}
	}

	private void OnControlClick(object sender, EventArgs e)
	{
		if (itemActivated != null)
		{
			itemActivated(this, e);
		}
	}

	private void OnLabelClick(object sender, EventArgs e)
	{
		if (itemActivated != null)
		{
			itemActivated(this, e);
		}
	}

	/// <summary>
	/// Double-click counterparts of the three handlers above.
	/// </summary>
	private void OnLabelDoubleClick(object sender, EventArgs e)
	{
		if (itemDoubleActivated != null)
		{
			itemDoubleActivated(this, e);
		}
	}

	private void OnControlDoubleClick(object sender, EventArgs e)
	{
		if (itemDoubleActivated != null)
		{
			itemDoubleActivated(this, e);
		}
	}

	private void OnPictureDoubleClick(object sender, EventArgs e)
	{
		if (itemDoubleActivated != null)
		{
			itemDoubleActivated(this, e);
		}
	}

	protected override void Dispose(bool disposing)
	{
		// Nothing assigns components, so the child controls are released through base.Dispose,
		// which disposes the Controls collection.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		tooltipLabel = new Label();
		previewPictureBox = new PictureBox();
		contentPanel = new Panel();
		detailsPanel = new Panel();
		((ISupportInitialize)previewPictureBox).BeginInit();
		SuspendLayout();
		tooltipLabel.BackColor = Color.White;
		tooltipLabel.Font = new Font("Microsoft Sans Serif", 13.0999994f, FontStyle.Bold, GraphicsUnit.Point, 0);
		tooltipLabel.ForeColor = Color.DarkRed;
		tooltipLabel.Location = new Point(42, 42);
		tooltipLabel.Name = "superTooltip";
		tooltipLabel.Size = new Size(217, 217);
		tooltipLabel.TabIndex = 33;
		tooltipLabel.Text = "Clicking once should go\r\nto the object definition\r\n\r\nClicking twice displays the \r\ndefinition in\r\nSqlServerManagementStudio";
		tooltipLabel.TextAlign = ContentAlignment.MiddleCenter;
		tooltipLabel.Visible = false;
		tooltipLabel.Click += new EventHandler(OnLabelClick);
		tooltipLabel.DoubleClick += new EventHandler(OnLabelDoubleClick);
		previewPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		previewPictureBox.BackColor = Color.White;
		previewPictureBox.BorderStyle = BorderStyle.FixedSingle;
		previewPictureBox.Location = new Point(23, 23);
		previewPictureBox.Name = "tooltipBackground";
		previewPictureBox.Size = new Size(68, 68);
		previewPictureBox.TabIndex = 17;
		previewPictureBox.TabStop = false;
		previewPictureBox.Click += new EventHandler(OnPictureClick);
		previewPictureBox.DoubleClick += new EventHandler(OnPictureDoubleClick);
		contentPanel.BackColor = Color.DarkRed;
		contentPanel.BorderStyle = BorderStyle.FixedSingle;
		contentPanel.Location = new Point(151, 23);
		contentPanel.Name = "zoomColorIndicator";
		contentPanel.Size = new Size(34, 38);
		contentPanel.TabIndex = 19;
		contentPanel.Visible = false;
		detailsPanel.BackColor = Color.FromArgb(0, 102, 103);
		detailsPanel.Dock = DockStyle.Right;
		detailsPanel.Location = new Point(0, 160);
		detailsPanel.Name = "weddingIndicator";
		detailsPanel.Size = new Size(57, 33);
		detailsPanel.TabIndex = 18;
		detailsPanel.Visible = false;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.WhiteSmoke;
		Controls.Add(tooltipLabel);
		Controls.Add(contentPanel);
		Controls.Add(detailsPanel);
		Controls.Add(previewPictureBox);
		Name = "superTooltipControl";
		Size = new Size(57, 57);
		this.Click += new EventHandler(OnControlClick);
		this.DoubleClick += new EventHandler(OnControlDoubleClick);
		((ISupportInitialize)previewPictureBox).EndInit();
		ResumeLayout(false);
	}
}
