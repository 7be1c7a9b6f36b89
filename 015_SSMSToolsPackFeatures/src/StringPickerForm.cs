/*
 * Shows a borderless dialog that lets the user pick one string from a list, filtering it as they
 * type in a search box. The constructor sizes the width from the longest string, and each reload
 * of the grid sets the height from its row count. Enter, a double-click or the button stores the
 * selected row and closes with OK, after which GetSelectedText returns it. Escape closes with
 * Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

sealed class StringPickerForm : System.Windows.Forms.Form
{
	#region Constructor
	public StringPickerForm( System.Collections.Generic.IList<string> tables, string tabla )
	{
		this.listaTablas = tables;
		this.tablaElegida = tabla;
		
		this.InitializeComponent();

		Graphics g = this.CreateGraphics();

		using ( Graphics graphics = g )
		{
			// Finds the longest string, with ties going to the later one. An empty list leaves the
			// empty seed, so only the 25-pixel margin counts.
			var mayor = listaTablas.Aggregate( "" , ( x, y ) => x.Length <= y.Length ? y : x );
			var tamano = graphics.MeasureString( mayor, this.tablaPicklist.DefaultCellStyle.Font );

			// For example, a 300-pixel string gives 325, while anything over 575 is capped at 600.
			this.Width = Math.Min( Convert.ToInt32( tamano.Width ) + 25, 600 );
		}

		this.cargarTablas( listaTablas );
	}
	#endregion

	#region Methods
	public string GetSelectedText()
	{
		return this.tablaSeleccionada;
	}
	private void setTablaSeleccionada( string tablaSeleccionada )
	{
		this.tablaSeleccionada = tablaSeleccionada;
	}

	private void cargarTablas( System.Collections.Generic.IList<string> tables )
	{
		this.tablaPicklist.Rows.Clear();

		if( tables.Count > 0 )
		{
			foreach( var current in ((IEnumerable<string>)tables) )
			{
				DataGridViewCell dataGridViewCell = this.tablaPicklist.Rows[this.tablaPicklist.Rows.Add()].Cells[0];

				dataGridViewCell.Value = current;

				if( current == this.tablaElegida )
				{
					dataGridViewCell.Style.BackColor = Color.FromArgb( 255, 255, 255 );
				}
			}
			// Clears the current cell so no row looks chosen. When only one row matches, the next
			// step selects it so Enter picks it at once.
			this.tablaPicklist.CurrentCell = null;

			if( tables.Count == 1 )
			{
				tablaPicklist.Rows[0].Selected = true;
			}
		}

		// The height is 22 per row plus 186, so 3 rows give 252; from 19 rows on it is capped at
		// 600.
		this.Height = Math.Min( tablaPicklist.RowTemplate.Height * tablaPicklist.Rows.Count + 150 + 35 + 1 , 600);
	}
	#endregion

	#region Events
	private void Form_MouseDown( object sender, MouseEventArgs e )
	{
		if( e.Button == MouseButtons.Left )
		{
			Dyad.e();
			Dyad.c(this.Handle, 161, 2, 0);
		}
	}
	private void TableSearchBar_TextChanged( object sender, System.EventArgs e )
	{
		System.Collections.Generic.List<string> list = null;
		string text = ((TextBox)sender).Text.ToLower();
		// Filters the full original list each time, by a substring match that ignores case, so an
		// empty search restores every entry.
		list = (from x in this.listaTablas where x.ToLower().Contains(text) select x).ToList<string>();
		this.cargarTablas( list );
	}
	private void TableSearchBar_KeyDown(object sender, KeyEventArgs e)
	{
		if( e.KeyCode == Keys.Up || e.KeyCode == Keys.Tab || e.KeyCode == Keys.Right || e.KeyCode == Keys.Down )
		{
			string text = "";

			if( e.KeyCode == Keys.Right ) {
				text = "{RIGHT}";
			} else if( e.KeyCode == Keys.Down ) {
				text = "{DOWN}";
			} else if( e.KeyCode == Keys.Up ) {
				text = "{UP}"; 
			} else if( e.KeyCode == Keys.Tab ) {
				text = "{TAB}";
			}

			// Navigation keys go to the grid only when it has a current cell. Focus then returns
			// to the search box so typing continues.
			bool gridSelectFocus = tablaPicklist.CurrentCell != null;
			this.tablaPicklist.Focus();

			if( gridSelectFocus ) {
				System.Windows.Forms.SendKeys.SendWait(text);
			}

			((TextBox)sender).Focus();
			e.Handled = true;
			return;
		}
		this.AccionSeleccionarTabla(e);
	}
	private void AccionSeleccionarTabla( System.Windows.Forms.KeyEventArgs e )
	{
		// The selection is recorded only when exactly one row is selected; otherwise the earlier
		// value, or null, stays.
		if ( tablaPicklist.SelectedRows.Count == 1 )
		{
			this.setTablaSeleccionada( tablaPicklist.SelectedRows[0].Cells[0].Value.ToString() );
		}

		if ( e.KeyCode == Keys.Enter || e.KeyCode == Keys.Enter )
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
	private void Form_Shown( object sender , System.EventArgs e)
	{
		this.tablaPicklist.CurrentCell = null;
		this.TableSearchBar.Focus();
	}
	private void SelectButton_Click( object sender, System.EventArgs e )
	{
		// Passes a synthetic Enter so clicking behaves like pressing Enter.
		this.AccionSeleccionarTabla( new System.Windows.Forms.KeyEventArgs( Keys.Enter ) );
	}
	private void AlterTableContainerForm_KeyUp( object sender, System.Windows.Forms.KeyEventArgs e )
	{
		if( e.KeyCode == Keys.Escape )
		{
			this.DialogResult = DialogResult.Cancel; 
			this.Close();
		}
	}
	private void TableList_CellDoubleClick( object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
	{
		this.AccionSeleccionarTabla( new System.Windows.Forms.KeyEventArgs( Keys.Enter ) );
	}
	private void TableList_KeyUp( object sender , System.Windows.Forms.KeyEventArgs e)
	{
		this.AccionSeleccionarTabla( e );
	}
	#endregion

	#region Dispose
	protected override void Dispose(bool disposing)
	{
		if (disposing && (this.components != null))
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
	#endregion

	#region Inicializar

	/// <summary>
	/// KeyPreview lets the form's KeyUp see Escape while a child control has focus.
	/// </summary>
	private void InitializeComponent()
	{
		this.formContainer = new System.Windows.Forms.Panel();
		this.tablaPicklist = new System.Windows.Forms.DataGridView();
		this.tablaColumna = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.formBuscarTablaAlter = new System.Windows.Forms.Panel();
		this.TableSearchBar = new System.Windows.Forms.TextBox();
		this.SelectButton = new System.Windows.Forms.Button();
		this.barraVerdeFondo = new System.Windows.Forms.Panel();
		this.formContainer.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.tablaPicklist)).BeginInit();
		this.formBuscarTablaAlter.SuspendLayout();
		this.SuspendLayout();
		// 
		// formContainer
		// 
		this.formContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.formContainer.Controls.Add(this.tablaPicklist);
		this.formContainer.Controls.Add(this.formBuscarTablaAlter);
		this.formContainer.Controls.Add(this.barraVerdeFondo);
		this.formContainer.Dock = System.Windows.Forms.DockStyle.Fill;
		this.formContainer.Location = new System.Drawing.Point(0, 0);
		this.formContainer.Name = "formContainer";
		this.formContainer.Size = new System.Drawing.Size(583, 90);
		this.formContainer.TabIndex = 122;
		// 
		// listView1
		// 
		this.tablaPicklist.AllowUserToAddRows = false;
		this.tablaPicklist.AllowUserToDeleteRows = false;
		this.tablaPicklist.AllowUserToResizeColumns = false;
		this.tablaPicklist.AllowUserToResizeRows = false;
		this.tablaPicklist.BackgroundColor = System.Drawing.Color.White;
		this.tablaPicklist.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.tablaPicklist.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
		this.tablaPicklist.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.tablaPicklist.ColumnHeadersVisible = false;
		this.tablaPicklist.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
		this.tablaColumna});
		this.tablaPicklist.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tablaPicklist.GridColor = System.Drawing.Color.White;
		this.tablaPicklist.Location = new System.Drawing.Point(0, 56);
		this.tablaPicklist.MultiSelect = false;
		this.tablaPicklist.Name = "listView1";
		this.tablaPicklist.ReadOnly = true;
		this.tablaPicklist.RowHeadersVisible = false;
		this.tablaPicklist.RowTemplate.Height = 22;
		this.tablaPicklist.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
		this.tablaPicklist.Size = new System.Drawing.Size(475, 102);
		this.tablaPicklist.TabIndex = 1;
		this.tablaPicklist.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.TableList_CellDoubleClick);
		this.tablaPicklist.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TableList_KeyUp);
		// 
		// Tabla
		// 
		this.tablaColumna.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		this.tablaColumna.HeaderText = "Tabla";
		this.tablaColumna.Name = "Tabla";
		this.tablaColumna.ReadOnly = true;
		// 
		// panel2
		// 
		this.formBuscarTablaAlter.Controls.Add(this.TableSearchBar);
		this.formBuscarTablaAlter.Controls.Add(this.SelectButton);
		this.formBuscarTablaAlter.Dock = System.Windows.Forms.DockStyle.Top;
		this.formBuscarTablaAlter.Location = new System.Drawing.Point(0, 0);
		this.formBuscarTablaAlter.Name = "panel2";
		this.formBuscarTablaAlter.Size = new System.Drawing.Size(475, 56);
		this.formBuscarTablaAlter.TabIndex = 92;
		// 
		// textAlterTable
		// 
		this.TableSearchBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.TableSearchBar.Dock = System.Windows.Forms.DockStyle.Fill;
		this.TableSearchBar.Location = new System.Drawing.Point(0, 0);
		this.TableSearchBar.Name = "textAlterTable";
		this.TableSearchBar.Size = new System.Drawing.Size(449, 22);
		this.TableSearchBar.TabIndex = 0;
		this.TableSearchBar.TextChanged += new System.EventHandler(this.TableSearchBar_TextChanged);
		this.TableSearchBar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TableSearchBar_KeyDown);
		this.TableSearchBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form_MouseDown);
		// 
		// botonNuevaColumna
		// 
		this.SelectButton.Dock = System.Windows.Forms.DockStyle.Right;
		this.SelectButton.Location = new System.Drawing.Point(449, 0);
		this.SelectButton.Name = "botonNuevaColumna";
		this.SelectButton.Size = new System.Drawing.Size(186, 56);
		this.SelectButton.TabIndex = 2;
		this.SelectButton.Text = "Seleccionar";
		this.SelectButton.UseVisualStyleBackColor = true;
		this.SelectButton.Click += new System.EventHandler(this.SelectButton_Click);
		// 
		// panelVerdeFondo
		// 
		this.barraVerdeFondo.BackColor = System.Drawing.Color.FromArgb(0, 127, 128);
		this.barraVerdeFondo.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.barraVerdeFondo.Location = new System.Drawing.Point(0, 158);
		this.barraVerdeFondo.Margin = new System.Windows.Forms.Padding(2);
		this.barraVerdeFondo.Name = "panelVerdeFondo";
		this.barraVerdeFondo.Size = new System.Drawing.Size(475, 25);
		this.barraVerdeFondo.TabIndex = 122;
		this.barraVerdeFondo.MouseDown += new MouseEventHandler(this.Form_MouseDown);
		// 
		// AlterTableContainerForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(583, 90);
		this.Controls.Add(this.formContainer);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.KeyPreview = true;
		this.Name = "AlterTableContainerForm";
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "Buscar Tabla Alter";
		this.Shown += new System.EventHandler( this.Form_Shown );
		this.KeyUp += new System.Windows.Forms.KeyEventHandler( this.AlterTableContainerForm_KeyUp );
		this.MouseDown += new MouseEventHandler(this.Form_MouseDown);
		this.formContainer.ResumeLayout( false );
		((System.ComponentModel.ISupportInitialize)(this.tablaPicklist)).EndInit();
		this.formBuscarTablaAlter.ResumeLayout( false );
		this.formBuscarTablaAlter.PerformLayout();
		this.ResumeLayout( false );
	}

	#endregion

	#region Attributes
	/// <summary>
	/// Holds the unfiltered list, which filtering never replaces.
	/// </summary>
	private IList<string> listaTablas;
	private string tablaSeleccionada;
	private string tablaElegida;
	private IContainer components;
	
	private System.Windows.Forms.Panel formContainer;
	private System.Windows.Forms.DataGridView tablaPicklist;
	private System.Windows.Forms.DataGridViewTextBoxColumn tablaColumna;
	private System.Windows.Forms.Panel formBuscarTablaAlter;
	private System.Windows.Forms.TextBox TableSearchBar;
	private System.Windows.Forms.Button SelectButton;
	private System.Windows.Forms.Panel barraVerdeFondo;
	#endregion
}
