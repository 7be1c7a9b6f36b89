/*
 * A tree node identified by a name, a byte-array key and an index, linking to its parent and its
 * children. AddChild sets the child's parent link. Attach can skip that link, in which case upward
 * walks from the child stop at the child. Keys are compared element by element, not by reference.
 * FullPath is built by walking up through parents and is cached after the first time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class ResourceNode {

	private string name;

	private byte[] key;

	private int index;

	private ResourceNode parent;

	private List<ResourceNode> children;

	public ResourceNode(string name, byte[] key)
		: this(name, key, 0) { }

	private string fullPath = "";

	public ResourceNode(string name, byte[] key, int index) {
		this.Name = name;
		this.Key = key;
		this.Index = index;
		this.Children = new List<ResourceNode>();
	}

	public string Name {
		get { return this.name; }
		private set { this.name = value; }
	}

	public byte[] Key {
		get { return this.key; }
		private set { this.key = value; }
	}

	public int Index {
		get { return this.index; }
		private set { this.index = value; }
	}

	public ResourceNode Parent {
		get { return this.parent; }
		private set { this.parent = value; }
	}

	public List<ResourceNode> Children {
		get { return this.children; }
		private set { this.children = value; }
	}

	public string FullPath {
		get {
			// The path is computed only while the cache is empty, so a parent attached after the
			// first read is not reflected.
			if (string.IsNullOrEmpty(this.fullPath)) {
				ResourceNode node = this;
				do {
					// Each step wraps the current node's name in two resource strings and prepends
					// it to the path built so far, joined by a third. For child C under root R,
					// the first step gives the wrapped C, and the second gives the wrapped R,
					// separator, then the wrapped C: root first.
					this.fullPath = EmbeddedResourceLoader.GetDataValue(5739) + node.Name + EmbeddedResourceLoader.GetDataValue(5733)
						+ (string.IsNullOrEmpty(this.fullPath) ? "" : EmbeddedResourceLoader.GetDataValue(5735) + this.fullPath);
					node = node.Parent;
				} while (node != null);
			}
			return this.fullPath;
		}
	}

	public void AddChild(ResourceNode child) {
		this.Attach(child, true);
	}

	/// <summary>
	/// With setParent false, the child appears in Children but its Parent is not changed.
	/// </summary>
	public void Attach(ResourceNode child, bool setParent) {
		if (setParent) {
			child.Parent = this;
		}
		this.Children.Add(child);
	}

	public bool HasKey(byte[] key) {
		return this.Key.SequenceEqual(key);
	}

	public List<ResourceNode> FindChildrenByKey(byte[] key) {
		return this.Children.Where(child => child.Key.SequenceEqual(key)).ToList();
	}
}
