/*
 * Shows a bordered panel with one radio button per ConfigCatalog entry, stacked downward from a
 * start point, plus a toggle button and a help picture. Checking a button stores its text as the
 * selected operator, raises selectionChanged with LoadRequestArgs and hides the panel. The toggle
 * switches the height between the captured collapsed height and one that reaches below the button
 * list, and rotates its arrow image. The constructor must run InitializeComponent before
 * CreateOperatorButtons, because the tooltip it creates is used there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Properties;
using SSMSToolsPackFeatures.SqlEPA;

internal sealed class OperatorDropdown : UserControl
{
	private bool isExpanded;

	private Point nextLocation;

	private int collapsedHeight;

	private EventHandler<LoadRequestArgs> selectionChanged;

	private string selectedOperator;

	private IContainer components;

	private Button toggleButton;

	private ToolTip toolTip;

	private PictureBox helpPictureBox;

	internal OperatorDropdown()
	{
		this.InitializeComponent();
		// CreateOperatorButtons advances this point's Y for every button, so afterwards it marks
		// the spot below the list that ToggleButton_Click uses to size the expanded panel.
		this.nextLocation = new Point(ArrayDataAccess.GetIntElement(7), ArrayDataAccess.GetIntElement(8));
		this.isExpanded = ArrayDataAccess.GetIntElement(1) != 0;
		this.CreateOperatorButtons();
		this.helpPictureBox.Image = Resources.GetBitmap04();
		// Captured only after every control exists; the toggle restores this value when
		// collapsing.
		this.collapsedHeight = base.Height;
	}

	/// <summary>
	/// Lock-free subscribe: if another thread swaps the field between the read and CompareExchange,
	/// the returned delegate differs from previous and the combine is retried.
	/// </summary>
	internal void AddSelectionChanged(EventHandler<LoadRequestArgs> handler)
	{
		EventHandler<LoadRequestArgs> current = selectionChanged;
		EventHandler<LoadRequestArgs> previous;
		do
		{
			previous = current;
			EventHandler<LoadRequestArgs> combined = (EventHandler<LoadRequestArgs>)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref selectionChanged, combined, previous);
		}
		while ((object)current != previous);
	}

	/// <summary>
	/// Same retry loop as AddSelectionChanged; removing a handler that is not subscribed leaves the
	/// delegate unchanged.
	/// </summary>
	internal void RemoveSelectionChanged(EventHandler<LoadRequestArgs> handler)
	{
		EventHandler<LoadRequestArgs> current = selectionChanged;
		EventHandler<LoadRequestArgs> previous;
		do
		{
			previous = current;
			EventHandler<LoadRequestArgs> remaining = (EventHandler<LoadRequestArgs>)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref selectionChanged, remaining, previous);
		}
		while ((object)current != previous);
	}

	internal string GetSelectedOperator()
	{
		return selectedOperator;
	}

	private void SetSelectedOperator(string value)
	{
		selectedOperator = value;
	}

	private void ToggleButton_Click(object sender, EventArgs e)
	{
		if (isExpanded)
		{
			// Grows by the gap between the list bottom plus a table offset and the collapsed
			// height.
			base.Height += this.nextLocation.Y + ArrayDataAccess.GetIntElement(50) - this.collapsedHeight;
		}
		else
		{
			base.Height = this.collapsedHeight;
		}
		// The new flag is the old flag, as 0 or 1, compared with a table element.
		this.isExpanded = ((this.isExpanded ? 1 : 0) == ArrayDataAccess.GetIntElement(0));
		// Each click rotates the image the previous click produced, so rotations build on each
		// other.
		this.toggleButton.Image = this.RotateImage(this.toggleButton.Image as Bitmap);
	}

	/// <summary>
	/// Moves the origin to a point derived from the image size, rotates by a table angle, then
	/// moves back, so that point is the pivot; the result keeps the source size and clips anything
	/// rotated outside it.
	/// </summary>
	private Bitmap RotateImage(Bitmap image)
	{
		Bitmap rotated = new Bitmap(image.Width, image.Height);
		Graphics graphics = Graphics.FromImage(rotated);
		graphics.TranslateTransform(image.Width / ArrayDataAccess.GetFloatElement(16), image.Height / ArrayDataAccess.GetFloatElement(16));
		graphics.RotateTransform(ArrayDataAccess.GetFloatElement(17));
		graphics.TranslateTransform(-(float)image.Width / ArrayDataAccess.GetFloatElement(16), -(float)image.Height / ArrayDataAccess.GetFloatElement(16));
		graphics.DrawImage(image, new Point(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(0)));
		return rotated;
	}

	private void HelpPictureBox_MouseEnter(object sender, EventArgs e)
	{
		this.helpPictureBox.Image = Resources.GetBitmap03();
	}

	private void HelpPictureBox_MouseLeave(object sender, EventArgs e)
	{
		this.helpPictureBox.Image = Resources.GetBitmap04();
	}

	private void HelpPictureBox_Click(object sender, EventArgs e)
	{
		Hide();
	}

	/// <summary>
	/// The unchecked button also raises CheckedChanged, which the Checked test ignores; with no
	/// subscribers even the new selection is not stored.
	/// </summary>
	private void RadioButton_CheckedChanged(object sender, EventArgs e)
	{
		RadioButton radioButton = sender as RadioButton;
		if (selectionChanged != null && radioButton.Checked)
		{
			SetSelectedOperator(radioButton.Text);
			selectionChanged(this, new LoadRequestArgs(GetSelectedOperator(), ArrayDataAccess.GetIntElement(1)));
			Hide();
		}
	}

	private void CreateOperatorButtons()
	{
		for (int i = ArrayDataAccess.GetIntElement(0); i < ConfigCatalog.Entries.Count; i += ArrayDataAccess.GetIntElement(1))
		{
			ConfigEntry entry = ConfigCatalog.Entries[i];
			RadioButton radioButton = new RadioButton();
			Controls.Add(radioButton);
			radioButton.Name = StringTable.GetString(4441) + i.ToString();
			radioButton.Text = entry.GetTitle();
			toolTip.SetToolTip(radioButton, entry.GetDetail());
			// Checked is set before the handler is attached, so the default choice raises no
			// selection event.
			if (i == EPACustomSettings.a().DefaultOperatorComparisonPropertyIndex)
			{
				radioButton.Checked = ArrayDataAccess.GetIntElement(1) != 0;
				SetSelectedOperator(radioButton.Text);
			}
			radioButton.Location = nextLocation;
			radioButton.AutoSize = ArrayDataAccess.GetIntElement(1) != 0;
			nextLocation.Y += ArrayDataAccess.GetIntElement(92);
			// Keeps the toggle and help controls drawn above the radio buttons.
			radioButton.SendToBack();
			radioButton.CheckedChanged += new EventHandler(RadioButton_CheckedChanged);
			radioButton.MouseEnter += new EventHandler(this.RadioButton_MouseEnter);
			radioButton.MouseLeave += new EventHandler(this.RadioButton_MouseLeave);
		}
	}

	private void RadioButton_MouseLeave(object sender, EventArgs e)
	{
		RadioButton radioButton = sender as RadioButton;
		radioButton.BackColor = Color.White;
	}

	/// <summary>
	/// Paired with MouseLeave to highlight the button under the pointer.
	/// </summary>
	private void RadioButton_MouseEnter(object sender, EventArgs e)
	{
		RadioButton radioButton = sender as RadioButton;
		radioButton.BackColor = Color.Wheat;
	}

	/// <summary>
	/// A click on the panel's empty area closes it, as the help picture does.
	/// </summary>
	private void OperatorDropdown_MouseClick(object sender, MouseEventArgs e)
	{
		Hide();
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
	/// BeginInit and SuspendLayout are paired with EndInit and ResumeLayout at the end, so the
	/// properties take effect together.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		toolTip = new ToolTip(components);
		helpPictureBox = new PictureBox();
		toggleButton = new Button();
		((ISupportInitialize)helpPictureBox).BeginInit();
		this.SuspendLayout();
		toolTip.AutoPopDelay = ArrayDataAccess.GetIntElement(340);
		toolTip.InitialDelay = ArrayDataAccess.GetIntElement(341);
		toolTip.ReshowDelay = ArrayDataAccess.GetIntElement(66);
		helpPictureBox.Location = new Point(ArrayDataAccess.GetIntElement(342), ArrayDataAccess.GetIntElement(1));
		helpPictureBox.Name = StringTable.GetString(4354);
		helpPictureBox.Size = new Size(ArrayDataAccess.GetIntElement(33), ArrayDataAccess.GetIntElement(33));
		helpPictureBox.TabIndex = ArrayDataAccess.GetIntElement(1);
		helpPictureBox.TabStop = ArrayDataAccess.GetIntElement(0) != 0;
		helpPictureBox.Click += new EventHandler(HelpPictureBox_Click);
		helpPictureBox.MouseEnter += new EventHandler(HelpPictureBox_MouseEnter);
		helpPictureBox.MouseLeave += new EventHandler(HelpPictureBox_MouseLeave);
		toggleButton.Anchor = (AnchorStyles)ArrayDataAccess.GetIntElement(50);
		toggleButton.BackColor = Color.White;
		toggleButton.FlatAppearance.BorderSize = ArrayDataAccess.GetIntElement(0);
		toggleButton.FlatStyle = (FlatStyle)ArrayDataAccess.GetIntElement(0);
		toggleButton.Image = Resources.GetBitmap27();
		toggleButton.Location = new Point(-1, ArrayDataAccess.GetIntElement(194));
		toggleButton.Name = StringTable.GetString(4401);
		toggleButton.Size = new Size(ArrayDataAccess.GetIntElement(343), ArrayDataAccess.GetIntElement(50));
		toggleButton.TabIndex = ArrayDataAccess.GetIntElement(0);
		toggleButton.TabStop = ArrayDataAccess.GetIntElement(0) != 0;
		toggleButton.TextAlign = (ContentAlignment)ArrayDataAccess.GetIntElement(30);
		toggleButton.UseVisualStyleBackColor = ArrayDataAccess.GetIntElement(0) != 0;
		toggleButton.Click += new EventHandler(ToggleButton_Click);
		this.AutoScaleMode = (AutoScaleMode)ArrayDataAccess.GetIntElement(0);
		this.BackColor = Color.White;
		BorderStyle = (BorderStyle)ArrayDataAccess.GetIntElement(1);
		this.Controls.Add(toggleButton);
		this.Controls.Add(helpPictureBox);
		this.DoubleBuffered = ArrayDataAccess.GetIntElement(1) != 0;
		this.Font = new Font(StringTable.GetString(4373), ArrayDataAccess.GetFloatElement(6), (FontStyle)ArrayDataAccess.GetIntElement(0), (GraphicsUnit)ArrayDataAccess.GetIntElement(8), (byte)ArrayDataAccess.GetIntElement(0));
		this.Name = StringTable.GetString(4437);
		this.Size = new Size(ArrayDataAccess.GetIntElement(330), ArrayDataAccess.GetIntElement(268));
		this.MouseClick += new MouseEventHandler(OperatorDropdown_MouseClick);
		((ISupportInitialize)helpPictureBox).EndInit();
		this.ResumeLayout(ArrayDataAccess.GetIntElement(0) != 0);
	}
}
