/*
 * Tree node holding a label, a byte-array payload and an integer index, linked to a parent and a
 * list of children. Children are added through AddChild or Attach, and Parent is set only when
 * asked. Child lookups compare payloads byte by byte. Path is built by walking up the parent links
 * on first read.
 */
#region using...

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

public class TreeNode2
{
	private string mstring_label;
	private byte[] mby_value;
	private int m_ID;
	private TreeNode2 m_parent;
	private List<TreeNode2> mlist_children;

	public TreeNode2(string sLabel, byte[] by) : this(sLabel, by, 0)
	{
	}

	/// <summary>
	/// Cached result of Path; empty means it has not been computed yet.
	/// </summary>
	private string _address = "";

	public TreeNode2(string sLabel, byte[] by, int ID)
	{
		Name = sLabel;
		Content = by;
		Index = ID;
		Children = new List<TreeNode2>();
	}

	public string Name { get => mstring_label; private set => mstring_label = value; }
	public byte[] Content { get => mby_value; private set => mby_value = value; }
	public int Index { get => m_ID; private set => m_ID = value; }
	public TreeNode2 Parent { get => m_parent; private set => m_parent = value; }
	public List<TreeNode2> Children { get => mlist_children; private set => mlist_children = value; }

	public string Path
	{
		get
		{

			if ((string.IsNullOrEmpty(_address)))
			{
				TreeNode2 node = this;
				while (node != null)
				{
					// Each node's name is prefixed with ".\" and placed in front of the text built
					// so far. For a chain a > b > c, reading Path on c yields ".\a\.\b\.\c".
					_address = ".\\" + node.Name + ((string.IsNullOrEmpty(_address)) ? "" : @"\" + _address);
					node = node.Parent;
				}
			}
			// Once computed, the value is reused even if the node is later attached to a different
			// parent.
			return _address;
		}
	}

	public void AddChild(TreeNode2 btreenode)
	{
		Attach(btreenode, true);
	}

	public void Attach(TreeNode2 btreenode, bool bMakeParent)
	{
		// With bMakeParent false, the child joins this list but keeps its old Parent, so its Path
		// does not include this node.
		if (bMakeParent) btreenode.Parent = this;
		Children.Add(btreenode);

	}

	public bool ContentEquals(byte[] ba1)
	{
		// SequenceEqual throws if either Content or ba1 is null.
		return Content.SequenceEqual(ba1);
	}

	public List<TreeNode2> FindChildrenByContent(byte[] ba1)
	{
		// Searches only direct children and returns a new list in insertion order, empty when none
		// match.
		return Children.Where(a => a.ContentEquals(ba1)).ToList();
	}

}
