/*
 * Tree node that holds a name, a byte payload and an index, with links to its parent and children.
 * Path is built from the node's ancestors. Children can be found by comparing payloads byte for
 * byte.
 */
using System.Collections.Generic;
using System.Linq;

public class ResourceNode
{
    /// <summary>
    /// The index defaults to 0.
    /// </summary>
    public ResourceNode(string name, byte[] data)
        : this(name, data, 0)
    {
    }

    public ResourceNode(string name, byte[] data, int index)
    {
        this.Name = name;
        this.Data = data;
        this.Index = index;
        this.Children = new List<ResourceNode>();
    }

    public string Name { get; private set; }
    public byte[] Data { get; private set; }
    public int Index { get; private set; }

    private string path = "";

    public ResourceNode Parent { get; private set; }
    public List<ResourceNode> Children { get; private set; }

    /// <summary>
    /// Built on the first read by walking up to the root, then cached. With root "A" and child "B",
    /// the child's path is "(B)" after the first pass and "(A).(B)" after the second. Attaching the
    /// node elsewhere later does not change a cached value.
    /// </summary>
    public string Path
    {
        get
        {
            if (string.IsNullOrEmpty(path))
            {
                ResourceNode node = this;

                while (node != null)
                {
                    this.path = "(" + node.Name + ")" + (string.IsNullOrEmpty(path) ? "" : "." + this.path);
                    node = node.Parent;
                }
            }
            return path;
        }
    }

    public void AddChild(ResourceNode child)
    {
        this.AttachChild(child, true);
    }

    /// <summary>
    /// With setParent false, the child is listed here but keeps its old Parent, so its Path goes on
    /// following that parent. The same child can be added twice.
    /// </summary>
    public void AttachChild(ResourceNode child, bool setParent)
    {
        if (setParent)
        {
            child.Parent = this;
        }
        this.Children.Add(child);
    }

    /// <summary>
    /// SequenceEqual compares the bytes in order and needs the same length, so a shorter or longer
    /// array counts as different.
    /// </summary>
    public bool DataEquals(byte[] data)
    {
        return this.Data.SequenceEqual(data);
    }

    public List<ResourceNode> FindChildrenByData(byte[] data)
    {
        return this.Children.Where(child => child.Data.SequenceEqual(data)).ToList();
    }
}
