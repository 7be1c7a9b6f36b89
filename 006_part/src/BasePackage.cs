/*
 * Provides small immutable pair and triple value types with component-wise equality, a base class
 * that saves and restores an ApplicationSettingsBase's properties as XML, and a BackgroundWorker
 * that tracks progress and owns one disposable resource. The serializer does nothing until a
 * subclass overrides AppSettings. WriteXml emits one settings element tagged with the settings
 * group name, and ReadXml later finds that element and converts each value back using the type
 * name stored beside it. The worker copies each progress report into Progress. A resource handed
 * to SetResource is released either by CancelAndRelease or when the worker is disposed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Specialized;

/// <summary>
/// Immutable three-value holder. Equals and GetHashCode compare each component with its default
/// comparer, so triples with equal components behave as the same dictionary key.
/// </summary>
internal sealed class Triple<T0, T1, T2>
{
    private readonly T0 first;
    private readonly T1 second;
    private readonly T2 third;
    public T0 GetFirst()
    {
        return first;
    }
    public T1 GetSecond()
    {
        return second;
    }
    public T2 GetThird()
    {
        return third;
    }

    public Triple(T0 firstValue, T1 secondValue, T2 thirdValue)
    {
        first = firstValue;
        second = secondValue;
        third = thirdValue;
    }

    /// <summary>
    /// The as-cast yields null for a null argument or any other type, so after the same-instance
    /// shortcut those cases return false.
    /// </summary>
    public override bool Equals(object o)
    {
        var tuple = o as Triple<T0, T1, T2>;
        if (ReferenceEquals(this, tuple))
            return true;
        if (tuple == null)
            return false;
        if (!EqualityComparer<T0>.Default.Equals(first, tuple.first))
            return false;
        if (!EqualityComparer<T1>.Default.Equals(second, tuple.second))
            return false;
        return EqualityComparer<T2>.Default.Equals(third, tuple.third);
    }

    public override int GetHashCode()
    {
        // Combines the component hashes by repeated multiply-and-add, so equal components always
        // give equal hashes, as Equals requires.
        return ((ConstantReader.fh(2) * ConstantReader.fh(3) + EqualityComparer<T0>.Default.GetHashCode(first)) * ConstantReader.fh(3) + EqualityComparer<T1>.Default.GetHashCode(second)) * ConstantReader.fh(3) + EqualityComparer<T2>.Default.GetHashCode(third);
    }

    public override string ToString()
    {
        // string.Format renders a null argument as empty text, so Triple(1, null, "x") prints "(1,
        // , x)".
        return string.Format(null, "({0}, {1}, {2})", new object[]
        {
            (first != null ? first.ToString() : null),
            (second != null ? second.ToString() : null),
            (third != null ? third.ToString() : null)
        });
    }
}
/// <summary>
/// Two-value counterpart of Triple with the same equality, hashing and formatting rules.
/// </summary>
internal sealed class Pair<TFirst, TSecond>
{
    private readonly TFirst first;
    private readonly TSecond second;
    public TFirst GetFirst()
    {
        return first;
    }
    public TSecond GetSecond()
    {
        return second;
    }

    public Pair(TFirst firstValue, TSecond secondValue)
    {
        first = firstValue;
        second = secondValue;
    }

    public override bool Equals(object o)
    {
        var tuple = o as Pair<TFirst, TSecond>;
        if (ReferenceEquals(this, tuple))
            return true;
        if (tuple == null)
            return false;
        if (!EqualityComparer<TFirst>.Default.Equals(first, tuple.first))
            return false;
        return EqualityComparer<TSecond>.Default.Equals(second, tuple.second);
    }

    public override int GetHashCode()
    {
        // Starts from a different seed factor than Triple but uses the same multiply-and-add
        // chain.
        return (ConstantReader.fh(6) * ConstantReader.fh(3) + EqualityComparer<TFirst>.Default.GetHashCode(first)) * ConstantReader.fh(3) + EqualityComparer<TSecond>.Default.GetHashCode(second);
    }

    public override string ToString()
    {
        return string.Format(null, "({0}, {1})", new object[]
        {
            (first != null ? first.ToString() : null),
            (second != null ? second.ToString() : null)
        });
    }
}
/// <summary>
/// Subclasses supply AppSettings. The base class maps those settings to and from XML so several
/// groups can share one document.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public abstract class SettingsXmlSerializerBase
{
    private ExplorerContext context;

    protected SettingsXmlSerializerBase(ExplorerContext res)
    {
        context = res;
    }

    public ExplorerContext Owner
    {
        get
        {
            return context;
        }
    }

    public virtual void Initialize()
    {
    }

    /// <summary>
    /// The null default makes both WriteXml and ReadXml return immediately.
    /// </summary>
    public virtual ApplicationSettingsBase AppSettings
    {
        get
        {
            return null;
        }
    }

    public virtual void WriteXml(XmlTextWriter w)
    {
        if (this.AppSettings == null)
            return;
        // Writes settings with a context attribute, then for each property a setting element with
        // name, value and context children, in that order.
        w.WriteStartElement("settings");
        w.WriteAttributeString("context", this.AppSettings.Context["GroupName"].ToString());
        foreach (SettingsProperty item in this.AppSettings.Properties)
        {
            // Null-valued properties are not written, so on reading they keep whatever value they
            // already had.
            if (this.AppSettings[item.Name] == null)
                continue;
            w.WriteStartElement("setting");
            w.WriteStartElement("name");
            w.WriteString(item.Name);
            w.WriteEndElement();
            w.WriteStartElement("value");
            // A StringCollection is written as one string element per entry so ReadXml can rebuild
            // it item by item; any other value is written as its invariant-culture text.
            if (this.AppSettings[item.Name] is StringCollection)
            {
                foreach (string s in this.AppSettings[item.Name] as StringCollection)
                {
                    w.WriteStartElement("string");
                    w.WriteString(s);
                    w.WriteEndElement();
                }
            }
            else
                w.WriteString(Convert.ToString(this.AppSettings[item.Name], System.Globalization.CultureInfo.InvariantCulture));
            w.WriteEndElement();
            w.WriteStartElement("context");
            // The context child holds the value's assembly-qualified type name, which ReadXml
            // resolves to convert the text back.
            w.WriteString(this.AppSettings[item.Name].GetType().AssemblyQualifiedName);
            w.WriteEndElement();
            w.WriteEndElement();
        }
        w.WriteEndElement();
    }

    public virtual void ReadXml(XmlDocument x)
    {
        if (this.AppSettings == null)
            return;
        // Looks only among direct children of the document root for the settings element whose
        // context attribute equals this group name.
        var settingsNode = x.DocumentElement.SelectSingleNode("settings[@context='" + this.AppSettings.Context["GroupName"].ToString() + "']");
        if (settingsNode == null)
            return;
        foreach (XmlNode settingNode in settingsNode.ChildNodes)
        {
            // Children are read by position (0 name, 1 value, 2 type), matching the order WriteXml
            // writes them. Names that are not current properties are skipped.
            XmlNode nameNode = settingNode.ChildNodes[0];
            if (this.AppSettings.Properties[nameNode.InnerText] == null)
                continue;
            XmlNode typeNode = settingNode.ChildNodes[2];
            XmlNode valueNode = settingNode.ChildNodes[1];
            // Replaces a token in the stored type name with a full assembly name before
            // Type.GetType resolves it.
            Type settingType = Type.GetType(typeNode.InnerText.Replace("AsmCs", "ExtSQL, Version=7.2.1.0, Culture=neutral, PublicKeyToken=null"));
            // A StringCollection is rebuilt from each string child. Any other type is parsed with
            // the invariant culture, mirroring WriteXml, so "1.5" written for a double reads back
            // as 1.5.
            if (settingType == typeof(StringCollection))
            {
                StringCollection destination = new StringCollection();
                foreach (XmlNode item2 in settingNode.ChildNodes[1].ChildNodes)
                    destination.Add(item2.InnerText);
                this.AppSettings[nameNode.InnerText] = destination;
            }
            else
                this.AppSettings[nameNode.InnerText] = Convert.ChangeType(valueNode.InnerText, settingType, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public virtual void Refresh()
    {
    }

}
/// <summary>
/// BackgroundWorker that also carries display text, a tag and a resource that can be cancelled and
/// released.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public class CancellableSqlWorker : System.ComponentModel.BackgroundWorker
{
    private IDisposable resource;
    private object tag;
    private string label;
    private string description;
    private int progress;

    /// <summary>
    /// Starts Progress at 0 and both texts as empty strings rather than null. It subscribes to its
    /// own ProgressChanged event so Progress follows each report.
    /// </summary>
    public CancellableSqlWorker()
    {
        this.Progress = 0;
        this.ProgressChanged += new ProgressChangedEventHandler(this.HandleProgressChanged);
        this.Description = "";
        this.Label = "";
    }

    /// <summary>
    /// Stores the percentage passed to ReportProgress. For example, ReportProgress(40) leaves
    /// Progress at 40.
    /// </summary>
    private void HandleProgressChanged(object o, ProgressChangedEventArgs p)
    {
        this.Progress = p.ProgressPercentage;
    }

    public object Tag
    {
        get
        {
            return tag;
        }
        set
        {
            tag = value;
        }
    }

    public string Label
    {
        get
        {
            return label;
        }
        set
        {
            label = value;
        }
    }

    public string Description
    {
        get
        {
            return description;
        }
        set
        {
            description = value;
        }
    }

    public int Progress
    {
        get
        {
            return progress;
        }
        set
        {
            progress = value;
        }
    }

    /// <summary>
    /// Overwrites the stored reference and does not dispose any earlier resource.
    /// </summary>
    public void SetResource(IDisposable obj)
    {
        resource = obj;
    }

    /// <summary>
    /// A SqlCommand is cancelled before being disposed so its running query stops. Clearing the
    /// field afterwards makes a repeat call, and a later Dispose, do nothing.
    /// </summary>
    public void CancelAndRelease()
    {
        if (resource == null)
            return;
        var command = resource as System.Data.SqlClient.SqlCommand;
        if (command != null)
            command.Cancel();
        resource.Dispose();
        resource = null;
    }

    /// <summary>
    /// Disposes a resource that is still held without cancelling it, then lets the base worker
    /// dispose.
    /// </summary>
    protected override void Dispose(bool p8)
    {
        if (this.resource != null)
        {
            this.resource.Dispose();
            this.resource = null;
        }
        base.Dispose(p8);
    }
}
