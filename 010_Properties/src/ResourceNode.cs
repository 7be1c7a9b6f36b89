using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Represents a single node in a tree of byte data.
/// </summary>
public class ResourceNode
{

    #region Constructors ////////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Shortcut constructor that starts Index at zero.
    /// </summary>
    public ResourceNode(string label, byte[] data) : this(label, data, 0)
    {
    }

    /// <summary>
    /// Parent stays null until the node is added through AddChild or AttachChild with setParent
    /// true.
    /// </summary>
    public ResourceNode(string label, byte[] data, int bitPos)
    {
        Name = label;
        Data = data;
        Index = bitPos;
        // Children always starts as an empty list, so a node that is never given children can be
        // walked without a null check.
        Children = new List<ResourceNode>();
    }

    #endregion Constructors /////////////////////////////////////////////////////////////////////////////////////////////////



    #region Properties //////////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// A short string representing the data.
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// The data stored in this node.
    /// </summary>
    public byte[] Data { get; private set; }

    /// <summary>
    /// The index of this node.
    /// </summary>
    public int Index { get; private set; }

    /// <summary>
    /// The parent of this node.
    /// </summary>
    public ResourceNode Parent { get; private set; }

    /// <summary>
    /// The children of this node.
    /// Only leaf nodes have no children.
    /// </summary>
    public List<ResourceNode> Children { get; private set; }

    #endregion Properties ///////////////////////////////////////////////////////////////////////////////////////////////////



    #region Public Methods //////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Adds a child node and makes this node its parent.
    /// </summary>
    /// <param name="child">The child node.</param>
    public void AddChild(ResourceNode child)
    {
        AttachChild(child, true);
    }

    /// <summary>
    /// Adds a child node, optionally making this node its parent.
    /// </summary>
    /// <param name="child">The child node.</param>
    /// <param name="setParent">Whether to set the child's parent.</param>
    public void AttachChild(ResourceNode child, bool setParent)
    {
        // When setParent is false the child is listed here but keeps its old Parent, so its Path
        // follows that other chain and not this node.
        if (setParent)
        {
            child.Parent = this;
        }

        // Duplicates are not checked, so adding the same child twice lists it twice.
        Children.Add(child);
    }

    /// <summary>
    /// Determines whether the <see cref="ResourceNode"/> has the specified byte[] data.
    /// </summary>
    /// <param name="data">The byte[] data to compare.</param>
    public bool HasSameData(byte[] data)
    {
        // Throws if either array is null, because SequenceEqual needs both sequences.
        return Data.SequenceEqual(data);
    }

    /// <summary>
    /// Get the children of this node that have a specific byte[] value.
    /// </summary>
    /// <param name="byteValue">The byte so search for.</param>
    public List<ResourceNode> FindChildrenByData(byte[] byteValue)
    {
        // Returns a new list each call, so changing it leaves Children as it is.
        return Children.Where(o => o.Data.SequenceEqual(byteValue)).ToList();
    }

    #endregion Public Methods ///////////////////////////////////////////////////////////////////////////////////////////////



    #region ToString ////////////////////////////////////////////////////////////////////////////////////////////////////////

    public string Path
    {
        get
        {
            // The path is built once and cached in _os, so a later reparent or a rename higher up
            // is not reflected.
            if (string.IsNullOrEmpty(_os))
            {
                // Walks from this node up to the root, putting each ancestor in front, so the root
                // ends up first. For a root "a" with a child "b" the child's path is
                // "->a<-->->b<-".
                ResourceNode _tn =
                    this;

                while (_tn !=
                    null)
                {
                    // Each name is wrapped as "->name<-", and a further "->" goes between it and
                    // the part already built.
                    _os =
                        "->" +
                        _tn.Name +
                        "<-" +
                        (string.IsNullOrEmpty(_os) ? "" : "->" + _os);

                    _tn =
                        _tn.Parent;
                }
            }

            return
                _os;
        }
    }
    #endregion ToString /////////////////////////////////////////////////////////////////////////////////////////////////////

    #region Fileds //////////////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// The label, the parent's node label + the label
    /// </summary>
    private string _os = "";

    #endregion Fields ///////////////////////////////////////////////////////////////////////////////////////////////////////

}
