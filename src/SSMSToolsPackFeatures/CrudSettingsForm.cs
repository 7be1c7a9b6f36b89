/*
 * Edits the CRUD generator's settings in a tabbed dialog: general options, plus prefix, suffix,
 * template text and flags for each of select, insert, update and delete. At construction the
 * controls are filled from the shared object returned by CRUDGeneratorSettings.GetDefault(). The
 * stored template XML is then parsed into an ItemStore, and the controls are bound through a
 * BindingSource to whichever template row is current. ApplySettings writes the control values back
 * to that same shared object and serializes the store to XML before deferring to the base dialog.
 * Checkbox handlers keep placeholder tokens in the template text in step with their flag, and the
 * general prefix box copies its text to the four operation prefixes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using SSMSToolsPackFeatures.CrudGenerator;

internal sealed class CrudSettingsForm : SettingsDialogBase
{
    /// <summary>
    /// Placeholder tokens come in pairs, one for each checkbox state. The checked-changed handlers
    /// swap the "plain" token for its alternate and back, so each template text holds one form or
    /// the other, never both.
    /// </summary>
    private const string InsertPlainFirst = "{insert-plain-1}";
    private const string InsertReturnRowFirst = "{insert-return-row-1}";
    private const string InsertPlainSecond = "{insert-plain-2}";
    private const string InsertReturnRowSecond = "{insert-return-row-2}";
    private const string UpdatePlainFirst = "{update-plain-1}";
    private const string UpdateReturnRowFirst = "{update-return-row-1}";
    private const string UpdatePlainSecond = "{update-plain-2}";
    private const string UpdateReturnRowSecond = "{update-return-row-2}";
    private const string SelectPlainFirst = "{select-plain-1}";
    private const string SelectAllIfNullFirst = "{select-all-if-null-1}";
    private const string SelectPlainSecond = "{select-plain-2}";
    private const string SelectAllIfNullSecond = "{select-all-if-null-2}";

    /// <summary>
    /// Kept only to hand to the documentation dialog opened from the Help group.
    /// </summary>
    private PackageContext packageContext;
    /// <summary>
    /// Holds the template rows loaded from the CrudTemplates XML; it is written back as XML in
    /// SaveTemplates.
    /// </summary>
    private ItemStore templateStore;
    /// <summary>
    /// Its DataSource is set to the store's list before the controls exist, so the grid and every
    /// per-operation control bound in BindControls follow the same current row.
    /// </summary>
    private BindingSource templateBindingSource;
    private IContainer components;
    private CheckBox enabledCheckBox;
    private TabControl settingsTabControl;
    private TabPage generalTabPage;
    private TabPage selectTabPage;
    private TabPage insertTabPage;
    private TabPage updateTabPage;
    private TabPage deleteTabPage;
    private CheckBox closePleaseWaitCheckBox;
    private Label timeoutLabel;
    private TextBox generalPrefixTextBox;
    private TextBox timeoutTextBox;
    private Label sortOrderLabel;
    private RadioButton defaultSortRadioButton;
    private RadioButton columnSortOrdinalRadioButton;

    private RichTextBox selectTemplateTextBox;

    private Label selectWarningLabel;

    private CheckBox selectAllIfNullCheckBox;

    private TextBox selectPrefixTextBox;

    private Label selectColumnsLabel;

    private TextBox selectSuffixTextBox;

    private Panel selectTemplatePanel;

    private Label insertWarningLabel;

    private Label updateWarningLabel;

    private Label deleteWarningLabel;

    private Panel insertTemplatePanel;

    private RichTextBox insertTemplateTextBox;

    private Panel updateTemplatePanel;

    private RichTextBox updateTemplateTextBox;

    private Panel deleteTemplatePanel;

    private RichTextBox deleteTemplateTextBox;

    private Label insertColumnsLabel;

    private TextBox insertPrefixTextBox;

    private TextBox insertSuffixTextBox;

    private CheckBox insertReturnRowCheckBox;

    private Label updateColumnsLabel;

    private CheckBox updateReturnRowCheckBox;

    private TextBox updatePrefixTextBox;

    private TextBox updateSuffixTextBox;

    private Label deleteColumnsLabel;

    private TextBox deletePrefixTextBox;

    private TextBox deleteSuffixTextBox;

    private CheckBox createSelectCheckBox;

    private CheckBox createInsertCheckBox;

    private CheckBox createUpdateCheckBox;

    private CheckBox createDeleteCheckBox;

    private Button documentationButton;

    private Label helpLabel;

    private Label versionLabel;

    private DataGridView templatesGrid;

    private GroupBox helpGroupBox;

    private GroupBox templatesGroupBox;

    private Label titleLabel;

    private Button duplicateTemplateButton;

    private Button addTemplateButton;

    private Label settingsLabel;
    
    /// <summary>
    /// The order matters: the binding source must exist before LoadSettings binds to it, and the
    /// controls must exist before they are filled.
    /// </summary>
    public CrudSettingsForm(PackageContext packageContext)
    {
        this.packageContext = packageContext;
        this.templateStore = new ItemStore();
        this.templateBindingSource = new BindingSource();
        this.templateBindingSource.DataSource = this.templateStore.Items;
        this.InitializeComponent();
        this.LoadSettings();
    }

    /// <summary>
    /// Order is load-bearing. LoadGeneralSettings runs first because setting the general prefix
    /// fires GeneralPrefixTextChanged, which overwrites all four operation prefixes; the
    /// per-operation loads that follow restore their own stored prefixes. EnsureDefaultTemplate
    /// reads the just-loaded control values, so it must come before BindControls, which then pushes
    /// the current row's values into those controls.
    /// </summary>
    private void LoadSettings()
    {
        base.LocalSettings = CRUDGeneratorSettings.GetDefault();
        this.LoadGeneralSettings();
        this.LoadSelectSettings();
        this.LoadInsertSettings();
        this.LoadUpdateSettings();
        this.LoadDeleteSettings();
        this.InitializeTemplateGrid();
        this.EnsureDefaultTemplate();
        this.BindControls();
    }

    private void LoadGeneralSettings()
    {
        this.enabledCheckBox.Checked = CRUDGeneratorSettings.GetDefault().Enabled;
        this.closePleaseWaitCheckBox.Checked = CRUDGeneratorSettings.GetDefault().ClosePleaseWait;
        this.generalPrefixTextBox.Text = CRUDGeneratorSettings.GetDefault().GeneralPrefix;
        this.timeoutTextBox.Text = CRUDGeneratorSettings.GetDefault().GeneralCommandTimeout.ToString();
        this.columnSortOrdinalRadioButton.Checked = CRUDGeneratorSettings.GetDefault().ColumnSortOrdinal;
        // The two radio buttons are set explicitly as complements, so exactly one reflects the
        // stored ColumnSortOrdinal flag.
        this.defaultSortRadioButton.Checked = this.columnSortOrdinalRadioButton.Checked == false;
    }

    /// <summary>
    /// Only when the stored XML yielded no templates, a nameless template is built from the values
    /// currently shown in the controls. This gives the bindings a current row to attach to.
    /// </summary>
    private void EnsureDefaultTemplate()
    {
        if (this.templateStore.Items.Count > 0)
        {
            return;
        }

        Template template = new Template();
        template.TemplateName = null;
        this.ApplyControlsToTemplate(template);
        this.templateStore.Items.Add(template);
    }

    /// <summary>
    /// Each operation section object uses its own method name to read its prefix, suffix, template
    /// text and flag controls. Delete has no return-row or null flag, so it takes one control
    /// fewer.
    /// </summary>
    private void ApplyControlsToTemplate(Template template)
    {
        template.Select.LoadFromControls(this.selectPrefixTextBox, this.selectSuffixTextBox, this.selectTemplateTextBox, this.selectAllIfNullCheckBox, this.createSelectCheckBox);
        template.Insert.ReadFromControls(this.insertPrefixTextBox, this.insertSuffixTextBox, this.insertTemplateTextBox, this.insertReturnRowCheckBox, this.createInsertCheckBox);
        template.Update.LoadFromControls(this.updatePrefixTextBox, this.updateSuffixTextBox, this.updateTemplateTextBox, this.updateReturnRowCheckBox, this.createUpdateCheckBox);
        template.Delete.SetOutput(this.deletePrefixTextBox, this.deleteSuffixTextBox, this.deleteTemplateTextBox, this.createDeleteCheckBox);
    }

    /// <summary>
    /// Text that is not well-formed XML makes XDocument.Parse throw, so a corrupt CrudTemplates
    /// value stops the dialog from loading. AutoGenerateColumns is turned off so only the three
    /// columns defined here appear, each mapped by DataPropertyName to a Template property.
    /// </summary>
    private void InitializeTemplateGrid()
    {
        System.Xml.Linq.XDocument templatesDocument = System.Xml.Linq.XDocument.Parse(CRUDGeneratorSettings.GetDefault().CrudTemplates);
        this.templateStore.LoadItems(templatesDocument);
        this.templatesGrid.AutoGenerateColumns = false;
        DataGridViewTextBoxColumn nameColumn = new DataGridViewTextBoxColumn();
        nameColumn.Name = "TemplateName";
        nameColumn.HeaderText = "Template Name";
        nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        nameColumn.DataPropertyName = "TemplateName";
        this.templatesGrid.Columns.Add(nameColumn);
        DataGridViewTextBoxColumn modifyDateColumn = new DataGridViewTextBoxColumn();
        modifyDateColumn.Name = "ModifyDate";
        modifyDateColumn.ReadOnly = true;
        modifyDateColumn.HeaderText = "ModifyDate";
        modifyDateColumn.DefaultCellStyle.Format = "yyyy-MM-dd HH:mm:ss";
        modifyDateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        modifyDateColumn.DataPropertyName = "ModifyDate";
        this.templatesGrid.Columns.Add(modifyDateColumn);
        DataGridViewCheckBoxColumn inactiveColumn = new DataGridViewCheckBoxColumn();
        inactiveColumn.Name = "Inactive";
        inactiveColumn.HeaderText = "Inactive";
        inactiveColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        inactiveColumn.Resizable = DataGridViewTriState.False;
        inactiveColumn.DataPropertyName = "Inactive";
        this.templatesGrid.Columns.Add(inactiveColumn);
    }

    /// <summary>
    /// Every editor uses OnValidation, so an edit reaches the current template only when its
    /// control validates, typically on losing focus. Switching grid rows then reloads all these
    /// controls from the newly current template. The title label is bound with the default mode and
    /// simply shows the current TemplateName.
    /// </summary>
    private void BindControls()
    {
        this.templatesGrid.DataSource = this.templateBindingSource;
        this.titleLabel.DataBindings.Add("Text", this.templateBindingSource, "TemplateName");
        this.selectPrefixTextBox.DataBindings.Add("Text", this.templateBindingSource, "SelectPrefix", false, DataSourceUpdateMode.OnValidation);
        this.selectSuffixTextBox.DataBindings.Add("Text", this.templateBindingSource, "SelectSuffix", false, DataSourceUpdateMode.OnValidation);
        this.selectTemplateTextBox.DataBindings.Add("Text", this.templateBindingSource, "SelectTemplate", false, DataSourceUpdateMode.OnValidation);
        this.selectAllIfNullCheckBox.DataBindings.Add("Checked", this.templateBindingSource, "SelectAllDataIfNullInput", false, DataSourceUpdateMode.OnValidation);
        this.createSelectCheckBox.DataBindings.Add("Checked", this.templateBindingSource, "CreateSprocSelect", false, DataSourceUpdateMode.OnValidation);
        this.insertPrefixTextBox.DataBindings.Add("Text", this.templateBindingSource, "InsertPrefix", false, DataSourceUpdateMode.OnValidation);
        this.insertSuffixTextBox.DataBindings.Add("Text", this.templateBindingSource, "InsertSuffix", false, DataSourceUpdateMode.OnValidation);
        this.insertTemplateTextBox.DataBindings.Add("Text", this.templateBindingSource, "InsertTemplate", false, DataSourceUpdateMode.OnValidation);
        this.insertReturnRowCheckBox.DataBindings.Add("Checked", this.templateBindingSource, "InsertReturnRow", false, DataSourceUpdateMode.OnValidation);
        this.createInsertCheckBox.DataBindings.Add("Checked", this.templateBindingSource, "CreateSprocInsert", false, DataSourceUpdateMode.OnValidation);
        this.updatePrefixTextBox.DataBindings.Add("Text", this.templateBindingSource, "UpdatePrefix", false, DataSourceUpdateMode.OnValidation);
        this.updateSuffixTextBox.DataBindings.Add("Text", this.templateBindingSource, "UpdateSuffix", false, DataSourceUpdateMode.OnValidation);
        this.updateTemplateTextBox.DataBindings.Add("Text", this.templateBindingSource, "UpdateTemplate", false, DataSourceUpdateMode.OnValidation);
        this.updateReturnRowCheckBox.DataBindings.Add("Checked", this.templateBindingSource, "UpdateReturnRow", false, DataSourceUpdateMode.OnValidation);
        this.createUpdateCheckBox.DataBindings.Add("Checked", this.templateBindingSource, "CreateSprocUpdate", false, DataSourceUpdateMode.OnValidation);
        this.deletePrefixTextBox.DataBindings.Add("Text", this.templateBindingSource, "DeletePrefix", false, DataSourceUpdateMode.OnValidation);
        this.deleteSuffixTextBox.DataBindings.Add("Text", this.templateBindingSource, "DeleteSuffix", false, DataSourceUpdateMode.OnValidation);
        this.deleteTemplateTextBox.DataBindings.Add("Text", this.templateBindingSource, "DeleteTemplate", false, DataSourceUpdateMode.OnValidation);
        this.createDeleteCheckBox.DataBindings.Add("Checked", this.templateBindingSource, "CreateSprocDelete", false, DataSourceUpdateMode.OnValidation);
    }

    private void LoadSelectSettings()
    {
        this.selectPrefixTextBox.Text = CRUDGeneratorSettings.GetDefault().SelectPrefix;
        this.selectAllIfNullCheckBox.Checked = CRUDGeneratorSettings.GetDefault().SelectAllDataIfNullInput;
        this.selectTemplateTextBox.Text = CRUDGeneratorSettings.GetDefault().SelectTemplate;
        this.createSelectCheckBox.Checked = CRUDGeneratorSettings.GetDefault().CreateSprocSelect;
        this.selectSuffixTextBox.Text = CRUDGeneratorSettings.GetDefault().SelectSuffix;
    }

    /// <summary>
    /// The template text is set before the Return Row flag, so if the stored flag differs from the
    /// designer's checked default, InsertReturnRowCheckedChanged rewrites the loaded tokens. For
    /// example, with InsertReturnRow false, "{insert-return-row-1}" becomes "{insert-plain-1}".
    /// Select and update set their flag first, so their handler runs on empty text instead.
    /// </summary>
    private void LoadInsertSettings()
    {
        this.insertPrefixTextBox.Text = CRUDGeneratorSettings.GetDefault().InsertPrefix;
        this.insertTemplateTextBox.Text = CRUDGeneratorSettings.GetDefault().InsertTemplate;
        this.createInsertCheckBox.Checked = CRUDGeneratorSettings.GetDefault().CreateSprocInsert;
        this.insertReturnRowCheckBox.Checked = CRUDGeneratorSettings.GetDefault().InsertReturnRow;
        this.insertSuffixTextBox.Text = CRUDGeneratorSettings.GetDefault().InsertSuffix;
    }

    private void LoadUpdateSettings()
    {
        this.updatePrefixTextBox.Text = CRUDGeneratorSettings.GetDefault().UpdatePrefix;
        this.updateSuffixTextBox.Text = CRUDGeneratorSettings.GetDefault().UpdateSuffix;
        this.updateReturnRowCheckBox.Checked = CRUDGeneratorSettings.GetDefault().UpdateReturnRow;
        this.updateTemplateTextBox.Text = CRUDGeneratorSettings.GetDefault().UpdateTemplate;
        this.createUpdateCheckBox.Checked = CRUDGeneratorSettings.GetDefault().CreateSprocUpdate;
    }

    private void LoadDeleteSettings()
    {
        this.deletePrefixTextBox.Text = CRUDGeneratorSettings.GetDefault().DeletePrefix;
        this.deleteSuffixTextBox.Text = CRUDGeneratorSettings.GetDefault().DeleteSuffix;
        this.deleteTemplateTextBox.Text = CRUDGeneratorSettings.GetDefault().DeleteTemplate;
        this.createDeleteCheckBox.Checked = CRUDGeneratorSettings.GetDefault().CreateSprocDelete;
    }

    /// <summary>
    /// The general, per-operation and template writes all go to the shared settings object first;
    /// base.ApplySettings runs last and its result is returned as the dialog's result.
    /// </summary>
    protected override bool ApplySettings()
    {
        this.SaveGeneralSettings();
        this.SaveSelectSettings();
        this.SaveInsertSettings();
        this.SaveUpdateSettings();
        this.SaveDeleteSettings();
        this.SaveTemplates();
        return base.ApplySettings();
    }

    private void SaveGeneralSettings()
    {
        CRUDGeneratorSettings.GetDefault().Enabled = this.enabledCheckBox.Checked;
        CRUDGeneratorSettings.GetDefault().ClosePleaseWait = this.closePleaseWaitCheckBox.Checked;
        CRUDGeneratorSettings.GetDefault().GeneralPrefix = this.generalPrefixTextBox.Text;
        // int.Parse throws on non-numeric text. TimeoutTextChanged reverts any such edit as it is
        // typed, so the box normally holds digits here.
        CRUDGeneratorSettings.GetDefault().GeneralCommandTimeout = int.Parse(this.timeoutTextBox.Text);
        CRUDGeneratorSettings.GetDefault().ColumnSortOrdinal = this.columnSortOrdinalRadioButton.Checked;
    }

    private void SaveSelectSettings()
    {
        CRUDGeneratorSettings.GetDefault().SelectPrefix = this.selectPrefixTextBox.Text;
        CRUDGeneratorSettings.GetDefault().SelectSuffix = this.selectSuffixTextBox.Text;
        CRUDGeneratorSettings.GetDefault().SelectAllDataIfNullInput = this.selectAllIfNullCheckBox.Checked;
        CRUDGeneratorSettings.GetDefault().SelectTemplate = this.selectTemplateTextBox.Text;
        CRUDGeneratorSettings.GetDefault().CreateSprocSelect = this.createSelectCheckBox.Checked;
    }

    private void SaveInsertSettings()
    {
        CRUDGeneratorSettings.GetDefault().InsertPrefix = this.insertPrefixTextBox.Text;
        CRUDGeneratorSettings.GetDefault().InsertSuffix = this.insertSuffixTextBox.Text;
        CRUDGeneratorSettings.GetDefault().InsertTemplate = this.insertTemplateTextBox.Text;
        CRUDGeneratorSettings.GetDefault().InsertReturnRow = this.insertReturnRowCheckBox.Checked;
        CRUDGeneratorSettings.GetDefault().CreateSprocInsert = this.createInsertCheckBox.Checked;
    }

    private void SaveUpdateSettings()
    {
        CRUDGeneratorSettings.GetDefault().UpdatePrefix = this.updatePrefixTextBox.Text;
        CRUDGeneratorSettings.GetDefault().UpdateSuffix = this.updateSuffixTextBox.Text;
        CRUDGeneratorSettings.GetDefault().UpdateTemplate = this.updateTemplateTextBox.Text;
        CRUDGeneratorSettings.GetDefault().UpdateReturnRow = this.updateReturnRowCheckBox.Checked;
        CRUDGeneratorSettings.GetDefault().CreateSprocUpdate = this.createUpdateCheckBox.Checked;
    }

    private void SaveDeleteSettings()
    {
        CRUDGeneratorSettings.GetDefault().DeletePrefix = this.deletePrefixTextBox.Text;
        CRUDGeneratorSettings.GetDefault().DeleteSuffix = this.deleteSuffixTextBox.Text;
        CRUDGeneratorSettings.GetDefault().DeleteTemplate = this.deleteTemplateTextBox.Text;
        CRUDGeneratorSettings.GetDefault().CreateSprocDelete = this.createDeleteCheckBox.Checked;
    }

    /// <summary>
    /// Serializes every row in the store, including ones marked Inactive, into the single
    /// CrudTemplates string.
    /// </summary>
    private void SaveTemplates()
    {
        System.Xml.Linq.XDocument templatesDocument = this.templateStore.ToXml();
        CRUDGeneratorSettings.GetDefault().CrudTemplates = templatesDocument.ToString();
    }

    /// <summary>
    /// This handler is attached only after the designer sets the initial "USP" text, so it first
    /// fires in LoadGeneralSettings. It copies the text to all four operation prefix boxes. Those
    /// boxes update the current template through their own OnValidation bindings, not through this
    /// handler.
    /// </summary>
    private void GeneralPrefixTextChanged(object sender, System.EventArgs e)
    {
        var prefixBox = (TextBox)sender;

        this.selectPrefixTextBox.Text = prefixBox.Text;
        this.insertPrefixTextBox.Text = prefixBox.Text;
        this.updatePrefixTextBox.Text = prefixBox.Text;
        this.deletePrefixTextBox.Text = prefixBox.Text;
    }

    /// <summary>
    /// Runs when focus leaves the timeout box. The three-character MaxLength keeps any numeric text
    /// accepted by TimeoutTextChanged within Int16 range for Convert.ToInt16.
    /// </summary>
    private void TimeoutLeave(object sender, System.EventArgs e)
    {
        var timeoutBox = (TextBox)sender;

        if (System.Convert.ToInt16(timeoutBox.Text) < 30)
        {
            timeoutBox.Text = "1";
        }
    }

    /// <summary>
    /// Any text that does not parse as an int, including an emptied box, is replaced at once by the
    /// stored GeneralCommandTimeout. Assigning Text raises this event again, but the new text
    /// parses, so the handler does not loop. For example, typing "6x" after "6" restores the stored
    /// value, such as "30".
    /// </summary>
    private void TimeoutTextChanged(object sender, System.EventArgs e)
    {
        var timeoutBox = sender as TextBox;
        int timeout = 0;

        if (int.TryParse(timeoutBox.Text, out timeout) == false)
        {
            timeout = CRUDGeneratorSettings.GetDefault().GeneralCommandTimeout;
            timeoutBox.Text = timeout.ToString();
        }
    }

    /// <summary>
    /// Replace leaves the text unchanged when a token is absent. The first and second tokens are
    /// swapped independently, so a template holding only one of them still converts that one.
    /// </summary>
    private void InsertReturnRowCheckedChanged(object sender, System.EventArgs e)
    {
        if (((CheckBox)sender).Checked)
        {
            this.insertTemplateTextBox.Text = this.insertTemplateTextBox.Text.Replace(InsertPlainFirst, InsertReturnRowFirst);
            this.insertTemplateTextBox.Text = this.insertTemplateTextBox.Text.Replace(InsertPlainSecond, InsertReturnRowSecond);
        }
        else
        {
            this.insertTemplateTextBox.Text = this.insertTemplateTextBox.Text.Replace(InsertReturnRowFirst, InsertPlainFirst);
            this.insertTemplateTextBox.Text = this.insertTemplateTextBox.Text.Replace(InsertReturnRowSecond, InsertPlainSecond);
        }
    }

    /// <summary>
    /// Uses the same token-swap scheme as the insert handler, applied to the update template text
    /// with the update token pair.
    /// </summary>
    private void UpdateReturnRowCheckedChanged(object sender, System.EventArgs e)
    {
        if (((CheckBox)sender).Checked)
        {
            this.updateTemplateTextBox.Text = this.updateTemplateTextBox.Text.Replace(UpdatePlainFirst, UpdateReturnRowFirst);
            this.updateTemplateTextBox.Text = this.updateTemplateTextBox.Text.Replace(UpdatePlainSecond, UpdateReturnRowSecond);
        }
        else
        {
            this.updateTemplateTextBox.Text = this.updateTemplateTextBox.Text.Replace(UpdateReturnRowFirst, UpdatePlainFirst);
            this.updateTemplateTextBox.Text = this.updateTemplateTextBox.Text.Replace(UpdateReturnRowSecond, UpdatePlainSecond);
        }
    }

    /// <summary>
    /// Checking the box switches both select tokens to their all-if-null forms, and unchecking
    /// switches them back. Text that has neither token passes through unchanged.
    /// </summary>
    private void SelectAllIfNullCheckedChanged(object sender, System.EventArgs e)
    {
        if (((CheckBox)sender).Checked)
        {
            this.selectTemplateTextBox.Text = this.selectTemplateTextBox.Text.Replace(SelectPlainFirst, SelectAllIfNullFirst);
            this.selectTemplateTextBox.Text = this.selectTemplateTextBox.Text.Replace(SelectPlainSecond, SelectAllIfNullSecond);
        }
        else
        {
            this.selectTemplateTextBox.Text = this.selectTemplateTextBox.Text.Replace(SelectAllIfNullFirst, SelectPlainFirst);
            this.selectTemplateTextBox.Text = this.selectTemplateTextBox.Text.Replace(SelectAllIfNullSecond, SelectPlainSecond);
        }
    }

    /// <summary>
    /// The using block disposes the modal dialog as soon as it closes.
    /// </summary>
    private void DocumentationButtonClick(object sender, System.EventArgs e)
    {
        using (var form = new ReplacementTextsForm(packageContext))
        {
            form.ShowDialog();
        }
    }

    /// <summary>
    /// Adds a default-constructed Template to the store's list. Its values come from the Template
    /// constructor, not from the controls.
    /// </summary>
    private void AddTemplateButtonClick(object sender, System.EventArgs e)
    {
        this.templateStore.Items.Add(new Template());
    }

    /// <summary>
    /// Needs a current row; with none, the as-cast yields null and the ToXElement call throws. The
    /// copy is built from an XML round-trip rather than by sharing the same object, and a new GUID
    /// name keeps it distinct from the source in the grid.
    /// </summary>
    private void DuplicateTemplateButtonClick(object sender, System.EventArgs e)
    {
        var element = (templateBindingSource.Current as Template).ToXElement();
        Template copy = new Template();
        copy.LoadFrom(element);
        copy.TemplateName = System.Guid.NewGuid().ToString();
        this.templateStore.Items.Add(copy);
    }


    /// <summary>
    /// components is disposed only when disposing from managed code and only if it was ever
    /// created; the base dialog then releases its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout and wires the event handlers. Initial Text and Checked values are set
    /// before their handlers are attached, so none of the token-swap or prefix handlers fire during
    /// construction.
    /// </summary>
    private void InitializeComponent()
    {
        this.enabledCheckBox = new System.Windows.Forms.CheckBox();
        this.settingsTabControl = new System.Windows.Forms.TabControl();
        this.generalTabPage = new System.Windows.Forms.TabPage();
        this.templatesGroupBox = new System.Windows.Forms.GroupBox();
        this.duplicateTemplateButton = new System.Windows.Forms.Button();
        this.addTemplateButton = new System.Windows.Forms.Button();
        this.templatesGrid = new System.Windows.Forms.DataGridView();
        this.helpGroupBox = new System.Windows.Forms.GroupBox();
        this.documentationButton = new System.Windows.Forms.Button();
        this.helpLabel = new System.Windows.Forms.Label();
        this.versionLabel = new System.Windows.Forms.Label();
        this.closePleaseWaitCheckBox = new System.Windows.Forms.CheckBox();
        this.timeoutLabel = new System.Windows.Forms.Label();
        this.generalPrefixTextBox = new System.Windows.Forms.TextBox();
        this.timeoutTextBox = new System.Windows.Forms.TextBox();
        this.sortOrderLabel = new System.Windows.Forms.Label();
        this.defaultSortRadioButton = new System.Windows.Forms.RadioButton();
        this.columnSortOrdinalRadioButton = new System.Windows.Forms.RadioButton();
        this.selectTabPage = new System.Windows.Forms.TabPage();
        this.createSelectCheckBox = new System.Windows.Forms.CheckBox();
        this.selectAllIfNullCheckBox = new System.Windows.Forms.CheckBox();
        this.selectWarningLabel = new System.Windows.Forms.Label();
        this.selectPrefixTextBox = new System.Windows.Forms.TextBox();
        this.selectColumnsLabel = new System.Windows.Forms.Label();
        this.selectSuffixTextBox = new System.Windows.Forms.TextBox();
        this.selectTemplatePanel = new System.Windows.Forms.Panel();
        this.selectTemplateTextBox = new System.Windows.Forms.RichTextBox();
        this.insertTabPage = new System.Windows.Forms.TabPage();
        this.createInsertCheckBox = new System.Windows.Forms.CheckBox();
        this.insertColumnsLabel = new System.Windows.Forms.Label();
        this.insertPrefixTextBox = new System.Windows.Forms.TextBox();
        this.insertSuffixTextBox = new System.Windows.Forms.TextBox();
        this.insertReturnRowCheckBox = new System.Windows.Forms.CheckBox();
        this.insertTemplatePanel = new System.Windows.Forms.Panel();
        this.insertTemplateTextBox = new System.Windows.Forms.RichTextBox();
        this.insertWarningLabel = new System.Windows.Forms.Label();
        this.updateTabPage = new System.Windows.Forms.TabPage();
        this.createUpdateCheckBox = new System.Windows.Forms.CheckBox();
        this.updateColumnsLabel = new System.Windows.Forms.Label();
        this.updateReturnRowCheckBox = new System.Windows.Forms.CheckBox();
        this.updatePrefixTextBox = new System.Windows.Forms.TextBox();
        this.updateSuffixTextBox = new System.Windows.Forms.TextBox();
        this.updateTemplatePanel = new System.Windows.Forms.Panel();
        this.updateTemplateTextBox = new System.Windows.Forms.RichTextBox();
        this.updateWarningLabel = new System.Windows.Forms.Label();
        this.deleteTabPage = new System.Windows.Forms.TabPage();
        this.createDeleteCheckBox = new System.Windows.Forms.CheckBox();
        this.deleteColumnsLabel = new System.Windows.Forms.Label();
        this.deletePrefixTextBox = new System.Windows.Forms.TextBox();
        this.deleteSuffixTextBox = new System.Windows.Forms.TextBox();
        this.deleteTemplatePanel = new System.Windows.Forms.Panel();
        this.deleteTemplateTextBox = new System.Windows.Forms.RichTextBox();
        this.deleteWarningLabel = new System.Windows.Forms.Label();
        this.titleLabel = new System.Windows.Forms.Label();
        this.settingsLabel = new System.Windows.Forms.Label();
        this.settingsTabControl.SuspendLayout();
        this.generalTabPage.SuspendLayout();
        this.templatesGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.templatesGrid)).BeginInit();
        this.helpGroupBox.SuspendLayout();
        this.selectTabPage.SuspendLayout();
        this.selectTemplatePanel.SuspendLayout();
        this.insertTabPage.SuspendLayout();
        this.insertTemplatePanel.SuspendLayout();
        this.updateTabPage.SuspendLayout();
        this.updateTemplatePanel.SuspendLayout();
        this.deleteTabPage.SuspendLayout();
        this.deleteTemplatePanel.SuspendLayout();
        this.SuspendLayout();

        this.enabledCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.enabledCheckBox.AutoSize = true;
        this.enabledCheckBox.BackColor = System.Drawing.SystemColors.Control;
        this.enabledCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.enabledCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
        this.enabledCheckBox.Location = new System.Drawing.Point(75, 76);
        this.enabledCheckBox.Name = "enabledCheckBox";
        this.enabledCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
        this.enabledCheckBox.Size = new System.Drawing.Size(109, 78);
        this.enabledCheckBox.TabIndex = 87;
        this.enabledCheckBox.Text = "Enabled";
        this.enabledCheckBox.UseVisualStyleBackColor = false;
        // 
        // settingsTabControl
        // 
        this.settingsTabControl.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right;
        this.settingsTabControl.Controls.Add(this.generalTabPage);
        this.settingsTabControl.Controls.Add(this.selectTabPage);
        this.settingsTabControl.Controls.Add(this.insertTabPage);
        this.settingsTabControl.Controls.Add(this.updateTabPage);
        this.settingsTabControl.Controls.Add(this.deleteTabPage);
        this.settingsTabControl.Location = new System.Drawing.Point(49, 49);
        this.settingsTabControl.Name = "settingsTabControl";
        this.settingsTabControl.SelectedIndex = 0;
        this.settingsTabControl.Size = new System.Drawing.Size(228, 119);
        this.settingsTabControl.TabIndex = 74;
        // 
        // generalTabPage
        // 
        this.generalTabPage.BackColor = System.Drawing.SystemColors.Control;
        this.generalTabPage.Controls.Add(this.templatesGroupBox);
        this.generalTabPage.Controls.Add(this.helpGroupBox);
        this.generalTabPage.Controls.Add(this.closePleaseWaitCheckBox);
        this.generalTabPage.Controls.Add(this.timeoutLabel);
        this.generalTabPage.Controls.Add(this.generalPrefixTextBox);
        this.generalTabPage.Controls.Add(this.timeoutTextBox);
        this.generalTabPage.Controls.Add(this.sortOrderLabel);
        this.generalTabPage.Controls.Add(this.defaultSortRadioButton);
        this.generalTabPage.Controls.Add(this.columnSortOrdinalRadioButton);
        this.generalTabPage.Location = new System.Drawing.Point(4, 43);
        this.generalTabPage.Name = "generalTabPage";
        this.generalTabPage.Padding = new System.Windows.Forms.Padding(3);
        this.generalTabPage.Size = new System.Drawing.Size(236, 139);
        this.generalTabPage.TabIndex = 0;
        this.generalTabPage.Text = "General";
        // 
        // templatesGroupBox
        // 
        this.templatesGroupBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right;
        this.templatesGroupBox.Controls.Add(this.duplicateTemplateButton);
        this.templatesGroupBox.Controls.Add(this.addTemplateButton);
        this.templatesGroupBox.Controls.Add(this.templatesGrid);
        this.templatesGroupBox.Location = new System.Drawing.Point(188, 212);
        this.templatesGroupBox.Name = "templatesGroupBox";
        this.templatesGroupBox.Size = new System.Drawing.Size(415, 75);
        this.templatesGroupBox.TabIndex = 68;
        this.templatesGroupBox.TabStop = false;
        this.templatesGroupBox.Text = "Template Import/Export";
        // 
        // duplicateTemplateButton
        // 
        this.duplicateTemplateButton.Location = new System.Drawing.Point(270, 48);
        this.duplicateTemplateButton.Name = "duplicateTemplateButton";
        this.duplicateTemplateButton.Size = new System.Drawing.Size(91, 24);
        this.duplicateTemplateButton.TabIndex = 211;
        this.duplicateTemplateButton.Text = "Export";
        this.duplicateTemplateButton.UseVisualStyleBackColor = true;
        this.duplicateTemplateButton.Click += new System.EventHandler(this.DuplicateTemplateButtonClick);
        // 
        // addTemplateButton
        // 
        this.addTemplateButton.Location = new System.Drawing.Point(6, 48);
        this.addTemplateButton.Name = "addTemplateButton";
        this.addTemplateButton.Size = new System.Drawing.Size(91, 24);
        this.addTemplateButton.TabIndex = 199;
        this.addTemplateButton.Text = "Import";
        this.addTemplateButton.UseVisualStyleBackColor = true;
        this.addTemplateButton.Click += new System.EventHandler(this.AddTemplateButtonClick);
        // 
        // templatesGrid
        // 
        this.templatesGrid.AllowUserToAddRows = false;
        this.templatesGrid.AllowUserToDeleteRows = false;
        this.templatesGrid.AllowUserToResizeRows = false;
        this.templatesGrid.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right;
        this.templatesGrid.BackgroundColor = System.Drawing.SystemColors.Control;
        this.templatesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.templatesGrid.Location = new System.Drawing.Point(6, 94);
        this.templatesGrid.MultiSelect = false;
        this.templatesGrid.Name = "templatesGrid";
        this.templatesGrid.RowHeadersVisible = false;
        this.templatesGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.templatesGrid.Size = new System.Drawing.Size(432, 383);
        this.templatesGrid.TabIndex = 199;
        // 
        // helpGroupBox
        // 
        this.helpGroupBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left;
        this.helpGroupBox.Controls.Add(this.documentationButton);
        this.helpGroupBox.Controls.Add(this.helpLabel);
        this.helpGroupBox.Controls.Add(this.versionLabel);
        this.helpGroupBox.Location = new System.Drawing.Point(49, 212);
        this.helpGroupBox.Name = "helpGroupBox";
        this.helpGroupBox.Size = new System.Drawing.Size(494, 75);
        this.helpGroupBox.TabIndex = 200;
        this.helpGroupBox.TabStop = false;
        this.helpGroupBox.Text = "Help";
        // 
        // documentationButton
        // 
        this.documentationButton.Location = new System.Drawing.Point(38, 94);
        this.documentationButton.Name = "documentationButton";
        this.documentationButton.Size = new System.Drawing.Size(211, 30);
        this.documentationButton.TabIndex = 103;
        this.documentationButton.Text = "Code Documentation";
        this.documentationButton.UseVisualStyleBackColor = true;
        this.documentationButton.Click += new System.EventHandler(this.DocumentationButtonClick);
        // 
        // helpLabel
        // 
        this.helpLabel.AutoSize = true;
        this.helpLabel.Location = new System.Drawing.Point(7, 60);
        this.helpLabel.Name = "helpLabel";
        this.helpLabel.Size = new System.Drawing.Size(125, 263);
        this.helpLabel.TabIndex = 88;
        this.helpLabel.Text = "";
        // 
        // versionLabel
        // 
        this.versionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.versionLabel.Location = new System.Drawing.Point(7, 211);
        this.versionLabel.Name = "versionLabel";
        this.versionLabel.Size = new System.Drawing.Size(152, 88);
        this.versionLabel.TabIndex = 143;
        this.versionLabel.Text = "CrudGenerator 7.2.1.0";
        // 
        // closePleaseWaitCheckBox
        // 
        this.closePleaseWaitCheckBox.AutoSize = true;
        this.closePleaseWaitCheckBox.Checked = true;
        this.closePleaseWaitCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.closePleaseWaitCheckBox.Location = new System.Drawing.Point(49, 358);
        this.closePleaseWaitCheckBox.Name = "closePleaseWaitCheckBox";
        this.closePleaseWaitCheckBox.Size = new System.Drawing.Size(445, 78);
        this.closePleaseWaitCheckBox.TabIndex = 111;
        this.closePleaseWaitCheckBox.Text = "Close Please Wait Window When Finished";
        this.closePleaseWaitCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.closePleaseWaitCheckBox.UseVisualStyleBackColor = true;
        // 
        // timeoutLabel
        // 
        this.timeoutLabel.AutoSize = true;
        this.timeoutLabel.Location = new System.Drawing.Point(64, 110);
        this.timeoutLabel.Name = "timeoutLabel";
        this.timeoutLabel.Size = new System.Drawing.Size(441, 13);
        this.timeoutLabel.TabIndex = 319;
        this.timeoutLabel.Text = "General Timeout (Seconds)";
        // 
        // generalPrefixTextBox
        // 
        this.generalPrefixTextBox.Location = new System.Drawing.Point(49, 107);
        this.generalPrefixTextBox.Name = "generalPrefixTextBox";
        this.generalPrefixTextBox.Size = new System.Drawing.Size(293, 20);
        this.generalPrefixTextBox.TabIndex = 184;
        this.generalPrefixTextBox.Text = "USP";
        this.generalPrefixTextBox.TextChanged += new System.EventHandler(this.GeneralPrefixTextChanged);
        // 
        // timeoutTextBox
        // 
        this.timeoutTextBox.Location = new System.Drawing.Point(49, 109);
        this.timeoutTextBox.MaxLength = 3;
        this.timeoutTextBox.Name = "timeoutTextBox";
        this.timeoutTextBox.Size = new System.Drawing.Size(28, 20);
        this.timeoutTextBox.TabIndex = 138;
        this.timeoutTextBox.Text = "BATCH_USP";
        this.timeoutTextBox.TextChanged += new System.EventHandler(this.TimeoutTextChanged);
        this.timeoutTextBox.Leave += new System.EventHandler(this.TimeoutLeave);
        // 
        // sortOrderLabel
        // 
        this.sortOrderLabel.AutoSize = true;
        this.sortOrderLabel.Location = new System.Drawing.Point(225, 183);
        this.sortOrderLabel.Name = "sortOrderLabel";
        this.sortOrderLabel.Size = new System.Drawing.Size(117, 13);
        this.sortOrderLabel.TabIndex = 73;
        this.sortOrderLabel.Text = "Order By Column Name";
        // 
        // defaultSortRadioButton
        // 
        this.defaultSortRadioButton.AutoSize = true;
        this.defaultSortRadioButton.Location = new System.Drawing.Point(49, 191);
        this.defaultSortRadioButton.Name = "defaultSortRadioButton";
        this.defaultSortRadioButton.Size = new System.Drawing.Size(147, 78);
        this.defaultSortRadioButton.TabIndex = 7;
        this.defaultSortRadioButton.TabStop = true;
        this.defaultSortRadioButton.Text = "Default";
        this.defaultSortRadioButton.UseVisualStyleBackColor = true;
        // 
        // columnSortOrdinalRadioButton
        // 
        this.columnSortOrdinalRadioButton.AutoSize = true;
        this.columnSortOrdinalRadioButton.Checked = true;
        this.columnSortOrdinalRadioButton.Location = new System.Drawing.Point(49, 49);
        this.columnSortOrdinalRadioButton.Name = "columnSortOrdinalRadioButton";
        this.columnSortOrdinalRadioButton.Size = new System.Drawing.Size(202, 78);
        this.columnSortOrdinalRadioButton.TabIndex = 6;
        this.columnSortOrdinalRadioButton.TabStop = true;
        this.columnSortOrdinalRadioButton.Text = "Column Sort Ordinal";
        this.columnSortOrdinalRadioButton.UseVisualStyleBackColor = true;
        // 
        // selectTabPage
        // 
        this.selectTabPage.BackColor = System.Drawing.SystemColors.Control;
        this.selectTabPage.Controls.Add(this.createSelectCheckBox);
        this.selectTabPage.Controls.Add(this.selectAllIfNullCheckBox);
        this.selectTabPage.Controls.Add(this.selectWarningLabel);
        this.selectTabPage.Controls.Add(this.selectPrefixTextBox);
        this.selectTabPage.Controls.Add(this.selectColumnsLabel);
        this.selectTabPage.Controls.Add(this.selectSuffixTextBox);
        this.selectTabPage.Controls.Add(this.selectTemplatePanel);
        this.selectTabPage.Location = new System.Drawing.Point(4, 43);
        this.selectTabPage.Name = "selectTabPage";
        this.selectTabPage.Padding = new System.Windows.Forms.Padding(3);
        this.selectTabPage.Size = new System.Drawing.Size(236, 139);
        this.selectTabPage.TabIndex = 1;
        this.selectTabPage.Text = "Select";
        // 
        // createSelectCheckBox
        // 
        this.createSelectCheckBox.AutoSize = true;
        this.createSelectCheckBox.BackColor = System.Drawing.SystemColors.Control;
        this.createSelectCheckBox.Checked = true;
        this.createSelectCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.createSelectCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.createSelectCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
        this.createSelectCheckBox.Location = new System.Drawing.Point(49, 49);
        this.createSelectCheckBox.Name = "createSelectCheckBox";
        this.createSelectCheckBox.Size = new System.Drawing.Size(99, 78);
        this.createSelectCheckBox.TabIndex = 201;
        this.createSelectCheckBox.Text = "Create";
        this.createSelectCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
        this.createSelectCheckBox.UseVisualStyleBackColor = false;
        // 
        // selectAllIfNullCheckBox
        // 
        this.selectAllIfNullCheckBox.AutoSize = true;
        this.selectAllIfNullCheckBox.BackColor = System.Drawing.Color.Transparent;
        this.selectAllIfNullCheckBox.Checked = true;
        this.selectAllIfNullCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.selectAllIfNullCheckBox.Location = new System.Drawing.Point(49, 31);
        this.selectAllIfNullCheckBox.Name = "selectAllIfNullCheckBox";
        this.selectAllIfNullCheckBox.Size = new System.Drawing.Size(69, 78);
        this.selectAllIfNullCheckBox.TabIndex = 3;
        this.selectAllIfNullCheckBox.Text = "Null";
        this.selectAllIfNullCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
        this.selectAllIfNullCheckBox.UseVisualStyleBackColor = false;
        this.selectAllIfNullCheckBox.CheckedChanged += new System.EventHandler(this.SelectAllIfNullCheckedChanged);
        // 
        // selectWarningLabel
        // 
        this.selectWarningLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.selectWarningLabel.BackColor = System.Drawing.Color.White;
        this.selectWarningLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.selectWarningLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.selectWarningLabel.ForeColor = System.Drawing.Color.DarkRed;
        this.selectWarningLabel.Location = new System.Drawing.Point(261, 49);
        this.selectWarningLabel.Name = "selectWarningLabel";
        this.selectWarningLabel.Size = new System.Drawing.Size(294, 244);
        this.selectWarningLabel.TabIndex = 342;
        this.selectWarningLabel.Text = "Warning: Indented Subqueries May Trigger Failure When Using One Template For Bot" +
            "h Single And Batch";
        this.selectWarningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // selectPrefixTextBox
        // 
        this.selectPrefixTextBox.Location = new System.Drawing.Point(49, 51);
        this.selectPrefixTextBox.Name = "selectPrefixTextBox";
        this.selectPrefixTextBox.Size = new System.Drawing.Size(293, 20);
        this.selectPrefixTextBox.TabIndex = 1;
        this.selectPrefixTextBox.Text = "USP";
        // 
        // selectColumnsLabel
        // 
        this.selectColumnsLabel.AutoSize = true;
        this.selectColumnsLabel.Location = new System.Drawing.Point(60, 293);
        this.selectColumnsLabel.Name = "selectColumnsLabel";
        this.selectColumnsLabel.Size = new System.Drawing.Size(348, 13);
        this.selectColumnsLabel.TabIndex = 40;
        this.selectColumnsLabel.Text = "Primary Key and Returning Columns";
        // 
        // selectSuffixTextBox
        // 
        this.selectSuffixTextBox.Location = new System.Drawing.Point(232, 51);
        this.selectSuffixTextBox.Name = "selectSuffixTextBox";
        this.selectSuffixTextBox.Size = new System.Drawing.Size(252, 20);
        this.selectSuffixTextBox.TabIndex = 2;
        this.selectSuffixTextBox.Text = "Select";
        // 
        // selectTemplatePanel
        // 
        this.selectTemplatePanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right;
        this.selectTemplatePanel.BackColor = System.Drawing.Color.White;
        this.selectTemplatePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.selectTemplatePanel.Controls.Add(this.selectTemplateTextBox);
        this.selectTemplatePanel.Location = new System.Drawing.Point(49, 342);
        this.selectTemplatePanel.Name = "selectTemplatePanel";
        this.selectTemplatePanel.Size = new System.Drawing.Size(530, 586);
        this.selectTemplatePanel.TabIndex = 67;
        // 
        // selectTemplateTextBox
        // 
        this.selectTemplateTextBox.AcceptsTab = true;
        this.selectTemplateTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.selectTemplateTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
        this.selectTemplateTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.selectTemplateTextBox.Location = new System.Drawing.Point(0, 0);
        this.selectTemplateTextBox.Name = "selectTemplateTextBox";
        this.selectTemplateTextBox.Size = new System.Drawing.Size(274, 356);
        this.selectTemplateTextBox.TabIndex = 4;
        this.selectTemplateTextBox.Text = "";
        // 
        // insertTabPage
        // 
        this.insertTabPage.BackColor = System.Drawing.SystemColors.Control;
        this.insertTabPage.Controls.Add(this.createInsertCheckBox);
        this.insertTabPage.Controls.Add(this.insertColumnsLabel);
        this.insertTabPage.Controls.Add(this.insertPrefixTextBox);
        this.insertTabPage.Controls.Add(this.insertSuffixTextBox);
        this.insertTabPage.Controls.Add(this.insertReturnRowCheckBox);
        this.insertTabPage.Controls.Add(this.insertTemplatePanel);
        this.insertTabPage.Controls.Add(this.insertWarningLabel);
        this.insertTabPage.Location = new System.Drawing.Point(4, 43);
        this.insertTabPage.Name = "insertTabPage";
        this.insertTabPage.Size = new System.Drawing.Size(236, 139);
        this.insertTabPage.TabIndex = 2;
        this.insertTabPage.Text = "Insert";
        // 
        // createInsertCheckBox
        // 
        this.createInsertCheckBox.AutoSize = true;
        this.createInsertCheckBox.BackColor = System.Drawing.SystemColors.Control;
        this.createInsertCheckBox.Checked = true;
        this.createInsertCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.createInsertCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.createInsertCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
        this.createInsertCheckBox.Location = new System.Drawing.Point(49, 49);
        this.createInsertCheckBox.Name = "createInsertCheckBox";
        this.createInsertCheckBox.Size = new System.Drawing.Size(99, 78);
        this.createInsertCheckBox.TabIndex = 91;
        this.createInsertCheckBox.Text = "Create";
        this.createInsertCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
        this.createInsertCheckBox.UseVisualStyleBackColor = false;
        // 
        // insertColumnsLabel
        // 
        this.insertColumnsLabel.AutoSize = true;
        this.insertColumnsLabel.Location = new System.Drawing.Point(60, 293);
        this.insertColumnsLabel.Name = "insertColumnsLabel";
        this.insertColumnsLabel.Size = new System.Drawing.Size(348, 13);
        this.insertColumnsLabel.TabIndex = 246;
        this.insertColumnsLabel.Text = "Primary Key and Returning Columns";
        // 
        // insertPrefixTextBox
        // 
        this.insertPrefixTextBox.Location = new System.Drawing.Point(49, 51);
        this.insertPrefixTextBox.Name = "insertPrefixTextBox";
        this.insertPrefixTextBox.Size = new System.Drawing.Size(293, 20);
        this.insertPrefixTextBox.TabIndex = 218;
        this.insertPrefixTextBox.Text = "USP";
        // 
        // insertSuffixTextBox
        // 
        this.insertSuffixTextBox.Location = new System.Drawing.Point(232, 51);
        this.insertSuffixTextBox.Name = "insertSuffixTextBox";
        this.insertSuffixTextBox.Size = new System.Drawing.Size(252, 20);
        this.insertSuffixTextBox.TabIndex = 185;
        this.insertSuffixTextBox.Text = "Insert";
        // 
        // insertReturnRowCheckBox
        // 
        this.insertReturnRowCheckBox.AutoSize = true;
        this.insertReturnRowCheckBox.Checked = true;
        this.insertReturnRowCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.insertReturnRowCheckBox.Location = new System.Drawing.Point(49, 31);
        this.insertReturnRowCheckBox.Name = "insertReturnRowCheckBox";
        this.insertReturnRowCheckBox.Size = new System.Drawing.Size(119, 78);
        this.insertReturnRowCheckBox.TabIndex = 216;
        this.insertReturnRowCheckBox.Text = "Return Row";
        this.insertReturnRowCheckBox.UseVisualStyleBackColor = true;
        this.insertReturnRowCheckBox.CheckedChanged += new System.EventHandler(this.InsertReturnRowCheckedChanged);
        // 
        // insertTemplatePanel
        // 
        this.insertTemplatePanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right;
        this.insertTemplatePanel.BackColor = System.Drawing.Color.White;
        this.insertTemplatePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.insertTemplatePanel.Controls.Add(this.insertTemplateTextBox);
        this.insertTemplatePanel.Location = new System.Drawing.Point(49, 342);
        this.insertTemplatePanel.Name = "insertTemplatePanel";
        this.insertTemplatePanel.Size = new System.Drawing.Size(530, 586);
        this.insertTemplatePanel.TabIndex = 268;
        // 
        // insertTemplateTextBox
        // 
        this.insertTemplateTextBox.AcceptsTab = true;
        this.insertTemplateTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.insertTemplateTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
        this.insertTemplateTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.insertTemplateTextBox.Location = new System.Drawing.Point(0, 0);
        this.insertTemplateTextBox.Name = "insertTemplateTextBox";
        this.insertTemplateTextBox.Size = new System.Drawing.Size(274, 356);
        this.insertTemplateTextBox.TabIndex = 4;
        this.insertTemplateTextBox.Text = "";
        // 
        // insertWarningLabel
        // 
        this.insertWarningLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.insertWarningLabel.BackColor = System.Drawing.Color.White;
        this.insertWarningLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.insertWarningLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.insertWarningLabel.ForeColor = System.Drawing.Color.DarkRed;
        this.insertWarningLabel.Location = new System.Drawing.Point(261, 49);
        this.insertWarningLabel.Name = "insertWarningLabel";
        this.insertWarningLabel.Size = new System.Drawing.Size(294, 244);
        this.insertWarningLabel.TabIndex = 67;
        this.insertWarningLabel.Text = "Warning: Indented Subqueries May Trigger Failure When Using One Template For Bot" +
            "h Single And Batch";
        this.insertWarningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // updateTabPage
        // 
        this.updateTabPage.BackColor = System.Drawing.SystemColors.Control;
        this.updateTabPage.Controls.Add(this.createUpdateCheckBox);
        this.updateTabPage.Controls.Add(this.updateColumnsLabel);
        this.updateTabPage.Controls.Add(this.updateReturnRowCheckBox);
        this.updateTabPage.Controls.Add(this.updatePrefixTextBox);
        this.updateTabPage.Controls.Add(this.updateSuffixTextBox);
        this.updateTabPage.Controls.Add(this.updateTemplatePanel);
        this.updateTabPage.Controls.Add(this.updateWarningLabel);
        this.updateTabPage.Location = new System.Drawing.Point(4, 43);
        this.updateTabPage.Name = "updateTabPage";
        this.updateTabPage.Size = new System.Drawing.Size(236, 139);
        this.updateTabPage.TabIndex = 3;
        this.updateTabPage.Text = "Update";
        // 
        // createUpdateCheckBox
        // 
        this.createUpdateCheckBox.AutoSize = true;
        this.createUpdateCheckBox.BackColor = System.Drawing.SystemColors.Control;
        this.createUpdateCheckBox.Checked = true;
        this.createUpdateCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.createUpdateCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.createUpdateCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
        this.createUpdateCheckBox.Location = new System.Drawing.Point(49, 49);
        this.createUpdateCheckBox.Name = "createUpdateCheckBox";
        this.createUpdateCheckBox.Size = new System.Drawing.Size(99, 78);
        this.createUpdateCheckBox.TabIndex = 95;
        this.createUpdateCheckBox.Text = "Create";
        this.createUpdateCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
        this.createUpdateCheckBox.UseVisualStyleBackColor = false;
        // 
        // updateColumnsLabel
        // 
        this.updateColumnsLabel.AutoSize = true;
        this.updateColumnsLabel.Location = new System.Drawing.Point(60, 293);
        this.updateColumnsLabel.Name = "updateColumnsLabel";
        this.updateColumnsLabel.Size = new System.Drawing.Size(348, 13);
        this.updateColumnsLabel.TabIndex = 246;
        this.updateColumnsLabel.Text = "Primary Key and Returning Columns";
        // 
        // updateReturnRowCheckBox
        // 
        this.updateReturnRowCheckBox.AutoSize = true;
        this.updateReturnRowCheckBox.Checked = true;
        this.updateReturnRowCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.updateReturnRowCheckBox.Location = new System.Drawing.Point(49, 31);
        this.updateReturnRowCheckBox.Name = "updateReturnRowCheckBox";
        this.updateReturnRowCheckBox.Size = new System.Drawing.Size(25, 78);
        this.updateReturnRowCheckBox.TabIndex = 216;
        this.updateReturnRowCheckBox.Text = "Return Row";
        this.updateReturnRowCheckBox.UseVisualStyleBackColor = true;
        this.updateReturnRowCheckBox.CheckedChanged += new System.EventHandler(this.UpdateReturnRowCheckedChanged);
        // 
        // updatePrefixTextBox
        // 
        this.updatePrefixTextBox.Location = new System.Drawing.Point(49, 51);
        this.updatePrefixTextBox.Name = "updatePrefixTextBox";
        this.updatePrefixTextBox.Size = new System.Drawing.Size(293, 20);
        this.updatePrefixTextBox.TabIndex = 218;
        this.updatePrefixTextBox.Text = "USP";
        // 
        // updateSuffixTextBox
        // 
        this.updateSuffixTextBox.Location = new System.Drawing.Point(232, 51);
        this.updateSuffixTextBox.Name = "updateSuffixTextBox";
        this.updateSuffixTextBox.Size = new System.Drawing.Size(252, 20);
        this.updateSuffixTextBox.TabIndex = 185;
        this.updateSuffixTextBox.Text = "Update";
        // 
        // updateTemplatePanel
        // 
        this.updateTemplatePanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right;
        this.updateTemplatePanel.BackColor = System.Drawing.Color.White;
        this.updateTemplatePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.updateTemplatePanel.Controls.Add(this.updateTemplateTextBox);
        this.updateTemplatePanel.Location = new System.Drawing.Point(49, 342);
        this.updateTemplatePanel.Name = "updateTemplatePanel";
        this.updateTemplatePanel.Size = new System.Drawing.Size(530, 586);
        this.updateTemplatePanel.TabIndex = 268;
        // 
        // updateTemplateTextBox
        // 
        this.updateTemplateTextBox.AcceptsTab = true;
        this.updateTemplateTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.updateTemplateTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
        this.updateTemplateTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.updateTemplateTextBox.Location = new System.Drawing.Point(0, 0);
        this.updateTemplateTextBox.Name = "updateTemplateTextBox";
        this.updateTemplateTextBox.Size = new System.Drawing.Size(274, 356);
        this.updateTemplateTextBox.TabIndex = 4;
        this.updateTemplateTextBox.Text = "";
        // 
        // updateWarningLabel
        // 
        this.updateWarningLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.updateWarningLabel.BackColor = System.Drawing.Color.White;
        this.updateWarningLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.updateWarningLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.updateWarningLabel.ForeColor = System.Drawing.Color.DarkRed;
        this.updateWarningLabel.Location = new System.Drawing.Point(261, 49);
        this.updateWarningLabel.Name = "updateWarningLabel";
        this.updateWarningLabel.Size = new System.Drawing.Size(294, 244);
        this.updateWarningLabel.TabIndex = 67;
        this.updateWarningLabel.Text = "Warning: Indented Subqueries May Trigger Failure When Using One Template For Bot" +
            "h Single And Batch";
        this.updateWarningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // deleteTabPage
        // 
        this.deleteTabPage.BackColor = System.Drawing.SystemColors.Control;
        this.deleteTabPage.Controls.Add(this.createDeleteCheckBox);
        this.deleteTabPage.Controls.Add(this.deleteColumnsLabel);
        this.deleteTabPage.Controls.Add(this.deletePrefixTextBox);
        this.deleteTabPage.Controls.Add(this.deleteSuffixTextBox);
        this.deleteTabPage.Controls.Add(this.deleteTemplatePanel);
        this.deleteTabPage.Controls.Add(this.deleteWarningLabel);
        this.deleteTabPage.Location = new System.Drawing.Point(4, 43);
        this.deleteTabPage.Name = "deleteTabPage";
        this.deleteTabPage.Size = new System.Drawing.Size(236, 139);
        this.deleteTabPage.TabIndex = 4;
        this.deleteTabPage.Text = "Delete";
        // 
        // createDeleteCheckBox
        // 
        this.createDeleteCheckBox.AutoSize = true;
        this.createDeleteCheckBox.BackColor = System.Drawing.SystemColors.Control;
        this.createDeleteCheckBox.Checked = true;
        this.createDeleteCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.createDeleteCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.createDeleteCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
        this.createDeleteCheckBox.Location = new System.Drawing.Point(49, 49);
        this.createDeleteCheckBox.Name = "createDeleteCheckBox";
        this.createDeleteCheckBox.Size = new System.Drawing.Size(99, 78);
        this.createDeleteCheckBox.TabIndex = 98;
        this.createDeleteCheckBox.Text = "Create";
        this.createDeleteCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
        this.createDeleteCheckBox.UseVisualStyleBackColor = false;
        // 
        // deleteColumnsLabel
        // 
        this.deleteColumnsLabel.AutoSize = true;
        this.deleteColumnsLabel.Location = new System.Drawing.Point(60, 293);
        this.deleteColumnsLabel.Name = "deleteColumnsLabel";
        this.deleteColumnsLabel.Size = new System.Drawing.Size(348, 13);
        this.deleteColumnsLabel.TabIndex = 216;
        this.deleteColumnsLabel.Text = "Primary Key and Returning Columns";
        // 
        // deletePrefixTextBox
        // 
        this.deletePrefixTextBox.Location = new System.Drawing.Point(49, 51);
        this.deletePrefixTextBox.Name = "deletePrefixTextBox";
        this.deletePrefixTextBox.Size = new System.Drawing.Size(293, 20);
        this.deletePrefixTextBox.TabIndex = 218;
        this.deletePrefixTextBox.Text = "USP";
        // 
        // deleteSuffixTextBox
        // 
        this.deleteSuffixTextBox.Location = new System.Drawing.Point(232, 51);
        this.deleteSuffixTextBox.Name = "deleteSuffixTextBox";
        this.deleteSuffixTextBox.Size = new System.Drawing.Size(252, 20);
        this.deleteSuffixTextBox.TabIndex = 185;
        this.deleteSuffixTextBox.Text = "Delete";
        // 
        // deleteTemplatePanel
        // 
        this.deleteTemplatePanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right;
        this.deleteTemplatePanel.BackColor = System.Drawing.Color.White;
        this.deleteTemplatePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.deleteTemplatePanel.Controls.Add(this.deleteTemplateTextBox);
        this.deleteTemplatePanel.Location = new System.Drawing.Point(49, 342);
        this.deleteTemplatePanel.Name = "deleteTemplatePanel";
        this.deleteTemplatePanel.Size = new System.Drawing.Size(530, 586);
        this.deleteTemplatePanel.TabIndex = 268;
        // 
        // deleteTemplateTextBox
        // 
        this.deleteTemplateTextBox.AcceptsTab = true;
        this.deleteTemplateTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.deleteTemplateTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
        this.deleteTemplateTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.deleteTemplateTextBox.Location = new System.Drawing.Point(0, 0);
        this.deleteTemplateTextBox.Name = "deleteTemplateTextBox";
        this.deleteTemplateTextBox.Size = new System.Drawing.Size(274, 356);
        this.deleteTemplateTextBox.TabIndex = 4;
        this.deleteTemplateTextBox.Text = "";
        // 
        // deleteWarningLabel
        // 
        this.deleteWarningLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.deleteWarningLabel.BackColor = System.Drawing.Color.White;
        this.deleteWarningLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.deleteWarningLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.deleteWarningLabel.ForeColor = System.Drawing.Color.DarkRed;
        this.deleteWarningLabel.Location = new System.Drawing.Point(261, 49);
        this.deleteWarningLabel.Name = "deleteWarningLabel";
        this.deleteWarningLabel.Size = new System.Drawing.Size(294, 244);
        this.deleteWarningLabel.TabIndex = 67;
        this.deleteWarningLabel.Text = "Warning: Indented Subqueries May Trigger Failure When Using One Template For Bot" +
            "h Single And Batch";
        this.deleteWarningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // titleLabel
        // 
        this.titleLabel.AutoSize = true;
        this.titleLabel.Location = new System.Drawing.Point(587, 78);
        this.titleLabel.Name = "titleLabel";
        this.titleLabel.Size = new System.Drawing.Size(319, 13);
        this.titleLabel.TabIndex = 367;
        this.titleLabel.Text = "SSMSToolsPack CRUD Generator";
        // 
        // settingsLabel
        // 
        this.settingsLabel.AutoSize = true;
        this.settingsLabel.Location = new System.Drawing.Point(75, 78);
        this.settingsLabel.Name = "settingsLabel";
        this.settingsLabel.Size = new System.Drawing.Size(95, 13);
        this.settingsLabel.TabIndex = 270;
        this.settingsLabel.Text = "Settings";
        // 
        // CRUDGeneratorSettingsDlg
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(104, 105);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.settingsLabel);
        this.Controls.Add(this.settingsTabControl);
        this.Controls.Add(this.enabledCheckBox);
        this.Name = "CRUDGeneratorSettingsDlg";
        this.Text = "CRUD Generator Settings";
        this.Controls.SetChildIndex(this.enabledCheckBox, 0);
        this.Controls.SetChildIndex(this.settingsTabControl, 0);
        this.Controls.SetChildIndex(this.settingsLabel, 0);
        this.Controls.SetChildIndex(this.titleLabel, 0);
        this.settingsTabControl.ResumeLayout(false);
        this.generalTabPage.ResumeLayout(false);
        this.generalTabPage.PerformLayout();
        this.templatesGroupBox.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.templatesGrid)).EndInit();
        this.helpGroupBox.ResumeLayout(false);
        this.helpGroupBox.PerformLayout();
        this.selectTabPage.ResumeLayout(false);
        this.selectTabPage.PerformLayout();
        this.selectTemplatePanel.ResumeLayout(false);
        this.insertTabPage.ResumeLayout(false);
        this.insertTabPage.PerformLayout();
        this.insertTemplatePanel.ResumeLayout(false);
        this.updateTabPage.ResumeLayout(false);
        this.updateTabPage.PerformLayout();
        this.updateTemplatePanel.ResumeLayout(false);
        this.deleteTabPage.ResumeLayout(false);
        this.deleteTabPage.PerformLayout();
        this.deleteTemplatePanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
