/*
 * Builds and sends an error report for an exception. The constructor writes the exception text and
 * a sorted list of loaded assemblies into a read-only details box, fills a three-column grid from
 * TextFormatter.lw, and shows a version banner when UpdateChecker.c reports a newer version. The
 * details box and the grid share one screen area, and two tab labels switch between them. Pressing
 * send turns the creation time, product, comment, details and every grid row into one XML fragment
 * for sendMessage, and the form closes only if that succeeds. The comment box uses placeholder
 * text that is swapped in and out as it gains and loses focus.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;

public class ErrorReportForm : Form
{
	private DateTime creationTimeUTC;

	private string commentPlaceholder;

	private bool newVersionAvailable;

	private IContainer components;

	private Button btnSend;

	private Label lblDetailsTab;

	private Label lblVersionCheck;

	protected DataGridView DataGrid;

	private DataGridViewCheckBoxColumn Column1;

	private DataGridViewTextBoxColumn Column2;

	private DataGridViewTextBoxColumn Column3;

	protected TextBox ProductBox;

	protected TextBox CommentBox;

	private Label lblDownloadsTab;

	private RichTextBox txtErrorDetails;

	private Panel pnlDetails;

	private Label lblComment;

	private Label lblProduct;

	private Panel pnlBottom;

	private Button btnCancel;

	public ErrorReportForm(Exception x)
		: this(x, IsServerConnection: false)
	{
	}

	public ErrorReportForm(Exception x, bool IsServerConnection)
	{
		// Captured once, so the title bar and the XML timestamp show the same instant.
		creationTimeUTC = DateTime.UtcNow;
		newVersionAvailable = false;
		// Controls exist only after this call, so every control access below must follow it.
		InitializeComponent();
		commentPlaceholder = string.Concat(new string[]
		{
			StringLookup.fd(43962),
			Environment.NewLine,
			StringLookup.fd(43972),
			Environment.NewLine,
			StringLookup.fd(44021),
			Environment.NewLine,
			StringLookup.fd(44004)
		});
		// getMessageContent compares the comment against this exact string and sends an empty
		// comment when they match.
		CommentBox.Text = commentPlaceholder;
		ProductBox.Text = TextFormatter.ly;
		Text = Text + StringLookup.fd(43791) + creationTimeUTC.ToString(StringLookup.fd(43837));
		fillDownloads();
		fillExceptions(x);
		// In this mode the user can only read the report and cancel, because the send button and
		// input fields are hidden.
		if (IsServerConnection)
		{
			lblComment.Visible = false;
			CommentBox.Visible = false;
			lblProduct.Visible = false;
			lblVersionCheck.Visible = false;
			ProductBox.Visible = false;
			btnSend.Visible = false;
		}
		// Any failure here, such as a latest-version string that new Version cannot parse, hides
		// the banner and clears the flag.
		try
		{
			string latestVersionText = "";
			if (UpdateChecker.c(out latestVersionText) != UpdateResult.Success)
			{
				return;
			}
			Version latestVersion = new Version(latestVersionText);
			Version currentVersion = typeof(ErrorReportForm).Assembly.GetName().Version;
			if (currentVersion < latestVersion)
			{
				lblVersionCheck.Text = string.Concat(new string[]
				{
					StringLookup.fd(43817),
					Environment.NewLine,
					Environment.NewLine,
					StringLookup.fd(43841),
					(currentVersion == null) ? null : currentVersion.ToString(),
					Environment.NewLine,
					StringLookup.fd(43888),
					(latestVersion == null) ? null : latestVersion.ToString(),
					Environment.NewLine,
					Environment.NewLine,
					StringLookup.fd(43875)
				});
				lblVersionCheck.Visible = true;
				// CommentBox_Leave reads this flag to decide whether to show the banner again.
				newVersionAvailable = true;
			}
		}
		catch
		{
			lblVersionCheck.Visible = false;
			newVersionAvailable = false;
		}
	}

	private void fillDownloads()
	{
		// Each row supplies values in grid column order, and the first value lands in the
		// check-box column, whose TrueValue and FalseValue are strings.
		foreach (DataRow row in TextFormatter.lw.Rows)
		{
			DataGrid.Rows.Add(new object[3]
			{
				row[StringLookup.fd(43707)].ToString(),
				row[StringLookup.fd(43699)].ToString(),
				row[StringLookup.fd(43694)].ToString()
			});
		}
	}

	private void fillExceptions(Exception x)
	{
		FileVersionInfo fv = null;
		StringBuilder sbEx = new StringBuilder(ConstantReader.fh(190));
		sbEx.Append(TextFormatter.l(x));
		sbEx.AppendLine(StringLookup.fd(43684));
		// Ordering by FullName gives the same assembly order from run to run.
		IOrderedEnumerable<Assembly> source = AppDomain.CurrentDomain.GetAssemblies().OrderBy((Assembly a) => a.FullName);
		foreach (Assembly assembly in source)
		{
			try
			{
				// Assemblies with an empty Location, or whose Location throws, are skipped because
				// FileVersionInfo needs a file path.
				if (assembly.Location == "")
				{
					continue;
				}
			}
			catch
			{
				continue;
			}
			try
			{
				AssemblyCompanyAttribute company = Attribute.GetCustomAttribute(assembly, typeof(AssemblyCompanyAttribute), false) as AssemblyCompanyAttribute;
				if (company != null && company.Company != null && company.Company.ToUpper().Contains(StringLookup.fd(43760)))
				{
					continue;
				}
			}
			catch
			{
			}
			AssemblyName name = assembly.GetName();
			// Names are uppercased before matching, so these lookup strings can only match if they
			// are uppercase.
			if (name.FullName.ToUpper().Contains(StringLookup.fd(43760)) || name.FullName.ToUpper().Contains(StringLookup.fd(43754)) || name.FullName.ToUpper().Contains(StringLookup.fd(43747)) || name.FullName.ToUpper().Contains(StringLookup.fd(43551)) || name.Name.ToUpper() == StringLookup.fd(43535))
			{
				continue;
			}
			sbEx.AppendLine(name.Name).Append(StringLookup.fd(43581)).AppendLine(name.FullName);
			fv = FileVersionInfo.GetVersionInfo(assembly.Location);
			sbEx.Append(StringLookup.fd(43570)).Append(fv.FileName).AppendLine()
				.Append(StringLookup.fd(43555))
				.Append(fv.FileVersion)
				.AppendLine()
				.AppendLine();
		}
		txtErrorDetails.Text = sbEx.ToString();
	}

	private bool sendMessage(string content)
	{
		try
		{
			UpdateResult result = UpdateChecker.a(content);
			if (result == UpdateResult.Success)
			{
				MessageBox.Show(StringLookup.fd(43597), StringLookup.fd(43635), MessageBoxButtons.OK, (MessageBoxIcon)ConstantReader.fh(61));
				return true;
			}
			if (result == UpdateResult.Busy)
			{
				MessageBox.Show(StringLookup.fd(44429), StringLookup.fd(44461), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				MessageBox.Show(StringLookup.fd(44505), StringLookup.fd(43635), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(StringLookup.fd(44520) + Environment.NewLine + StringLookup.fd(44306) + ex.Message, StringLookup.fd(43635), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		// Every non-success path, including exceptions, returns false so the form stays open for a
		// retry.
		return false;
	}

	private string getMessageContent()
	{
		StringBuilder sb = new StringBuilder();
		XmlWriterSettings settings = new XmlWriterSettings();
		// The result is a single element with no declaration.
		settings.OmitXmlDeclaration = true;
		using (XmlWriter writer = XmlWriter.Create(sb, settings))
		{
			writer.WriteStartElement(StringLookup.fd(44290));
			writer.WriteElementString(StringLookup.fd(44367), creationTimeUTC.ToString(StringLookup.fd(44354)));
			writer.WriteElementString(StringLookup.fd(44330), ProductBox.Text);
			writer.WriteElementString(StringLookup.fd(44342), TextFormatter.lz.ToString());
			writer.WriteElementString(StringLookup.fd(44320), Assembly.GetExecutingAssembly().FullName);
			writer.WriteElementString(StringLookup.fd(44398), (CommentBox.Text == commentPlaceholder) ? "" : CommentBox.Text);
			writer.WriteElementString(StringLookup.fd(44186), txtErrorDetails.Text);
			writeDownloads(writer);
			writer.WriteEndElement();
		}
		return sb.ToString();
	}

	/// <summary>
	/// Writes one child element per grid row, checked or not. The element name comes from the
	/// second cell after removing a lookup substring. The third cell is included only when the
	/// check cell equals the lookup value, so unchecked rows produce empty elements.
	/// </summary>
	private void writeDownloads(XmlWriter xw)
	{
		string text;
		string text2;
		xw.WriteStartElement(StringLookup.fd(44176));
		foreach (DataGridViewRow row in DataGrid.Rows)
		{
			// After the removal, this text must be a valid XML element name, or the writer rejects
			// it.
			text = row.Cells[1].Value.ToString().Replace(StringLookup.fd(44163), "");
			text2 = "";
			if (row.Cells[0].Value.ToString() == StringLookup.fd(44161))
			{
				text2 = row.Cells[2].Value.ToString();
			}
			xw.WriteElementString(text, text2);
		}
		xw.WriteEndElement();
	}

	/// <summary>
	/// Clears the placeholder and hides the banner while the box has focus.
	/// </summary>
	private void CommentBox_Enter(object sender, EventArgs e)
	{
		if (CommentBox.Text == commentPlaceholder)
		{
			CommentBox.Text = "";
		}
		if (newVersionAvailable)
		{
			lblVersionCheck.Visible = false;
		}
	}

	private void CommentBox_Leave(object sender, EventArgs e)
	{
		// An empty box gets the placeholder back, so an untouched comment is still sent as empty.
		if (CommentBox.Text == "")
		{
			CommentBox.Text = commentPlaceholder;
		}
		if (newVersionAvailable)
		{
			lblVersionCheck.Visible = true;
		}
	}

	private void btnSend_Click(object sender, EventArgs e)
	{
		string messageContent = getMessageContent();
		// If sending fails, the form stays open and the comment is kept.
		if (sendMessage(messageContent))
		{
			Close();
		}
	}

	private void lblDownloadsTab_Click(object sender, EventArgs e)
	{
		// The grid and the details panel have the same location and size, so exactly one of them
		// is visible at a time.
		DataGrid.Visible = true;
		pnlDetails.Visible = false;
		lblDownloadsTab.ForeColor = Color.White;
		lblDownloadsTab.BackColor = TextFormatter.lu;
		lblDetailsTab.ForeColor = TextFormatter.lu;
		lblDetailsTab.BackColor = Color.White;
	}

	private void lblDetailsTab_Click(object sender, EventArgs e)
	{
		DataGrid.Visible = false;
		pnlDetails.Visible = true;
		lblDetailsTab.ForeColor = Color.White;
		lblDetailsTab.BackColor = TextFormatter.lu;
		lblDownloadsTab.ForeColor = TextFormatter.lu;
		lblDownloadsTab.BackColor = Color.White;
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
	/// btnCancel sits inside pnlDetails and is also the form's CancelButton, so Esc closes the form
	/// with DialogResult.Cancel.
	/// </summary>
	private void InitializeComponent()
	{
		DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
		btnSend = new Button();
		lblDetailsTab = new Label();
		lblVersionCheck = new Label();
		DataGrid = new DataGridView();
		Column1 = new DataGridViewCheckBoxColumn();
		Column2 = new DataGridViewTextBoxColumn();
		Column3 = new DataGridViewTextBoxColumn();
		ProductBox = new TextBox();
		CommentBox = new TextBox();
		lblDownloadsTab = new Label();
		txtErrorDetails = new RichTextBox();
		pnlDetails = new Panel();
		lblComment = new Label();
		lblProduct = new Label();
		pnlBottom = new Panel();
		btnCancel = new Button();
		((ISupportInitialize)DataGrid).BeginInit();
		pnlDetails.SuspendLayout();
		SuspendLayout();
		btnSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		btnSend.BackColor = SystemColors.Control;
		btnSend.FlatAppearance.BorderColor = Color.Black;
		btnSend.Font = new Font(StringLookup.fd(44221), ConstantReader.fj(5), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantReader.fh(48));
		btnSend.ForeColor = SystemColors.ControlText;
		btnSend.Location = new Point(ConstantReader.fh(191), ConstantReader.fh(192));
		btnSend.Margin = new Padding(2);
		btnSend.Name = StringLookup.fd(44200);
		btnSend.Size = new Size(ConstantReader.fh(87), ConstantReader.fh(92));
		btnSend.TabIndex = 0;
		btnSend.Text = StringLookup.fd(44192);
		btnSend.UseVisualStyleBackColor = false;
		btnSend.Click += btnSend_Click;
		lblDetailsTab.AutoSize = true;
		lblDetailsTab.BackColor = Color.FromArgb(0, ConstantReader.fh(19), ConstantReader.fh(20));
		lblDetailsTab.BorderStyle = BorderStyle.FixedSingle;
		lblDetailsTab.ForeColor = Color.White;
		lblDetailsTab.Location = new Point(ConstantReader.fh(83), ConstantReader.fh(83));
		lblDetailsTab.Margin = new Padding(2, 0, 2, 0);
		lblDetailsTab.Name = StringLookup.fd(44255);
		lblDetailsTab.Padding = new Padding(6, 3, 6, 3);
		lblDetailsTab.Size = new Size(ConstantReader.fh(94), ConstantReader.fh(13));
		lblDetailsTab.TabIndex = 2;
		lblDetailsTab.Text = StringLookup.fd(44244);
		lblDetailsTab.Click += lblDetailsTab_Click;
		lblVersionCheck.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
		lblVersionCheck.BackColor = Color.DarkRed;
		lblVersionCheck.BorderStyle = BorderStyle.FixedSingle;
		lblVersionCheck.Font = new Font(StringLookup.fd(44221), ConstantReader.fj(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantReader.fh(48));
		lblVersionCheck.ForeColor = Color.White;
		lblVersionCheck.Location = new Point(ConstantReader.fh(193), ConstantReader.fh(144));
		lblVersionCheck.Name = StringLookup.fd(44234);
		lblVersionCheck.Size = new Size(ConstantReader.fh(194), ConstantReader.fh(195));
		lblVersionCheck.TabIndex = 7;
		lblVersionCheck.Text = StringLookup.fd(44278);
		lblVersionCheck.TextAlign = (ContentAlignment)ConstantReader.fh(46);
		lblVersionCheck.Visible = false;
		DataGrid.AllowUserToAddRows = false;
		DataGrid.AllowUserToDeleteRows = false;
		DataGrid.AllowUserToResizeRows = false;
		DataGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		DataGrid.BackgroundColor = Color.White;
		DataGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
		dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
		dataGridViewCellStyle.BackColor = SystemColors.Control;
		dataGridViewCellStyle.Font = new Font(StringLookup.fd(44221), ConstantReader.fj(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantReader.fh(48));
		dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
		dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
		dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
		dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
		DataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
		DataGrid.ColumnHeadersHeight = ConstantReader.fh(155);
		DataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
		DataGrid.Columns.AddRange(new DataGridViewColumn[3] { Column1, Column2, Column3 });
		DataGrid.EnableHeadersVisualStyles = false;
		DataGrid.GridColor = Color.White;
		DataGrid.Location = new Point(ConstantReader.fh(83), ConstantReader.fh(46));
		DataGrid.Name = StringLookup.fd(44136);
		DataGrid.RowHeadersVisible = false;
		DataGrid.RowTemplate.Height = ConstantReader.fh(155);
		DataGrid.Size = new Size(ConstantReader.fh(196), ConstantReader.fh(197));
		DataGrid.TabIndex = 3;
		Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
		Column1.FalseValue = StringLookup.fd(44954);
		Column1.HeaderText = StringLookup.fd(44948);
		Column1.Name = StringLookup.fd(44948);
		Column1.Resizable = DataGridViewTriState.True;
		Column1.TrueValue = StringLookup.fd(44940);
		Column1.Width = ConstantReader.fh(115);
		Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
		Column2.HeaderText = StringLookup.fd(44942);
		Column2.Name = StringLookup.fd(44933);
		Column2.ReadOnly = true;
		Column2.Width = ConstantReader.fh(198);
		Column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		Column3.HeaderText = StringLookup.fd(44979);
		Column3.Name = StringLookup.fd(44969);
		Column3.ReadOnly = true;
		ProductBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		ProductBox.BorderStyle = BorderStyle.FixedSingle;
		ProductBox.Font = new Font(StringLookup.fd(44221), ConstantReader.fj(6), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantReader.fh(48));
		ProductBox.Location = new Point(ConstantReader.fh(193), ConstantReader.fh(199));
		ProductBox.Name = StringLookup.fd(45014);
		ProductBox.Size = new Size(ConstantReader.fh(200), ConstantReader.fh(149));
		ProductBox.TabIndex = 4;
		CommentBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
		CommentBox.BorderStyle = BorderStyle.FixedSingle;
		CommentBox.Font = new Font(StringLookup.fd(44221), ConstantReader.fj(0), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantReader.fh(48));
		CommentBox.Location = new Point(ConstantReader.fh(193), ConstantReader.fh(46));
		CommentBox.Margin = new Padding(2);
		CommentBox.Multiline = true;
		CommentBox.Name = StringLookup.fd(45001);
		CommentBox.Size = new Size(ConstantReader.fh(194), ConstantReader.fh(201));
		CommentBox.TabIndex = 2;
		CommentBox.Text = StringLookup.fd(45055);
		CommentBox.Enter += CommentBox_Enter;
		CommentBox.Leave += CommentBox_Leave;
		lblDownloadsTab.AutoSize = true;
		lblDownloadsTab.BackColor = Color.White;
		lblDownloadsTab.BorderStyle = BorderStyle.FixedSingle;
		lblDownloadsTab.ForeColor = Color.FromArgb(0, ConstantReader.fh(19), ConstantReader.fh(20));
		lblDownloadsTab.Location = new Point(ConstantReader.fh(117), ConstantReader.fh(83));
		lblDownloadsTab.Margin = new Padding(2, 0, 2, 0);
		lblDownloadsTab.Name = StringLookup.fd(44876);
		lblDownloadsTab.Padding = new Padding(6, 3, 6, 3);
		lblDownloadsTab.Size = new Size(ConstantReader.fh(120), ConstantReader.fh(13));
		lblDownloadsTab.TabIndex = ConstantReader.fh(83);
		lblDownloadsTab.Text = StringLookup.fd(44869);
		lblDownloadsTab.Click += lblDownloadsTab_Click;
		txtErrorDetails.BackColor = SystemColors.Window;
		txtErrorDetails.BorderStyle = BorderStyle.None;
		txtErrorDetails.DetectUrls = false;
		txtErrorDetails.Dock = DockStyle.Fill;
		txtErrorDetails.Font = new Font(StringLookup.fd(44918), ConstantReader.fj(4), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantReader.fh(48));
		txtErrorDetails.Location = new Point(0, 0);
		txtErrorDetails.Margin = new Padding(2);
		txtErrorDetails.Name = StringLookup.fd(44906);
		txtErrorDetails.ReadOnly = true;
		txtErrorDetails.Size = new Size(ConstantReader.fh(202), ConstantReader.fh(203));
		txtErrorDetails.TabIndex = 5;
		txtErrorDetails.Text = "";
		txtErrorDetails.WordWrap = false;
		pnlDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		pnlDetails.BackColor = Color.White;
		pnlDetails.BorderStyle = BorderStyle.FixedSingle;
		pnlDetails.Controls.Add(txtErrorDetails);
		pnlDetails.Controls.Add(btnCancel);
		pnlDetails.Location = new Point(ConstantReader.fh(83), ConstantReader.fh(46));
		pnlDetails.Margin = new Padding(2);
		pnlDetails.Name = StringLookup.fd(44701);
		pnlDetails.Size = new Size(ConstantReader.fh(196), ConstantReader.fh(197));
		pnlDetails.TabIndex = ConstantReader.fh(62);
		lblComment.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		lblComment.AutoSize = true;
		lblComment.BackColor = Color.FromArgb(0, ConstantReader.fh(19), ConstantReader.fh(20));
		lblComment.BorderStyle = BorderStyle.FixedSingle;
		lblComment.ForeColor = Color.White;
		lblComment.Location = new Point(ConstantReader.fh(193), ConstantReader.fh(83));
		lblComment.Margin = new Padding(2, 0, 2, 0);
		lblComment.Name = StringLookup.fd(44698);
		lblComment.Padding = new Padding(6, 3, 6, 3);
		lblComment.Size = new Size(ConstantReader.fh(204), ConstantReader.fh(13));
		lblComment.TabIndex = 15;
		lblComment.Text = StringLookup.fd(44691);
		lblProduct.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		lblProduct.AutoSize = true;
		lblProduct.BackColor = Color.FromArgb(0, ConstantReader.fh(19), ConstantReader.fh(20));
		lblProduct.BorderStyle = BorderStyle.FixedSingle;
		lblProduct.ForeColor = Color.White;
		lblProduct.Location = new Point(ConstantReader.fh(193), ConstantReader.fh(205));
		lblProduct.Margin = new Padding(2, 0, 2, 0);
		lblProduct.Name = StringLookup.fd(44673);
		lblProduct.Padding = new Padding(6, 3, 6, 3);
		lblProduct.Size = new Size(ConstantReader.fh(206), ConstantReader.fh(13));
		lblProduct.TabIndex = 16;
		lblProduct.Text = StringLookup.fd(44734);
		pnlBottom.BackColor = Color.FromArgb(0, ConstantReader.fh(19), ConstantReader.fh(20));
		pnlBottom.Dock = DockStyle.Bottom;
		pnlBottom.Location = new Point(0, ConstantReader.fh(207));
		pnlBottom.Margin = new Padding(2);
		pnlBottom.Name = StringLookup.fd(44722);
		pnlBottom.Size = new Size(ConstantReader.fh(208), 5);
		pnlBottom.TabIndex = ConstantReader.fh(209);
		btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		btnCancel.BackColor = SystemColors.Control;
		btnCancel.DialogResult = DialogResult.Cancel;
		btnCancel.FlatAppearance.BorderColor = Color.Black;
		btnCancel.Font = new Font(StringLookup.fd(44221), ConstantReader.fj(5), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantReader.fh(48));
		btnCancel.ForeColor = SystemColors.ControlText;
		btnCancel.Location = new Point(ConstantReader.fh(210), ConstantReader.fh(211));
		btnCancel.Margin = new Padding(2);
		btnCancel.Name = StringLookup.fd(44715);
		btnCancel.Size = new Size(ConstantReader.fh(212), ConstantReader.fh(14));
		btnCancel.TabIndex = ConstantReader.fh(14);
		btnCancel.TabStop = false;
		btnCancel.Text = StringLookup.fd(44706);
		btnCancel.UseVisualStyleBackColor = false;
		AutoScaleDimensions = new SizeF(ConstantReader.fj(1), ConstantReader.fj(2));
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = btnCancel;
		ClientSize = new Size(ConstantReader.fh(208), ConstantReader.fh(213));
		Controls.Add(pnlBottom);
		Controls.Add(lblProduct);
		Controls.Add(lblComment);
		Controls.Add(lblDownloadsTab);
		Controls.Add(lblDetailsTab);
		Controls.Add(ProductBox);
		Controls.Add(lblVersionCheck);
		Controls.Add(btnSend);
		Controls.Add(CommentBox);
		Controls.Add(pnlDetails);
		Controls.Add(DataGrid);
		Margin = new Padding(2);
		MinimumSize = new Size(ConstantReader.fh(214), ConstantReader.fh(179));
		Name = StringLookup.fd(44763);
		ShowIcon = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = StringLookup.fd(44747);
		TopMost = true;
		((ISupportInitialize)DataGrid).EndInit();
		pnlDetails.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}
}
