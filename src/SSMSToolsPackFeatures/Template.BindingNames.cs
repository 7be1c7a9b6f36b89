/// <summary>
/// The template's statements under the flat names the CRUD settings page binds its controls to
/// (the same names as the generator's settings).
/// </summary>
public partial class Template
{
    public string SelectPrefix { get => Select.Prefix; set => Select.Prefix = value; }
    public string SelectSuffix { get => Select.Suffix; set => Select.Suffix = value; }
    public string SelectTemplate { get => Select.Template; set => Select.Template = value; }
    public bool SelectAllDataIfNullInput { get => Select.AllDataIfNullInput; set => Select.AllDataIfNullInput = value; }
    public bool CreateSprocSelect { get => Select.CreateSproc; set => Select.CreateSproc = value; }
    public string InsertPrefix { get => Insert.Prefix; set => Insert.Prefix = value; }
    public string InsertSuffix { get => Insert.Suffix; set => Insert.Suffix = value; }
    public string InsertTemplate { get => Insert.Template; set => Insert.Template = value; }
    public bool InsertReturnRow { get => Insert.ReturnRow; set => Insert.ReturnRow = value; }
    public bool CreateSprocInsert { get => Insert.CreateSproc; set => Insert.CreateSproc = value; }
    public string UpdatePrefix { get => Update.Prefix; set => Update.Prefix = value; }
    public string UpdateSuffix { get => Update.Suffix; set => Update.Suffix = value; }
    public string UpdateTemplate { get => Update.Template; set => Update.Template = value; }
    public bool UpdateReturnRow { get => Update.ReturnRow; set => Update.ReturnRow = value; }
    public bool CreateSprocUpdate { get => Update.CreateSproc; set => Update.CreateSproc = value; }
    public string DeletePrefix { get => Delete.Prefix; set => Delete.Prefix = value; }
    public string DeleteSuffix { get => Delete.Suffix; set => Delete.Suffix = value; }
    public string DeleteTemplate { get => Delete.Template; set => Delete.Template = value; }
    public bool CreateSprocDelete { get => Delete.CreateSproc; set => Delete.CreateSproc = value; }
}
