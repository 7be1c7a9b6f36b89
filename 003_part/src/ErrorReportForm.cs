/*
 * Shows an exception report in a dialog, lets the user add a name and a comment, and sends it all
 * as XML through ReportSender. The constructor fills the grid from AppResources.mc, builds the
 * text report from AppResources.l(ex) plus a filtered list of loaded assemblies, and then checks
 * for a newer version. The Send button builds the XML and closes the form only when sending
 * succeeds. commentPlaceholder is shared by the constructor, the focus handlers and the XML
 * builder, which all compare the comment text against it.
 */
using System;
using System.Collections.Generic;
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
	/// <summary>
	/// Taken once in UTC, so the window title and the XML DateTimeStamp show the same moment.
	/// </summary>
	private DateTime createdAt = DateTime.UtcNow;

	private string commentPlaceholder;

	/// <summary>
	/// Lets the comment box's focus handlers put the warning back only when the version check made
	/// it visible.
	/// </summary>
	private bool updateWarningShown;

	private IContainer components;

	private Button sendButton;

	private Label reportTabLabel;

	private Label warningLabel;

	protected DataGridView entryGrid;

	private DataGridViewCheckBoxColumn idColumn;

	private DataGridViewTextBoxColumn messageColumn;

	private DataGridViewTextBoxColumn detailColumn;

	protected TextBox contactTextBox;

	protected TextBox commentTextBox;

	private Label additionalLabel;

	private RichTextBox reportTextBox;

	private Panel reportPanel;

	private Label commentLabel;

	private Label contactLabel;

	private Panel accentPanel;

	private Button cancelButton;

	public ErrorReportForm(Exception ex)
		: this(ex, false)
	{
	}

	/// <summary>
	/// In view-only mode the report can be read but not sent, because the input controls and Send
	/// are hidden.
	/// </summary>
	public ErrorReportForm(Exception ex, bool viewOnly)
	{
		updateWarningShown = false;
		InitializeComponent();
		commentPlaceholder = "Опишите, что вы делали, когда возникла ошибка." + Environment.NewLine + "Эти сведения помогут найти её причину." + Environment.NewLine + "Укажите также, удаётся ли повторить ошибку." + Environment.NewLine + "Спасибо!";
		commentTextBox.Text = commentPlaceholder;
		contactTextBox.Text = AppResources.me;
		Text = Text + "\t" + createdAt.ToString("G");
		// These must run before the version check, because a failed download returns from the
		// constructor early.
		FillEntries();
		FillReport(ex);
		if (viewOnly)
		{
			commentLabel.Visible = false;
			commentTextBox.Visible = false;
			contactLabel.Visible = false;
			warningLabel.Visible = false;
			contactTextBox.Visible = false;
			sendButton.Visible = false;
		}
		try
		{
			string latestVersion = "";
			// Any result other than Succeeded leaves the warning hidden, as set in
			// InitializeComponent.
			if (ReportSender.Instance.DownloadText(out latestVersion) != ReportSender.SendResult.Succeeded)
			{
				return;
			}
			// A malformed version string throws here, and the catch below keeps the warning
			// hidden.
			Version available = new Version(latestVersion);
			Version installed = typeof(ErrorReportForm).Assembly.GetName().Version;
			if (installed < available)
			{
				warningLabel.Text = "Доступна более новая версия модуля расширения." + Environment.NewLine + Environment.NewLine + "Установленная версия: " + ((installed == null) ? null : installed.ToString()) + Environment.NewLine + "Новая версия: " + ((available == null) ? null : available.ToString()) + Environment.NewLine + Environment.NewLine + "Для обновления модуля перезапустите SSMS и повторите попытку отправки ошибки.";
				warningLabel.Visible = true;
				updateWarningShown = true;
			}
		}
		catch
		{
			warningLabel.Visible = false;
			updateWarningShown = false;
		}
	}

	private void FillEntries()
	{
		// Cells are added in column order: HelpText goes to the check-box column (Cells[0]),
		// Message to Cells[1] and MessageDetail to Cells[2], which is the order WriteEntries reads
		// back.
		foreach (DataRow current in AppResources.mc.Rows)
		{
			entryGrid.Rows.Add(new object[3]
			{
				current["HelpText"].ToString(),
				current["Message"].ToString(),
				current["MessageDetail"].ToString()
			});
		}
	}

	private void FillReport(Exception ex)
	{
		FileVersionInfo versionInfo = null;
		StringBuilder stringBuilder = new StringBuilder(512);
		stringBuilder.Append(AppResources.l(ex));
		stringBuilder.AppendLine("Список загруженных компонентов:");
		// Assemblies are sorted by full name so the list comes out in a stable order.
		foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().OrderBy((Assembly item) => item.FullName))
		{
			try
			{
				// Assemblies with no file location are skipped, including any whose Location
				// throws, because FileVersionInfo below needs a path.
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
				AssemblyCompanyAttribute companyAttribute = Attribute.GetCustomAttribute(assembly, typeof(AssemblyCompanyAttribute), false) as AssemblyCompanyAttribute;
				// Assemblies whose company attribute contains "GARVEBEX" are left out of the list.
				// Errors while reading the attribute are ignored, and the assembly then falls
				// through to the name filter.
				if (companyAttribute != null && companyAttribute.Company != null && companyAttribute.Company.ToUpper().Contains("GARVEBEX"))
				{
					continue;
				}
			}
			catch
			{
			}
			AssemblyName assemblyName = assembly.GetName();
			// Only assemblies whose full name contains one of these markers are listed, or whose
			// simple name is exactly HELPERLIB, compared case-insensitively through ToUpper. For
			// example, "My.Plugin.Core" becomes "MY.PLUGIN.CORE", matches "PLUGIN" and is listed.
			if (!assemblyName.FullName.ToUpper().Contains("GARVEBEX") && !assemblyName.FullName.ToUpper().Contains("PLUGIN") && !assemblyName.FullName.ToUpper().Contains("TRANSACT") && !assemblyName.FullName.ToUpper().Contains("SQLPACK") && !(assemblyName.Name.ToUpper() == "HELPERLIB"))
			{
				continue;
			}
			stringBuilder.AppendLine(assemblyName.Name).Append("  ").AppendLine(assemblyName.FullName);
			versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
			stringBuilder.Append("  Файл:\t").Append(versionInfo.FileName).AppendLine()
				.Append("  Версия:\t")
				.Append(versionInfo.FileVersion)
				.AppendLine()
				.AppendLine();
		}
		reportTextBox.Text = stringBuilder.ToString();
	}

	/// <summary>
	/// Returns true only on Succeeded; every other result, and any exception, shows a message box
	/// and returns false so the form stays open for a retry.
	/// </summary>
	private bool SendReport(string report)
	{
		try
		{
			ReportSender.SendResult result = ReportSender.Instance.SubmitReport(report);
			switch (result)
			{
			case ReportSender.SendResult.Succeeded:
				MessageBox.Show("Ваше сообщение об ошибке отправлено. Спасибо!", "Сообщение об ошибке", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return true;
			case ReportSender.SendResult.Failed:
				MessageBox.Show("Вам просто повезло! Нет никакой ошибки!", "Сообщение об ошибке", MessageBoxButtons.OK, MessageBoxIcon.Error);
				break;
			default:
				MessageBox.Show("Простите, при отправке сообщения возникли проблемы. Возможно из-за отсутствия интернета.\r\nПопробуйте позже.", "Сообщение об ошибке", MessageBoxButtons.OK, MessageBoxIcon.Error);
				break;
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show("Ошибка при отправке сообщения об ошибке." + Environment.NewLine + "Вероятно нет доступа в интернет.\r\nТекст ошибки: " + ex.Message, "Сообщение об ошибке", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		return false;
	}

	private string BuildReportXml()
	{
		StringBuilder stringBuilder = new StringBuilder();
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.OmitXmlDeclaration = true;
		using (XmlWriter writer = XmlWriter.Create(stringBuilder, settings))
		{
			writer.WriteStartElement("SSMS-Error");
			// The "R" format gives an RFC 1123 time that is independent of culture; createdAt is
			// already UTC, as that format expects.
			writer.WriteElementString("DateTimeStamp", createdAt.ToString("R"));
			writer.WriteElementString("UserName", contactTextBox.Text);
			writer.WriteElementString("ClientId", AppResources.mf.ToString());
			writer.WriteElementString("Assembly", Assembly.GetExecutingAssembly().FullName);
			// A comment box still showing the placeholder is sent as an empty string.
			writer.WriteElementString("YourEmail", (!(commentTextBox.Text == commentPlaceholder)) ? commentTextBox.Text : "");
			writer.WriteElementString("MoreData", reportTextBox.Text);
			WriteEntries(writer);
			writer.WriteEndElement();
		}
		return stringBuilder.ToString();
	}

	private void WriteEntries(XmlWriter writer)
	{
		string elementName = null;
		string elementValue = null;
		writer.WriteStartElement("Errors");
		foreach (DataGridViewRow row in entryGrid.Rows)
		{
			// The element name comes from the Message cell with the "@#ADDITIONAL" marker removed.
			// The element is left empty unless the first cell holds the module-id marker, in which
			// case the detail text is written.
			elementName = row.Cells[1].Value.ToString().Replace("@#ADDITIONAL", "");
			elementValue = "";
			if (row.Cells[0].Value.ToString() == "ИдМодуля")
			{
				elementValue = row.Cells[2].Value.ToString();
			}
			writer.WriteElementString(elementName, elementValue);
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Clears the placeholder so the user types into an empty box. The warning is hidden while the
	/// box has focus, since the warning label's bounds overlap the comment box.
	/// </summary>
	private void commentTextBox_Enter(object sender, EventArgs e)
	{
		if (commentTextBox.Text == commentPlaceholder)
		{
			commentTextBox.Text = "";
		}
		if (updateWarningShown)
		{
			warningLabel.Visible = false;
		}
	}

	/// <summary>
	/// Puts the placeholder back when the box is left empty and shows the warning again if the
	/// version check raised it.
	/// </summary>
	private void commentTextBox_Leave(object sender, EventArgs e)
	{
		if (commentTextBox.Text == "")
		{
			commentTextBox.Text = commentPlaceholder;
		}
		if (updateWarningShown)
		{
			warningLabel.Visible = true;
		}
	}

	private void sendButton_Click(object sender, EventArgs e)
	{
		if (SendReport(BuildReportXml()))
		{
			Close();
		}
	}

	/// <summary>
	/// The grid and the report panel share the same location and size, so the two tab labels switch
	/// between them and swap colours to mark which one is selected.
	/// </summary>
	private void additionalLabel_Click(object sender, EventArgs e)
	{
		entryGrid.Visible = true;
		reportPanel.Visible = false;
		additionalLabel.ForeColor = Color.White;
		additionalLabel.BackColor = AppResources.ma;
		reportTabLabel.ForeColor = AppResources.ma;
		reportTabLabel.BackColor = Color.White;
	}

	private void reportTabLabel_Click(object sender, EventArgs e)
	{
		entryGrid.Visible = false;
		reportPanel.Visible = true;
		reportTabLabel.ForeColor = Color.White;
		reportTabLabel.BackColor = AppResources.ma;
		additionalLabel.ForeColor = AppResources.ma;
		additionalLabel.BackColor = Color.White;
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
	/// cancelButton has DialogResult.Cancel and is the form's CancelButton, so Escape closes the
	/// dialog. The grid is wrapped in BeginInit/EndInit and layout is suspended until all the
	/// properties are set.
	/// </summary>
	private void InitializeComponent()
	{
		DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
		sendButton = new Button();
		reportTabLabel = new Label();
		warningLabel = new Label();
		entryGrid = new DataGridView();
		idColumn = new DataGridViewCheckBoxColumn();
		messageColumn = new DataGridViewTextBoxColumn();
		detailColumn = new DataGridViewTextBoxColumn();
		contactTextBox = new TextBox();
		commentTextBox = new TextBox();
		additionalLabel = new Label();
		reportTextBox = new RichTextBox();
		reportPanel = new Panel();
		commentLabel = new Label();
		contactLabel = new Label();
		accentPanel = new Panel();
		cancelButton = new Button();
		((ISupportInitialize)entryGrid).BeginInit();
		reportPanel.SuspendLayout();
		SuspendLayout();
		sendButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		sendButton.BackColor = SystemColors.Control;
		sendButton.FlatAppearance.BorderColor = Color.Black;
		sendButton.Font = new Font("Consolas", 3.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
		sendButton.ForeColor = SystemColors.ControlText;
		sendButton.Location = new Point(120, 121);
		sendButton.Margin = new Padding(2);
		sendButton.Name = "bSend";
		sendButton.Size = new Size(115, 122);
		sendButton.TabIndex = 0;
		sendButton.Text = "&Отправить";
		sendButton.UseVisualStyleBackColor = false;
		sendButton.Click += sendButton_Click;
		reportTabLabel.AutoSize = true;
		reportTabLabel.BackColor = Color.FromArgb(0, 19, 20);
		reportTabLabel.BorderStyle = BorderStyle.FixedSingle;
		reportTabLabel.ForeColor = Color.White;
		reportTabLabel.Location = new Point(35, 35);
		reportTabLabel.Margin = new Padding(2, 0, 2, 0);
		reportTabLabel.Name = "Label3";
		reportTabLabel.Padding = new Padding(6, 3, 6, 3);
		reportTabLabel.Size = new Size(124, 13);
		reportTabLabel.TabIndex = 2;
		reportTabLabel.Text = "Показать запрос целиком";
		reportTabLabel.Click += reportTabLabel_Click;
		warningLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
		warningLabel.BackColor = Color.DarkRed;
		warningLabel.BorderStyle = BorderStyle.FixedSingle;
		warningLabel.Font = new Font("Consolas", 3.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
		warningLabel.ForeColor = Color.White;
		warningLabel.Location = new Point(120, 94);
		warningLabel.Name = "lWarning";
		warningLabel.Size = new Size(131, 132);
		warningLabel.TabIndex = 7;
		warningLabel.Text = "Некоторые повторные попытки не увенчались успехом";
		warningLabel.TextAlign = ContentAlignment.MiddleCenter;
		warningLabel.Visible = false;
		entryGrid.AllowUserToAddRows = false;
		entryGrid.AllowUserToDeleteRows = false;
		entryGrid.AllowUserToResizeRows = false;
		entryGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		entryGrid.BackgroundColor = Color.White;
		entryGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
		headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
		headerStyle.BackColor = SystemColors.Control;
		headerStyle.Font = new Font("Consolas", 3.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
		headerStyle.ForeColor = SystemColors.WindowText;
		headerStyle.SelectionBackColor = SystemColors.Highlight;
		headerStyle.SelectionForeColor = SystemColors.HighlightText;
		headerStyle.WrapMode = DataGridViewTriState.True;
		entryGrid.ColumnHeadersDefaultCellStyle = headerStyle;
		entryGrid.ColumnHeadersHeight = 30;
		entryGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
		entryGrid.Columns.AddRange(new DataGridViewColumn[3] { idColumn, messageColumn, detailColumn });
		entryGrid.EnableHeadersVisualStyles = false;
		entryGrid.GridColor = Color.White;
		entryGrid.Location = new Point(35, 50);
		entryGrid.Name = "dgDetailedDebugInfo";
		entryGrid.RowHeadersVisible = false;
		entryGrid.RowTemplate.Height = 30;
		entryGrid.Size = new Size(131, 132);
		entryGrid.TabIndex = 3;
		idColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
		idColumn.FalseValue = "1";
		idColumn.HeaderText = "Ид";
		idColumn.Name = "Ид";
		idColumn.Resizable = DataGridViewTriState.True;
		idColumn.TrueValue = "0";
		idColumn.Width = 67;
		messageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
		messageColumn.HeaderText = "Сообщение";
		messageColumn.Name = "Message";
		messageColumn.ReadOnly = true;
		messageColumn.Width = 72;
		detailColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		detailColumn.HeaderText = "Детальная Информация";
		detailColumn.Name = "MessageDetail";
		detailColumn.ReadOnly = true;
		contactTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		contactTextBox.BorderStyle = BorderStyle.FixedSingle;
		contactTextBox.Font = new Font("Consolas", 4.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
		contactTextBox.Location = new Point(120, 134);
		contactTextBox.Name = "edContact";
		contactTextBox.Size = new Size(133, 98);
		contactTextBox.TabIndex = 4;
		commentTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
		commentTextBox.BorderStyle = BorderStyle.FixedSingle;
		commentTextBox.Font = new Font("Consolas", 3f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
		commentTextBox.Location = new Point(120, 50);
		commentTextBox.Margin = new Padding(2);
		commentTextBox.Multiline = true;
		commentTextBox.Name = "tbEmail";
		commentTextBox.Size = new Size(131, 132);
		commentTextBox.TabIndex = 2;
		commentTextBox.Text = "Введите Ваш Почтовый Ящик";
		commentTextBox.Enter += commentTextBox_Enter;
		commentTextBox.Leave += commentTextBox_Leave;
		additionalLabel.AutoSize = true;
		additionalLabel.BackColor = Color.White;
		additionalLabel.BorderStyle = BorderStyle.FixedSingle;
		additionalLabel.ForeColor = Color.FromArgb(0, 19, 20);
		additionalLabel.Location = new Point(65, 35);
		additionalLabel.Margin = new Padding(2, 0, 2, 0);
		additionalLabel.Name = "Label2";
		additionalLabel.Padding = new Padding(6, 3, 6, 3);
		additionalLabel.Size = new Size(90, 13);
		additionalLabel.TabIndex = 35;
		additionalLabel.Text = "Дополнительно";
		additionalLabel.Click += additionalLabel_Click;
		reportTextBox.BackColor = SystemColors.Window;
		reportTextBox.BorderStyle = BorderStyle.None;
		reportTextBox.DetectUrls = false;
		reportTextBox.Dock = DockStyle.Fill;
		reportTextBox.Font = new Font("Microsoft Sans Serif", 4f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
		reportTextBox.Location = new Point(0, 0);
		reportTextBox.Margin = new Padding(2);
		reportTextBox.Name = "richTextBox1";
		reportTextBox.ReadOnly = true;
		reportTextBox.Size = new Size(135, 242);
		reportTextBox.TabIndex = 9;
		reportTextBox.Text = "";
		reportTextBox.WordWrap = false;
		reportPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		reportPanel.BackColor = Color.White;
		reportPanel.BorderStyle = BorderStyle.FixedSingle;
		reportPanel.Controls.Add(reportTextBox);
		reportPanel.Controls.Add(cancelButton);
		reportPanel.Location = new Point(35, 50);
		reportPanel.Margin = new Padding(2);
		reportPanel.Name = "pContainer";
		reportPanel.Size = new Size(131, 132);
		reportPanel.TabIndex = 76;
		commentLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		commentLabel.AutoSize = true;
		commentLabel.BackColor = Color.FromArgb(0, 19, 20);
		commentLabel.BorderStyle = BorderStyle.FixedSingle;
		commentLabel.ForeColor = Color.White;
		commentLabel.Location = new Point(120, 35);
		commentLabel.Margin = new Padding(2, 0, 2, 0);
		commentLabel.Name = "Label4";
		commentLabel.Padding = new Padding(6, 3, 6, 3);
		commentLabel.Size = new Size(130, 13);
		commentLabel.TabIndex = 15;
		commentLabel.Text = "Ваш Почтовый Ящик";
		contactLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		contactLabel.AutoSize = true;
		contactLabel.BackColor = Color.FromArgb(0, 19, 20);
		contactLabel.BorderStyle = BorderStyle.FixedSingle;
		contactLabel.ForeColor = Color.White;
		contactLabel.Location = new Point(120, 121);
		contactLabel.Margin = new Padding(2, 0, 2, 0);
		contactLabel.Name = "Label1";
		contactLabel.Padding = new Padding(6, 3, 6, 3);
		contactLabel.Size = new Size(74, 13);
		contactLabel.TabIndex = 16;
		contactLabel.Text = "Ваше имя или псевдоним";
		accentPanel.BackColor = Color.FromArgb(0, 19, 20);
		accentPanel.Dock = DockStyle.Bottom;
		accentPanel.Location = new Point(0, 124);
		accentPanel.Margin = new Padding(2);
		accentPanel.Name = "pAccent";
		accentPanel.Size = new Size(131, 5);
		accentPanel.TabIndex = 190;
		cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		cancelButton.BackColor = SystemColors.Control;
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.FlatAppearance.BorderColor = Color.Black;
		cancelButton.Font = new Font("Consolas", 3.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
		cancelButton.ForeColor = SystemColors.ControlText;
		cancelButton.Location = new Point(130, 127);
		cancelButton.Margin = new Padding(2);
		cancelButton.Name = "bCancel";
		cancelButton.Size = new Size(131, 14);
		cancelButton.TabIndex = 14;
		cancelButton.TabStop = false;
		cancelButton.Text = "Отменить";
		cancelButton.UseVisualStyleBackColor = false;
		AutoScaleDimensions = new SizeF(4f, 8f);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = cancelButton;
		ClientSize = new Size(131, 137);
		Controls.Add(accentPanel);
		Controls.Add(contactLabel);
		Controls.Add(commentLabel);
		Controls.Add(additionalLabel);
		Controls.Add(reportTabLabel);
		Controls.Add(contactTextBox);
		Controls.Add(warningLabel);
		Controls.Add(sendButton);
		Controls.Add(commentTextBox);
		Controls.Add(reportPanel);
		Controls.Add(entryGrid);
		Margin = new Padding(2);
		MinimumSize = new Size(137, 109);
		Name = "ErrorFormB11";
		ShowIcon = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "Сообщить об ошибке";
		TopMost = true;
		((ISupportInitialize)entryGrid).EndInit();
		reportPanel.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}
}
