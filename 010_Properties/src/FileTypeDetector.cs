/*
 * Identifies what a byte buffer holds by walking an ordered list of byte signatures, each tied to
 * a fixed offset and, for some, an extra validator that inspects ZIP entry names, UTF-16 text
 * markers or PE header fields. The first signature whose bytes match and whose validator passes
 * decides the result. Anything unmatched, or an empty buffer, is reported as plain UTF-8 text.
 * FileTypeResult carries the type name, extension and category back to the caller, and
 * FileSignature pairs a pattern with its offset, labels and optional validator. A separate base
 * class writes a settings object's non-null properties into an override element keyed by page name
 * and reads them back from the same shape.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml;
using Task = System.Threading.Tasks.Task;

/// <summary>
/// Holds one detection outcome; the constructor fills all three values through the property
/// setters.
/// </summary>
public class FileTypeResult
{
    private string typeName;
    private string extension;
    private string category;

    public string TypeName
    {
        get
        {
            return this.typeName;
        }
        set
        {
            this.typeName = value;
        }
    }

    public string Extension
    {
        get
        {
            return this.extension;
        }
        set
        {
            this.extension = value;
        }
    }

    public string Category
    {
        get
        {
            return this.category;
        }
        set
        {
            this.category = value;
        }
    }

    public FileTypeResult(string typeName, string extension, string category)
    {
        this.TypeName = typeName;
        Extension = extension;
        Category = category;
    }

    /// <summary>
    /// Produces the category, a slash and the type name, then the extension wrapped in acceptable
    /// tags; string.Concat treats a null value as empty text.
    /// </summary>
    public override string ToString()
    {
        return string.Concat(new string[6]
        {
      Category,
      "/",
      TypeName,
      "<acceptable>",
      Extension,
      "</acceptable>"
        });
    }
}

/// <summary>
/// One entry of the detector's table: Pattern must appear byte for byte starting at Offset, and
/// Validator, when set, receives the whole buffer only after that byte match succeeds.
/// </summary>
public class FileSignature
{
    private byte[] pattern;
    private int offset;
    private string typeName;
    private string extension;
    private string category;
    private Func<byte[], bool> validator;

    public byte[] Pattern
    {
        get
        {
            return this.pattern;
        }
        set
        {
            this.pattern = value;
        }
    }

    public int Offset
    {
        get
        {
            return this.offset;
        }
        set
        {
            this.offset = value;
        }
    }

    public string TypeName
    {
        get
        {
            return this.typeName;
        }
        set
        {
            this.typeName = value;
        }
    }

    public string Extension
    {
        get
        {
            return this.extension;
        }
        set
        {
            this.extension = value;
        }
    }

    public string Category
    {
        get
        {
            return this.category;
        }
        set
        {
            this.category = value;
        }
    }

    public Func<byte[], bool> Validator
    {
        get
        {
            return this.validator;
        }
        set
        {
            this.validator = value;
        }
    }

    public FileSignature(byte[] pattern, int offset, string typeName, string extension, string category, Func<byte[], bool> validator = null)
    {
        this.Pattern = pattern;
        Offset = offset;
        this.TypeName = typeName;
        this.Extension = extension;
        Category = category;
        Validator = validator;
    }
}

public partial class FileTypeDetector
{
    /// <summary>
    /// Built once per detector by CreateSignatures; list order is priority, because DetectCore
    /// returns on the first signature that matches.
    /// </summary>
    private readonly List<FileSignature> signatures;

    public FileTypeDetector()
    {
        signatures = CreateSignatures();
    }

    /// <summary>
    /// Throws for null, while an empty array is passed on and gets the plain-text result.
    /// </summary>
    public FileTypeResult Detect(byte[] data)
    {
        if (data == null)
        {
            throw new ArgumentNullException("data");
        }
        return DetectCore(data);
    }

    private FileTypeResult DetectCore(byte[] data)
    {
        if (data == null || data.Length == 0)
        {
            return new FileTypeResult("UTF-8", "Given content may only contain printable characters.", "text/plain");
        }
        foreach (FileSignature signature in signatures)
        {
            // The validator runs only after the bytes match, so costlier checks such as opening a
            // ZIP archive are limited to candidate buffers.
            if (MatchesSignature(data, signature) && (signature.Validator == null || signature.Validator(data)))
            {
                return new FileTypeResult(signature.TypeName, signature.Extension, signature.Category);
            }
        }
        return new FileTypeResult("UTF-8", "Given content may only contain printable characters.", "text/plain");
    }

    private bool MatchesSignature(byte[] data, FileSignature select)
    {
        int num = data.Length;
        // Example: offset 4 with a 4-byte pattern needs at least 8 bytes, so a shorter buffer
        // fails here instead of indexing past its end.
        int num2 = select.Offset + select.Pattern.Length;
        if (num < num2)
        {
            return false;
        }
        for (int i = 0; i < select.Pattern.Length; i++)
        {
            if (data[select.Offset + i] != select.Pattern[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Opens the buffer as a ZIP archive and reports whether any entry's full path starts with the
    /// given prefix, ignoring case; any exception while reading, such as a buffer that is not a
    /// valid archive, is swallowed and counts as no match.
    /// </summary>
    private bool ContainsZipEntry(byte[] data, string s)
    {
        try
        {
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                using (ZipArchive zipArchive = new ZipArchive(memoryStream, ZipArchiveMode.Read))
                {
                    using (IEnumerator<ZipArchiveEntry> enumerator = zipArchive.Entries.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            if (enumerator.Current.FullName.StartsWith(s, StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// True if any of the three paths occurs as UTF-16 text, and the slide-layouts path is searched
    /// only when the first two are absent; the document and spreadsheet variants below follow the
    /// same two-step pattern.
    /// </summary>
    private bool ContainsPresentationMarkers(byte[] data)
    {
        if (!ContainsUnicodeString(data, "docProps/presentation.xml") && !ContainsUnicodeString(data, "ppt/presentation.xml"))
        {
            return ContainsUnicodeString(data, "ppt/slideLayouts");
        }
        return true;
    }

    private bool ContainsDocumentMarkers(byte[] data)
    {
        if (!ContainsUnicodeString(data, "word/document.xml"))
        {
            return ContainsUnicodeString(data, "word/sectionProps.xml");
        }
        return true;
    }

    private bool ContainsSpreadsheetMarkers(byte[] data)
    {
        if (!ContainsUnicodeString(data, "xl/workbook.xml"))
        {
            return ContainsUnicodeString(data, "xl/worksheets");
        }
        return true;
    }

    /// <summary>
    /// Encodes the text as UTF-16 little-endian, two bytes per character, so "xl/" becomes six
    /// bytes with a zero byte after each letter, and searches the raw buffer for that sequence.
    /// </summary>
    private bool ContainsUnicodeString(byte[] data, string s)
    {
        byte[] bytes = Encoding.Unicode.GetBytes(s);
        return IndexOf(data, bytes) >= 0;
    }

    /// <summary>
    /// Brute-force search that returns the first start index or -1, and an empty pattern gives -1
    /// rather than 0. Example: a 10-byte buffer and a 3-byte pattern try starts 0 through 7.
    /// </summary>
    private int IndexOf(byte[] data, byte[] pattern)
    {
        if (pattern.Length == 0)
        {
            return -1;
        }
        int num = data.Length;
        int num2 = pattern.Length;
        if (num < num2)
        {
            return -1;
        }
        for (int i = 0; i <= num - num2; i++)
        {
            bool flag = true;
            for (int j = 0; j < pattern.Length; j++)
            {
                if (data[i + j] != pattern[j])
                {
                    flag = false;
                    break;
                }
            }
            if (flag)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Reads the header offset stored as an int at byte 60, then checks that the four bytes found
    /// there are the PE signature: P, E and two zero bytes.
    /// </summary>
    private bool IsPortableExecutable(byte[] data)
    {
        // The first 64 bytes form the DOS header, and its last four bytes hold the offset read
        // below.
        if (data.Length < 64)
        {
            return false;
        }
        int peOffset = BitConverter.ToInt32(data, 60);
        if (peOffset < 0)
        {
            return false;
        }
        // Compared against data.Length - 6 so offsets near int.MaxValue cannot overflow the sum.
        if (peOffset > data.Length - 6)
        {
            return false;
        }
        // With peOffset at most Length - 6, every index up to peOffset + 3 is inside the buffer.
        return data[peOffset] == 80 && data[peOffset + 1] == 69 && data[peOffset + 2] == 0 && data[peOffset + 3] == 0;
    }

    private bool HasDllFlag(byte[] data)
    {
        if (data.Length < 64)
        {
            return false;
        }
        int peOffset = BitConverter.ToInt32(data, 60);
        if (peOffset < 0)
        {
            return false;
        }
        // Skips the four-byte PE signature and the first 18 bytes of the COFF file header to reach
        // its two-byte Characteristics field; bit 0x2000 there marks a DLL.
        int characteristicsOffset = peOffset + 4 + 18;
        // Both bytes of the field must lie inside the buffer before they are read.
        if (characteristicsOffset + 2 > data.Length)
        {
            return false;
        }
        return (BitConverter.ToUInt16(data, characteristicsOffset) & 0x2000) != 0;
    }

    /// <summary>
    /// Each of these three checks looks for an entry under one top-level folder by reading the
    /// buffer as an actual archive through ContainsZipEntry.
    /// </summary>
    private bool IsSpreadsheetPackage(byte[] data)
    {
        return ContainsZipEntry(data, "xl/");
    }

    private bool IsWordPackage(byte[] data)
    {
        return ContainsZipEntry(data, "word/");
    }

    private bool IsPresentationPackage(byte[] data)
    {
        return ContainsZipEntry(data, "ppt/");
    }

    /// <summary>
    /// These route to the UTF-16 marker scans, which search raw bytes and do not need a readable
    /// archive.
    /// </summary>
    private bool IsLegacyPresentation(byte[] data)
    {
        return ContainsPresentationMarkers(data);
    }

    private bool IsLegacyDocument(byte[] data)
    {
        return ContainsDocumentMarkers(data);
    }

    private bool IsLegacySpreadsheet(byte[] data)
    {
        return ContainsSpreadsheetMarkers(data);
    }

    /// <summary>
    /// Both this and IsExecutable require a valid PE header, and the DLL flag then splits the two,
    /// so a PE buffer satisfies exactly one of them.
    /// </summary>
    private bool IsDll(byte[] data)
    {
        if (IsPortableExecutable(data))
        {
            return HasDllFlag(data);
        }
        return false;
    }

    private bool IsExecutable(byte[] data)
    {
        if (IsPortableExecutable(data))
        {
            return !HasDllFlag(data);
        }
        return false;
    }
}

/// <summary>
/// Base for objects that persist an ApplicationSettingsBase inside a larger XML document. The base
/// Settings returns null, which makes both XML methods return without doing anything until a
/// subclass supplies a settings object.
/// </summary>
[ComVisible(false)]
public abstract class SettingsSerializerBase
{
    private PackageHost parent;

    protected SettingsSerializerBase(PackageHost parent)
    {
        this.parent = parent;
    }

    /// <summary>
    /// The default completes at once without saving anything.
    /// </summary>
    public virtual async Task SaveAsync(CancellationToken cancel)
    {
        await Task.CompletedTask;
    }

    public PackageHost Context
    {
        get
        {
            return parent;
        }
    }

    public virtual void OnBeforeSave()
    {
    }

    public virtual ApplicationSettingsBase Settings
    {
        get
        {
            return null;
        }
    }

    public virtual void WriteSettingsXml(XmlTextWriter dest)
    {
        if (this.Settings == null)
        {
            return;
        }
        // Output shape: one override element tagged with the page name, holding a setting element
        // per non-null property, each with name, value and type children in that order;
        // ReadSettingsXml reads these children by position.
        dest.WriteStartElement("override");
        dest.WriteAttributeString("type", this.Settings.Context["RealPageName"].ToString());
        foreach (SettingsProperty property in this.Settings.Properties)
        {
            // Null values are skipped entirely, since the type element below calls GetType on the
            // value.
            if (this.Settings[property.Name] == null)
            {
                continue;
            }
            dest.WriteStartElement("setting");
            dest.WriteStartElement("name");
            dest.WriteString(property.Name);
            dest.WriteEndElement();
            dest.WriteStartElement("value");
            // String lists are written as one item element each so entries keep their boundaries;
            // other values use their invariant-culture text.
            if (this.Settings[property.Name] is StringCollection item)
            {
                foreach (string item2 in item)
                {
                    dest.WriteStartElement("item");
                    dest.WriteString(item2);
                    dest.WriteEndElement();
                }
            }
            else
            {
                dest.WriteString(Convert.ToString(this.Settings[property.Name], CultureInfo.InvariantCulture));
            }
            dest.WriteEndElement();
            dest.WriteStartElement("type");
            // The assembly-qualified name lets ReadSettingsXml resolve the type again with
            // Type.GetType.
            dest.WriteString(this.Settings[property.Name].GetType().AssemblyQualifiedName);
            dest.WriteEndElement();
            dest.WriteEndElement();
        }
        dest.WriteEndElement();
    }

    public virtual void ReadSettingsXml(XmlDocument src)
    {
        if (this.Settings == null)
        {
            return;
        }
        // Searches for the override under a pagesettings child of the document element, so the
        // written override elements must sit inside such a wrapper; the page name is placed
        // between double quotes in the query.
        XmlNode xmlNode = src.DocumentElement.SelectSingleNode("pagesettings/override[@type=\"" + this.Settings.Context["RealPageName"].ToString() + "\"]");
        if (xmlNode == null)
        {
            return;
        }
        foreach (XmlNode childNode in xmlNode.ChildNodes)
        {
            // Entries whose name is not a property of this settings object are skipped; children
            // are read by position: name first, then value, then type.
            if (this.Settings.Properties[childNode.ChildNodes[0].InnerText] == null)
            {
                continue;
            }
            XmlNode xmlNode2 = childNode.ChildNodes[0];
            XmlNode xmlNode3 = childNode.ChildNodes[1];
            XmlNode xmlNode4 = childNode.ChildNodes[2];
            // The stored type name is resolved as written; an unresolved type yields null here.
            Type type = Type.GetType(xmlNode4.InnerText);
            if (type == typeof(StringCollection))
            {
                // A new collection is built from the item children, so it replaces the current
                // value rather than extending it.
                StringCollection stringCollection = new StringCollection();
                foreach (XmlNode childNode2 in childNode.ChildNodes[1].ChildNodes)
                {
                    stringCollection.Add(childNode2.InnerText);
                }
                this.Settings[xmlNode2.InnerText] = stringCollection;
            }
            else
            {
                // Other types are converted from the stored invariant-culture text, which matches
                // how WriteSettingsXml wrote them; for example, a stored Int32 with value text 42
                // becomes the int 42.
                this.Settings[xmlNode2.InnerText] = Convert.ChangeType(xmlNode3.InnerText, type, CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// Empty by default, like OnBeforeSave, and an override can react once settings have been read.
    /// </summary>
    public virtual void OnAfterLoad()
    {
    }
}
