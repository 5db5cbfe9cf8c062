/*
 * Implements a generic tree in which each node holds a fixed value, a list of children and a
 * reference to its parent. Adding a child sets that child's Parent to this node. Traverse visits
 * values depth-first with each parent before its children, and Flatten returns the values as a
 * sequence in the same order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Office365Backup.Common
{
  public class TreeNode<T>
  {
    private readonly T _value;
    private readonly List<TreeNode<T>> _children = new List<TreeNode<T>>();

    public TreeNode(T value)
    {
      _value = value;
    }

    public TreeNode<T> this[int i]
    {
      get { return _children[i]; }
    }

    public TreeNode<T> Parent { get; private set; }

    public T Value { get { return _value; } }

    public ReadOnlyCollection<TreeNode<T>> Children
    {
      // Returns a read-only wrapper, so callers can change the children only through the add and
      // remove methods.
      get { return _children.AsReadOnly(); }
    }

    public TreeNode<T> AddChild(T value)
    {
      // Parent has a private setter, so these add methods are the only places it is assigned.
      var node = new TreeNode<T>(value) { Parent = this };
      _children.Add(node);
      return node;
    }

    public void AddChild(TreeNode<T> node)
    {
      node.Parent = this;
      _children.Add(node);
    }

    public TreeNode<T>[] AddChildren(params T[] values)
    {
      // Each value goes through AddChild(T), so the returned nodes keep the input order and
      // already have this node as their parent.
      return values.Select<T, TreeNode<T>>(AddChild).ToArray();
    }

    public bool RemoveChild(TreeNode<T> node)
    {
      // Returns false when the node is not a direct child of this node.
      return _children.Remove(node);
    }

    public void Traverse(Action<T> action)
    {
      action(Value);
      foreach (var child in _children)
        child.Traverse(action);
    }

    public IEnumerable<T> Flatten()
    {
      // Union drops duplicates by T's default equality, so a value stored at several nodes appears
      // only once. Values otherwise come out in the same parent-first order as Traverse.
      return new[] { Value }.Union(_children.SelectMany(x => x.Flatten()));
    }
  }
}
