/*
 * Holds plain data types. TextOptions carries a flag, a title and a description. ResourceNode
 * builds a tree; each node has a name, a byte block, an index and a child list, and its Parent is
 * set when it is added through Add. CategorizedResourceNode adds four strings that are set only in
 * its constructor.
 */
using System.Collections.Generic;
using System.Linq;

public class TextOptions
{
	public bool enabled;

	public string title = "";

	public string description = "";
}

/// <summary>
/// Tree node with a name and a block of data.
/// </summary>
public class ResourceNode
{
	private string m_Name = null;

	private byte[] m_Data = null;

	private int m_Index = 0;

	private string m_Path = "";

	private ResourceNode m_Parent = null;
	private List<ResourceNode> m_Children = new List<ResourceNode>();

	public ResourceNode(string name, byte[] data) : this(name, data, 0)
	{
	}

	public ResourceNode(string name, byte[] data, int index)
	{
		Name = name;
		Data = data;
		Index = index;
	}

	public string Name
	{
		get
		{
			return m_Name;
		}
		private set
		{
			m_Name = value;
		}
	}

	public byte[] Data
	{
		get
		{
			return m_Data;
		}
		private set
		{
			m_Data = value;
		}
	}

	public int Index
	{
		get
		{
			return m_Index;
		}
		private set
		{
			m_Index = value;
		}
	}

	public ResourceNode Parent
	{
		get
		{
			return m_Parent;
		}
		private set
		{
			m_Parent = value;
		}
	}

	public List<ResourceNode> Children
	{
		get
		{
			return m_Children;
		}
		private set
		{
			m_Children = value;
		}
	}

	public string Path
	{
		get
		{
			// The path is built on the first read and then cached. Re-parenting a node later, or
			// reading the path before the node is attached, leaves a stale value.
			if (string.IsNullOrEmpty(m_Path))
			{
				ResourceNode node = this;
				while (node != null)
				{
					// Walking from this node up to the root prepends each name wrapped in two
					// marker strings, joined by a separator. For C under B under A the result is
					// wrap(A) sep wrap(B) sep wrap(C), with the root first.
					m_Path = StringTable.fe(3804) + node.Name + StringTable.fe(3806) + (string.IsNullOrEmpty(m_Path) ? "" : StringTable.fe(3800) + m_Path);
					node = node.Parent;
				}
			}
			return m_Path;
		}
	}

	public void Add(ResourceNode Node)
	{
		Attach(Node, true);
	}

	/// <summary>
	/// With AutoParent false, the child is listed here but keeps its old Parent, so its Path will
	/// not include this node. Repeated adds are not detected.
	/// </summary>
	public void Attach(ResourceNode Node, bool AutoParent)
	{
		if (AutoParent)
		{
			Node.Parent = this;
		}
		m_Children.Add(Node);
	}

	public bool HasData(byte[] Other)
	{
		// Compares byte by byte and needs the same length. Enumerable.SequenceEqual throws
		// ArgumentNullException if either array is null.
		return Enumerable.SequenceEqual(m_Data, Other);
	}

	public List<ResourceNode> FindChildrenByData(byte[] data)
	{
		// Returns a new list, in child order, of the direct children whose data equals the given
		// bytes. Deeper descendants are not searched.
		return m_Children.Where((ResourceNode node) => Enumerable.SequenceEqual(node.m_Data, data)).ToList();
	}
}

public class CategorizedResourceNode : ResourceNode
{
	private string m_Category;

	private string m_Label;

	private string m_Culture;

	private string m_Suffix;

	public CategorizedResourceNode(string name, byte[] data, int index, string category, string label, string culture, string suffix) : base(name, data, index)
	{
		Category = category;
		Culture = culture;
		Suffix = suffix;
		Label = label;
	}

	public string Category
	{
		get
		{
			return m_Category;
		}
		private set
		{
			m_Category = value;
		}
	}

	public string Label
	{
		get
		{
			return m_Label;
		}
		private set
		{
			m_Label = value;
		}
	}

	public string Culture
	{
		get
		{
			return m_Culture;
		}
		private set
		{
			m_Culture = value;
		}
	}

	public string Suffix
	{
		get
		{
			return m_Suffix;
		}
		private set
		{
			m_Suffix = value;
		}
	}
}
