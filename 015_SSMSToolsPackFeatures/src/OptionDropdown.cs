/*
 * A WinForms user control that shows one radio button per entry of SettingCatalog.Entries, stacked
 * 20 pixels apart, and reports the chosen entry's text to registered handlers. The constructor
 * builds the child controls, records the starting height, then lays out the buttons and preselects
 * the one at the configured default index. The bottom button toggles between that starting height
 * and a height fitted to the buttons. When a button becomes checked and a handler is registered,
 * its text is stored and raised, and the control hides itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Properties;

internal sealed class OptionDropdown : UserControl
{
   internal OptionDropdown()
   {
      InitializeComponent();
      nextItemY = new Point(3, 3);
      IsExpanded = false;
      // Read after InitializeComponent sets Size (268 high) and before any resize, because
      // Select_Click restores this value when collapsing.
      collapsedHeight = Height;
      WriteRadioButton();
      downImage.Image = Resources.LoadBitmap4();
   }

   #region API

   internal void AddSelectionChanged(EventHandler<PageRequestEventArgs> handler)
   {
      selectRtbClicked += handler;
   }

   internal void RemoveSelectionChanged(EventHandler<PageRequestEventArgs> handler)
   {
      selectRtbClicked -= handler;
   }

   internal String GetSelectedText()
   {
      return currentSelection;
   }

   #endregion

   #region Implementation - Logic

   private void SelectOperator(String name)
   {
      currentSelection = name;
   }

   /// <summary>
   /// Rotates 90 degrees about the center into a new bitmap of the same width and height, so a
   /// non-square image is clipped at the edges.
   /// </summary>
   private Bitmap RotateImage(Bitmap image)
   {
      Bitmap Flipped = new Bitmap(image.Width, image.Height);
      Graphics g = Graphics.FromImage(Flipped);

      g.TranslateTransform((float)image.Width / 2, (float)image.Height / 2); //set the rotation point as the picture center
      g.RotateTransform(90); // rotate the graphic as needed angle
      g.TranslateTransform(-(float)image.Width / 2, -(float)image.Height / 2); // reset the relative centering position
      g.DrawImage(image, new Point(0, 0)); // draw the image with new angle

      return Flipped;
   }

   #endregion

   #region Implementation - Events Handling

   protected override void Dispose(bool disposing)
   {
      if (disposing)
      {
         if (components != null)
         {
            components.Dispose();
         }
      }
      base.Dispose(disposing);
   }

   private void Select_Click(object sender, EventArgs e)
   {
      // Expand or Collapse
      if (!IsExpanded)
      {
         // Starting from collapsedHeight, this sets Height to nextItemY.Y + 14. For example, 15
         // entries leave Y at 3 + 15*20 = 303, giving 317, so the 14-pixel bottom-anchored button
         // sits below the last radio button.
         Height += nextItemY.Y + 14 - collapsedHeight;
      }
      else
      {
         Height = collapsedHeight;
      }

      IsExpanded = !IsExpanded;

      // Each toggle turns the image another 90 degrees, so two toggles leave it turned 180
      // degrees.
      dropdownButton.Image = RotateImage(dropdownButton.Image as Bitmap);
   }

   private void SelectDownImage_Click(object sender, EventArgs e)
   {
      Hide();
   }

   private void DownImage_MouseLeave(object sender, EventArgs e)
   {
      downImage.Image = Resources.LoadBitmap4();
   }

   private void DownImage_MouseEnter(object sender, EventArgs e)
   {
      downImage.Image = Resources.LoadBitmap3();
   }

   private void ValueOptions_CheckedChanged(object sender, EventArgs e)
   {
      RadioButton valueOption = sender as RadioButton;

      // CheckedChanged also fires on the button being unchecked, so the Checked test keeps only
      // the newly selected one. With no handler registered, the selection is not recorded either.
      if (selectRtbClicked != null && valueOption.Checked)
      {
         SelectOperator(valueOption.Text);
         selectRtbClicked(this, new PageRequestEventArgs(GetSelectedText(), 1));
         Hide();
      }
   }

   private void WriteRadioButton()
   {
      RadioButton rtbInst = null;

      for (Int32 i = 0; i < SettingCatalog.Entries.Count; i++)
      {
         Setting descr = SettingCatalog.Entries[i];

         rtbInst = new RadioButton();

         rtbInst.Text = descr.GetValue();
         // The index suffix keeps each radio button's name distinct.
         rtbInst.Name = StringTable.fh(28842) + i.ToString();

         toolTips.SetToolTip(rtbInst, descr.GetDescription());

         Controls.Add(rtbInst);

         // Pre-select the configured default entry
         if (i == SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.a().DefaultOperatorComparisonPropertyIndex)
         {
            // The CheckedChanged handler is attached only further down, so this preselection
            // raises no event.
            rtbInst.Checked = true;
            SelectOperator(rtbInst.Text);
         }

         rtbInst.Location = nextItemY;

         // Puts each radio button behind downImage and dropdownButton where they overlap.
         rtbInst.SendToBack();
         nextItemY.Y += 20;
         rtbInst.MouseEnter += new EventHandler(RadioButtonR_MouseEnter);
         rtbInst.CheckedChanged += new EventHandler(ValueOptions_CheckedChanged);
         rtbInst.AutoSize = true;
         rtbInst.MouseLeave += new EventHandler(RadioButtonR_MouseLeave);
      }
   }

   private void RadioButtonR_MouseLeave(object sender, EventArgs e)
   {
      (sender as RadioButton).BackColor = Color.White;
   }

   private void RadioButtonR_MouseEnter(object sender, EventArgs e)
   {
      (sender as RadioButton).BackColor = Color.Wheat;
   }

   private void Select_MouseClick(object sender, MouseEventArgs e)
   {
      Hide();
   }

   #endregion

   #region Implementation - Initialization

   private void InitializeComponent()
   {
      components = new Container();
      toolTips = new ToolTip(components);
      downImage = new PictureBox();
      dropdownButton = new Button();
      ((ISupportInitialize)(downImage)).BeginInit();
      SuspendLayout();
      // 
      // dropdownButton
      // 
      dropdownButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      dropdownButton.BackColor = Color.White;
      dropdownButton.FlatAppearance.BorderSize = 0;
      dropdownButton.FlatStyle = FlatStyle.Flat;
      dropdownButton.Image = Resources.LoadBitmap27();
      dropdownButton.Location = new Point(-1, 194);
      dropdownButton.Name = StringTable.fh(28822);
      dropdownButton.Size = new Size(330, 14);
      dropdownButton.TabIndex = 0;
      dropdownButton.TabStop = false;
      dropdownButton.TextAlign = ContentAlignment.MiddleCenter;
      dropdownButton.UseVisualStyleBackColor = false;
      dropdownButton.Click += new EventHandler(Select_Click);
      // 
      // downImage
      // 
      downImage.Location = new Point(278, 1);
      downImage.Name = "downImage";
      downImage.Size = new Size(50, 50);
      downImage.TabIndex = 1;
      downImage.TabStop = false;
      downImage.Click += new EventHandler(SelectDownImage_Click);
      downImage.MouseEnter += new EventHandler(DownImage_MouseEnter);
      downImage.MouseLeave += new EventHandler(DownImage_MouseLeave);
      Controls.Add(dropdownButton);
      Controls.Add(downImage);
      // 
      // Select
      // 
      AutoScaleMode = AutoScaleMode.None;
      Name = StringTable.fh(28810);
      Size = new Size(330, 268);
      Font = new Font(StringTable.fh(28886), 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      BackColor = Color.White;
      BorderStyle = BorderStyle.FixedSingle;

      DoubleBuffered = true;
      MouseClick += new MouseEventHandler(Select_MouseClick);
      ((ISupportInitialize)(downImage)).EndInit();
      // 
      // toolTips
      // 
      toolTips.AutoPopDelay = 8000;
      toolTips.InitialDelay = 500;
      toolTips.ReshowDelay = 100;
      ResumeLayout(false);
   }

   #endregion

   #region Implementation - Variables

   bool IsExpanded;
   /// <summary>
   /// Location for the next radio button; Y starts at 3 and grows by 20 per entry, and its final
   /// value sizes the expanded view.
   /// </summary>
   Point nextItemY;
   int collapsedHeight;
   EventHandler<PageRequestEventArgs> selectRtbClicked;
   string currentSelection;
   IContainer components = null;
   Button dropdownButton;
   ToolTip toolTips;
   PictureBox downImage;

   #endregion
}
