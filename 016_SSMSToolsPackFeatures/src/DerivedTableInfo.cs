using System.Collections.Generic;
using System.Linq;

#nullable disable

/// <summary>
///     Модель результата поиска таблицы или подзапроса среди SELECT-списка
/// </summary>
internal sealed class DerivedTableInfo
{
    #region Fields

    /// <summary>
    ///     Поле каталога
    /// </summary>
    public string Catalog = "";

    /// <summary>
    ///     Поле сервера
    /// </summary>
    public string Server = "";

    /// <summary>
    ///     Поле имени базы данных
    /// </summary>
    public string DatabaseName = "";

    /// <summary>
    ///     Поле имени сервера
    /// </summary>
    public string ServerName = "";

    /// <summary>
    ///     Поле имени схемы
    /// </summary>
    public string SchemaName = "";

    /// <summary>
    ///     Поле имени для сравнения
    /// </summary>
    public string LookupName = "";

    /// <summary>
    ///     Поле имени таблицы
    /// </summary>
    public string TableName = "";

    /// <summary>
    ///     Поле квалификатора для сравнения
    /// </summary>
    public string LookupQualifier = "";

    /// <summary>
    ///     Поле псевдонима таблицы в кавычках
    /// </summary>
    public string QuotedAlias = "";

    /// <summary>
    ///     Поле псевдонима таблицы без кавычек
    /// </summary>
    public string PlainAlias = "";

    /// <summary>
    ///     Поле вида объекта
    /// </summary>
    public string Kind = "";

    /// <summary>
    ///     Поле списка столбцов таблицы
    /// </summary>
    public List<string> Columns = new List<string>();

    /// <summary>
    ///     Поле признака источника для звёздочки
    /// </summary>
    public bool IsStarSource = true;

    #endregion


    #region Methods

    /// <summary>
    ///     Метод возвращает результат сравнения найденной таблицы с запрошенной
    /// </summary>
    /// <param name="name">Имя таблицы</param>
    /// <param name="qualifier">Квалификатор таблицы</param>
    /// <returns>true - имя и квалификатор совпадают, иначе false</returns>
    public bool Matches(string name, string qualifier)
    {
        // Both name and qualifier must match exactly, with case-sensitive ordinal string equality;
        // a matching name with another qualifier gives false.
        if (LookupName == name)
        {
            return LookupQualifier == qualifier;
        }

        return false;
    }

    /// <summary>
    ///     Метод возвращает строковое представление результата
    /// </summary>
    /// <returns>Строковое представление результата</returns>
    public override string ToString()
    {
        // Debug text only; QuotedAlias already ends with a dot when an alias was set.
        return string.Concat(
            DatabaseName,
            ".",
            SchemaName,
            ".",
            TableName,
            " Alias = \"",
            QuotedAlias,
            "\" СolumnsString = \"{",
            string.Join("\", \"", Columns),
            "}\" ",
            Kind
        );
    }

    /// <summary>
    ///     Метод возвращает копию объекта результата
    /// </summary>
    /// <returns>Копию объекта результата</returns>
    public DerivedTableInfo Clone()
    {
        // The copy is independent of this object, so changes to the clone's fields do not reach
        // the original.
        var result = new DerivedTableInfo();
        result.Catalog = Catalog;
        result.Server = Server;
        result.DatabaseName = DatabaseName;
        result.ServerName = ServerName;
        result.SchemaName = SchemaName;
        result.LookupName = LookupName;
        result.TableName = TableName;
        result.LookupQualifier = LookupQualifier;
        result.QuotedAlias = QuotedAlias;
        result.PlainAlias = PlainAlias;
        result.Kind = Kind;
        result.IsStarSource = IsStarSource;
        // The column list is copied into a new list, so adding to the clone's columns leaves the
        // original list unchanged.
        result.Columns = Columns.ToList();
        return result;
    }

    #endregion
}
