/*
 * Provides generic immutable tuple types with value equality, an abstract base for storing a
 * package's settings as XML, and a BackgroundWorker that carries progress and an attached
 * resource. SettingsStoreBase writes each non-null property of its Settings object as a key, value
 * and type triple in SaveToXml. LoadFromXml finds the matching package node and rebuilds each
 * value from the stored type name. ProgressWorker records the last reported percentage, a payload
 * and two strings, and can cancel and dispose an attached SqlCommand or other disposable.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Configuration;
using System.Collections.Specialized;
using System.Data.SqlClient;

#region Types génériques

/// <summary>
/// Immutable holder of three values compared by value, so Equals and GetHashCode agree and an
/// instance can serve as a dictionary key.
/// </summary>
internal sealed class Triple<T0, T1, T2>
{
    private readonly T0 m_Item1;
    private readonly T1 m_Item2;
    private readonly T2 m_Item3;

    public T0 First() { return m_Item1; }
    public T1 Second() { return m_Item2; }
    public T2 Third() { return m_Item3; }

    public Triple(T0 item1, T1 item2, T2 item3)
    {
        m_Item1 = item1;
        m_Item2 = item2;
        m_Item3 = item3;
    }

    // override object.Equals
    public override bool Equals(object obj)
    {
        // The same reference gives true; a null or differently typed obj makes the cast yield null
        // and gives false; otherwise items are compared in order with the default comparer,
        // stopping at the first difference.
        var _with1 = this;
        var _with2 = obj as Triple<T0, T1, T2>;
        if (ReferenceEquals(_with1, _with2))
            return true;
        if (_with2 == null)
            return false;

        if (!EqualityComparer<T0>.Default.Equals(m_Item1, _with2.m_Item1))
            return false;
        if (!EqualityComparer<T1>.Default.Equals(m_Item2, _with2.m_Item2))
            return false;
        return EqualityComparer<T2>.Default.Equals(m_Item3, _with2.m_Item3);
    }

    // override object.GetHashCode
    public override int GetHashCode()
    {
        // Seeds with 13, then for each item multiplies by 31 and adds that item's hash. For item
        // hashes 1, 2 and 3 this gives 13*31+1=404, 404*31+2=12526, and 12526*31+3=388309.
        int _hash = 13;
        _hash = 31 * _hash + EqualityComparer<T0>.Default.GetHashCode(m_Item1);
        _hash = 31 * _hash + EqualityComparer<T1>.Default.GetHashCode(m_Item2);
        return 31 * _hash + EqualityComparer<T2>.Default.GetHashCode(m_Item3);
    }

    // override object.ToString
    public override string ToString()
    {
        // A null item is passed as null and shows as empty text, so items 1, null and "x" give
        // "(1, , x)".
        return string.Format(null, "({0}, {1}, {2})", m_Item1 != null ? m_Item1.ToString() : null, m_Item2 != null ? m_Item2.ToString() : null, m_Item3 != null ? m_Item3.ToString() : null);
    }
}

/// <summary>
/// Two-value counterpart of Triple, with the same equality, hashing and formatting rules.
/// </summary>
internal sealed class Pair<T0, T1>
{
    private readonly T0 m_Item1;
    private readonly T1 m_Item2;

    public T0 First() { return m_Item1; }
    public T1 Second() { return m_Item2; }

    public Pair(T0 item1, T1 item2)
    {
        m_Item1 = item1;
        m_Item2 = item2;
    }

    // override object.Equals
    public override bool Equals(object obj)
    {
        var _with3 = this;
        var _with4 = obj as Pair<T0, T1>;
        if (ReferenceEquals(_with3, _with4))
            return true;
        if (_with4 == null)
            return false;

        if (!EqualityComparer<T0>.Default.Equals(m_Item1, _with4.m_Item1))
            return false;
        return EqualityComparer<T1>.Default.Equals(m_Item2, _with4.m_Item2);
    }

    // override object.GetHashCode
    public override int GetHashCode()
    {
        // Uses seed 11 instead of 13, so item hashes 1 and 2 give 11*31+1=342, then
        // 342*31+2=10604.
        int _hash = 11;
        _hash = 31 * _hash + EqualityComparer<T0>.Default.GetHashCode(m_Item1);
        return 31 * _hash + EqualityComparer<T1>.Default.GetHashCode(m_Item2);
    }

    // override object.ToString
    public override string ToString()
    {
        return string.Format(null, "({0}, {1})", m_Item1 != null ? m_Item1.ToString() : null, m_Item2 != null ? m_Item2.ToString() : null);
    }
}

#endregion

#region Base

/// <summary>
/// Base par défaut des SSMSTools
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public abstract partial class SettingsStoreBase
{

    #region "Variables Privées"

    //Variable réference au "parent"
    private VsAddIn2 m_parent;

    #endregion

    #region "Constructeur"

    /// <summary>
    /// Keeps the owning add-in, which subclasses reach through Owner.
    /// </summary>
    protected SettingsStoreBase(VsAddIn2 parent)
    {
        //Constructeur
        m_parent = parent;
    }

    #endregion

    #region "Propriétés"

    public VsAddIn2 Owner
    {
        get
        {
            return m_parent;
        }
    }

    #endregion

    #region "Méthodes Virtuelles"

    /// <summary>
    /// Empty hook that subclasses may override; the base does nothing here.
    /// </summary>
    public virtual void Reset()
    {
    }

    /// <summary>
    /// Retourne les propriétés Globales du "Package"
    /// </summary>
    /// <remarks></remarks>
    public virtual ApplicationSettingsBase Settings
    {
        // A null here makes both SaveToXml and LoadFromXml return at once, so a subclass must
        // override this to have anything stored.
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Méthode pour l'écriture des options
    /// To override for custom Config file
    /// </summary>
    /// <param name="writer"></param>
    /// <remarks></remarks>
    public virtual void SaveToXml(XmlTextWriter writer)
    {
        //Vérifie s'il y as des Options a enregistrer
        if (Settings == null)
            return;
        // One section per store, with its name taken from the settings Context entry. Each item
        // holds key, value and type children in that order, and LoadFromXml reads them by position
        // 0, 1 and 2.
        writer.WriteStartElement(CT_SECTION);
        writer.WriteAttributeString(CT_ATTNAME, ((object)(Settings.Context[CT_GROUPE_NAME]).ToString()).ToString());

        foreach (SettingsProperty pro in Settings.Properties)
        {
            // Properties whose current value is null are skipped, because their type name could
            // not be taken from the value.
            if (Settings[pro.Name] == null)
                continue;
            writer.WriteStartElement(CT_ITEM_NAME);
            writer.WriteStartElement(CT_ITEM_KEY);
            writer.WriteString(pro.Name);
            writer.WriteEndElement();
            writer.WriteStartElement(CT_ATTVALUE);

            // A StringCollection is written as one child "value" element per string so LoadFromXml
            // can rebuild it. Any other type is written as its invariant-culture text.
            if (Settings[pro.Name] is StringCollection)
            {
                foreach (string _strValeur in (StringCollection)Settings[pro.Name])
                {
                    writer.WriteStartElement("value");
                    writer.WriteString(_strValeur);
                    writer.WriteEndElement();
                }
            }
            else
            {
                // Invariant culture keeps numbers and dates readable whatever the machine locale;
                // LoadFromXml converts back with the same culture.
                writer.WriteString(Convert.ToString(Settings[pro.Name], System.Globalization.CultureInfo.InvariantCulture));
            }
            writer.WriteEndElement();
            writer.WriteStartElement(CT_ATTNAME);
            // The assembly-qualified type name written here is what LoadFromXml passes to
            // Type.GetType to pick the conversion.
            writer.WriteString(Settings[pro.Name].GetType().AssemblyQualifiedName);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }

    /// <summary>
    /// Méthode pour la lecture des Options
    /// </summary>
    /// <param name="doc"></param>
    /// <remarks></remarks>
    public virtual void LoadFromXml(XmlDocument doc)
    {
        if (Settings == null)
            return;
        // The package is found by a name attribute equal to the same Context entry. A missing node
        // leaves every setting at its current value.
        var _nodeSetting = doc.DocumentElement.SelectSingleNode("packages/package[@name='" + Settings.Context[CT_GROUPE_NAME].ToString() + "']");
        if (_nodeSetting == null)
            return;
        foreach (XmlNode _node in _nodeSetting.ChildNodes)
        {
            // Children are read by position as key, value and type. Items whose key is not a known
            // property are ignored.
            XmlNode _xnodename = _node.ChildNodes[0];
            XmlNode _xnodevalue = _node.ChildNodes[1];
            XmlNode _xnodetype = _node.ChildNodes[2];
            if (Settings.Properties[_xnodename.InnerText] != null)
            {
                // The version text inside the stored type name is replaced before the type is
                // resolved.
                Type propertyType = Type.GetType(_xnodetype.InnerText.Replace(", Version=2.1.0.0", ", Version=3.1.0.0"));
                // A StringCollection is rebuilt from each child of the value node, in document
                // order, replacing the old collection.
                if (propertyType == typeof(System.Collections.Specialized.StringCollection))
                {
                    var collection = new StringCollection();
                    foreach (XmlNode _node1 in _node.ChildNodes[1].ChildNodes)
                    {
                        collection.Add(_node1.InnerText);
                    }
                    Settings[_xnodename.InnerText] = collection;
                }
                else
                {
                    // Any other type is parsed from the value text by Convert.ChangeType with the
                    // invariant culture.
                    Settings[_xnodename.InnerText] = Convert.ChangeType(_xnodevalue.InnerText, propertyType, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }
    }

    /// <summary>
    /// Empty hook for subclasses to override.
    /// </summary>
    public virtual void Finish()
    {
    }

    #endregion
}

#endregion

#region Base Worker

/// <summary>
/// BackgroundWorker that also holds a payload, two display strings, the last progress value and one
/// disposable resource.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public class ProgressWorker : BackgroundWorker
{

    #region "Variables privées"

    private IDisposable iDBCommand;
    private object _getObject;
    private string _getMessage, _getReportTitle;
    private int _progress;
    #endregion

    #region "Constructeur"

    public ProgressWorker() : base()
    {
        _progress = 0;
        _getMessage = "";
        _getReportTitle = "";
        // Keeps ProgressPercent in step with each ReportProgress call made by the worker.
        ProgressChanged += WorkerProgressChanged;
    }

    private void WorkerProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        _progress = e.ProgressPercentage;
    }

    #endregion

    #region "Propriétés"

    public object Payload
    {
        get
        {
            return _getObject;
        }
        set
        {
            _getObject = value;
        }
    }
    /// <summary>
    /// Title is backed by _getMessage and Status by _getReportTitle. Both start as empty strings,
    /// not null.
    /// </summary>
    public string Title
    {
        get
        {
            return _getMessage;
        }
        set
        {
            _getMessage = value;
        }
    }

    public string Status
    {
        get
        {
            return _getReportTitle;
        }
        set
        {
            _getReportTitle = value;
        }
    }

    public int ProgressPercent
    {
        //return the Progress of the worker
        get
        {
            return this._progress;
        }
        set
        {
            this._progress = value;
        }
    }

    #endregion

    #region "Méthodes"

    /// <summary>
    /// Holds a single resource; a later call replaces the earlier reference.
    /// </summary>
    public void AttachResource(IDisposable commandIDB)
    {
        //Set the IDBCommand for future-use in CancelAndDispose method
        iDBCommand = commandIDB;
    }

    /// <summary>
    /// A SqlCommand is cancelled before disposal so a running query is asked to stop. The field is
    /// then cleared, so a repeat call or a later Dispose finds nothing left to do.
    /// </summary>
    public void CancelAndDispose()
    {
        //Current May contains an IDBCommand like SqlCommand or SqlCeCommand
        //May be used to Cancel SQL query
        if (iDBCommand != null)
        {
            var _sqlCmd = iDBCommand as SqlCommand;
            if (_sqlCmd != null)
            {
                _sqlCmd.Cancel();
            }
            iDBCommand.Dispose();
            iDBCommand = null;
        }
    }

    /// <summary>
    /// Disposes any attached resource without cancelling it, then lets the base worker dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if ((iDBCommand != null))
        {
            iDBCommand.Dispose();
            iDBCommand = null;
        }
        base.Dispose(disposing);
    }

    #endregion

}

#endregion
