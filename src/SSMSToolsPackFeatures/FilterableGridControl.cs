using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

[ComVisible(true)]
public partial class FilterableGridControl : UserControl
{
	/// <summary>
	/// Global object used to lock the current control.
	/// </summary>
	private object lockObject = new object();

	/// <summary>
	/// Variable таблица результатов
	/// </summary>
	private DataTable resultTable;

	/// <summary>
	/// idЗадачи
	/// </summary>
	private int taskId;

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private IContainer components;

	/// <summary>
	/// Поле для вывода результата
	/// </summary>
	private DataGridView resultGrid;

	/// <summary>
	/// Поле для поиска
	/// </summary>
	private TextBox searchTextBox;

	/// <summary>
	/// Надпись о количестве записей
	/// </summary>
	private Label countLabel;

	private Panel searchPanel;

	#region Инициализация контрола и закрытие

	/// <summary>
	/// Конструктор
	/// </summary>
	public FilterableGridControl()
	{
		InitializeComponent();

		resultTable = new DataTable();
		resultTable.Columns.Add(StringTable.fh(31228), typeof(string));
		resultTable.Columns.Add(StringTable.fh(31233), typeof(string));
		resultTable.Columns.Add("TimeStarted", typeof(string));
		resultTable.Columns.Add(StringTable.fh(31238), typeof(string));
		resultTable.Columns.Add(StringTable.fh(31245), typeof(int));
		// Binding to DefaultView lets Search change RowFilter without touching the table.
		resultGrid.DataSource = resultTable.DefaultView;
		resultGrid.Columns[StringTable.fh(31249)].Visible = false;
		resultGrid.Columns[StringTable.fh(31255)].Visible = false;
	}	// public FilterableGridControl
	#endregion

	public static string Caption
	{
		get
		{
			return StringTable.fh(31561);
		}
	}

	private string GetFilter()
	{
		return StringTable.fh(30754) + taskId.ToString();
	}	// private string GetFilter()

	/// <summary>
	/// Получает представление DataView
	/// </summary>
	private DataView GetView()
	{
		return resultGrid.DataSource as DataView;
	}	// private DataView GetView()

	/// <summary>
	/// Обработчик события поиска
	/// </summary>
	private void Find(object sender, KeyEventArgs e)
	{
		// Runs on every KeyUp, so the filter is rebuilt per keystroke.
		Search((sender as TextBox).Text);
	}	// private void Find( object sender, KeyEventArgs e )

	/// <summary>
	/// Ищет информацию
	/// </summary>
	private void Search(string searchText)
	{
		// Ошибка при закрытии, т.к. таблица еще не создана
		if (GetView() == null)
			return;

		// Empty text resets to the task filter alone, showing all rows for this task.
		if (searchText == "")
		{
			GetView().RowFilter = GetFilter();
			countLabel.Text = StringTable.fh(30760) + GetView().Count;
			return;
		}

		// User text is escaped before it is joined into the RowFilter expression, since raw quotes
		// or wildcard characters would break or change the expression.
		searchText = SqlHistoryFeature.EscapeSpecialCharacters(searchText);

		// Every filter starts with the task filter, so a search only narrows rows of the current
		// taskId.
		GetView().RowFilter = GetFilter() + StringTable.fh(30791) + searchText + StringTable.fh(30815) + searchText + StringTable.fh(30838);

		countLabel.Text = StringTable.fh(30769) + GetView().Count;
	}	// private void Search( string searchText )

	/// <summary>
	/// Добавляет информацию из запроса в DataGridView
	/// </summary>
	/// <param name="entry">Информация о запросе</param>
	public void AddRow(ActionLogEntry entry)
	{
		// Rows may be added from outside the UI handler; the lock serializes adds into
		// resultTable.
		lock (lockObject)
		{
			// Row values go in column order: full text, possibly shortened display text, the
			// entry's a formatted, colour plus b packed in one string, then taskId for the view
			// filter.
			resultTable.Rows.Add(
				entry.c,
				entry.c.Length > IntConstants.fl(194) ? entry.c.Substring(0, Math.Min(IntConstants.fl(194), entry.c.Length)) + Environment.NewLine + StringTable.fh(30842) : entry.c,
				entry.a.ToString(StringTable.fh(30846)),
				entry.f.ToArgb().ToString() + StringTable.fh(31126) + entry.b,
				taskId
			);

			// Если есть строчки, то заново скроллит страницу
			if (resultGrid.Rows.Count > 0)
			{
				resultGrid.Columns[StringTable.fh(31131)].Visible = false;
				// Selecting the first row's second cell scrolls the grid back to the top.
				resultGrid[1, 0].Selected = true;
			}
		}	// lock( lockObject )
	}	// public void AddRow(ActionLogEntry entry)

	/// <summary>
	/// Добавляет форматирование к ячейке с цветом записи
	/// </summary>
	private void DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
	{
		if (e.ColumnIndex == 3)
		{
			string[] parts;

			var cell = (sender as DataGridView)[e.ColumnIndex, e.RowIndex];

			// The colour column holds "ARGB integer, separator, tooltip text" as one string,
			// written by AddRow; only a two-part split is painted, so a separator inside the
			// tooltip text leaves the cell as plain text.
			parts = cell.Value.ToString().Split(new string[] { StringTable.fh(31137) }, StringSplitOptions.None);
			if (parts.Length == 2)
			{
				e.FormattingApplied = true;
				cell.ToolTipText = parts[1];
				// Convert.ToInt32 throws on a first part that is not an integer; AddRow always
				// writes ToArgb() there.
				e.CellStyle.BackColor = Color.FromArgb(Convert.ToInt32(parts[0]));
				// Blanking the value shows only the background colour; FormattingApplied stops the
				// grid converting the raw string itself.
				e.Value = "";
			}
		}
	}  // private void DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)

	#region  Dispose закрытие ресурсов под контролом

	/// <summary>
	/// Overrides dispose to clean up the component list.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}
	#endregion

	private void InitializeComponent()
	{
		resultGrid = new DataGridView();
		searchTextBox = new TextBox();
		countLabel = new Label();
		searchPanel = new Panel();
		((ISupportInitialize)resultGrid).BeginInit();
		searchPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// resultGrid
		// 
		resultGrid.AllowUserToAddRows = false;
		resultGrid.AllowUserToDeleteRows = false;
		resultGrid.BackgroundColor = Color.White;
		resultGrid.BorderStyle = BorderStyle.None;
		resultGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		resultGrid.Dock = DockStyle.Fill;
		resultGrid.Location = new Point(0, IntConstants.fl(38));
		resultGrid.MultiSelect = false;
		resultGrid.Name = StringTable.fh(31199);
		resultGrid.ReadOnly = true;
		resultGrid.RowHeadersVisible = false;
		resultGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
		resultGrid.Size = new Size(IntConstants.fl(195), IntConstants.fl(196));
		resultGrid.TabIndex = 3;
		resultGrid.CellFormatting += new DataGridViewCellFormattingEventHandler(this.DataGridView_CellFormatting);
		// 
		// searchTextBox
		// 
		searchTextBox.BackColor = SystemColors.Window;
		searchTextBox.Dock = DockStyle.Fill;
		searchTextBox.Location = new Point(0, 0);
		searchTextBox.Name = StringTable.fh(31142);
		searchTextBox.Size = new Size(IntConstants.fl(197), IntConstants.fl(38));
		searchTextBox.TabIndex = 4;
		searchTextBox.KeyUp += new KeyEventHandler(this.Find);
		// 
		// countLabel
		// 
		countLabel.BackColor = Color.White;
		countLabel.Dock = DockStyle.Right;
		countLabel.Font = new Font(StringTable.fh(31156), IntConstants.fn(4), FontStyle.Regular, GraphicsUnit.Point, (byte)IntConstants.fl(50));
		countLabel.ForeColor = Color.FromArgb(0, IntConstants.fl(102), IntConstants.fl(103));
		countLabel.Location = new Point(IntConstants.fl(197), 0);
		countLabel.Name = StringTable.fh(31184);
		countLabel.Size = new Size(IntConstants.fl(198), IntConstants.fl(38));
		countLabel.TabIndex = 5;
		countLabel.Text = StringTable.fh(31148);
		countLabel.TextAlign = (ContentAlignment)IntConstants.fl(32);
		// 
		// searchPanel
		// 
		searchPanel.Controls.Add(searchTextBox);
		searchPanel.Controls.Add(countLabel);
		searchPanel.Dock = DockStyle.Top;
		searchPanel.Location = new Point(0, 0);
		searchPanel.Name = StringTable.fh(31183);
		searchPanel.Size = new Size(IntConstants.fl(195), IntConstants.fl(38));
		searchPanel.TabIndex = 6;
		// 
		// FilterableGridControl
		// 
		this.AutoScaleDimensions = new SizeF(IntConstants.fn(2), IntConstants.fn(3));
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(resultGrid);
		this.Controls.Add(searchPanel);
		this.Name = StringTable.fh(31214);
		this.Size = new Size(IntConstants.fl(195), IntConstants.fl(199));
		((ISupportInitialize)resultGrid).EndInit();
		searchPanel.ResumeLayout(false);
		searchPanel.PerformLayout();
		this.ResumeLayout(false);
	}
}
