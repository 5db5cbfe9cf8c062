/*
 * Builds a tree of mailbox folders in which each node holds one folder, its parent link and its
 * child list. IsReference keeps the parent and child links as shared references when the tree is
 * serialized. Lookups go through Find, a depth-first search by folder equality from the node it is
 * called on, and the path, parent, size and merge operations all start from it. Merge copies the
 * synchronization flags of matching folders from a second tree into this one. Size queries give -1
 * or false when the node is empty or the folder is not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Office365Backup.Common.Settings;
using Office365Backup.Common.StorageModel;

namespace Office365Backup.Common
{
    [DataContract(Namespace = "http://www.backupvendor.example", IsReference = true)]
	public class CMailboxFolderNode
	{
        /// <summary>
        /// Leaves Value, Parent and Children null, which is the state IsEmpty checks for. AddChild
        /// and Traverse need Children to be set.
        /// </summary>
        public CMailboxFolderNode()
        {
        }

		public CMailboxFolderNode(CMailboxFolder value) 
		{
			Value = value;
			Children = new List<CMailboxFolderNode>();
		}

		/// <summary>
		/// Adds the new node to the parent's Children, so the link exists on both sides. A null
		/// parent gives a root node.
		/// </summary>
		public CMailboxFolderNode(CMailboxFolderNode parentNode, CMailboxFolder value) : this(value)
		{
			Parent = parentNode;
			if (Parent != null)
			{
				Parent.Children.Add(this);
			}
		}

		/// <summary>
		/// Wraps parent in a new node that has no parent of its own, so the result hangs under a
		/// root built here.
		/// </summary>
		public CMailboxFolderNode(CMailboxFolder parent, CMailboxFolder value) : this(new CMailboxFolderNode(parent), value)
        {
        }

        /// <summary>
        /// For each folder in this tree, finds the equal folder in other and copies its
        /// IsSynchronized and InlcudeSubfolders flags. Folders missing from other keep their flags,
        /// and folders found only in other are not added.
        /// </summary>
        public void Merge(CMailboxFolderNode other)
        {
            if (other == null)
            {
                return;
            }

            Traverse(x =>
            {
                var folderNode = other.Find(x);
                if (folderNode != null)
                {
                    x.IsSynchronized = folderNode.Value.IsSynchronized;
                    x.InlcudeSubfolders = folderNode.Value.InlcudeSubfolders;
                }
            });
        }

        public CMailboxFolderNode this[int i]
        {
            get
            {
                return Children[i];
            }
        }		

		[DataMember]
		public CMailboxFolderNode Parent { get; set; }

        [DataMember]
		public CMailboxFolder Value { get; set; }

		[DataMember]
		public List<CMailboxFolderNode> Children { get; set; }
		
		public CMailboxFolderNode AddChild(CMailboxFolder value)
		{
			var node = new CMailboxFolderNode(value) { Parent = this };
			Children.Add(node);
			return node;
		}

		/// <summary>
		/// Adds node to this node's Children but sets its Parent to parentNode. Callers pass this
		/// node as parentNode to keep both links consistent.
		/// </summary>
		public void AddChild(CMailboxFolderNode node, CMailboxFolderNode parentNode)
		{
			node.Parent = parentNode;
			Children.Add(node);
		}

        /// <summary>
        /// Joins folder names with '/' from the found node up to the root, leaving the root out.
        /// For root &gt; Inbox &gt; Projects, Projects gives 'Inbox/Projects'. A root folder gives
        /// its own name, and an unknown folder gives an empty string.
        /// </summary>
        public string GetFullPath(CMailboxFolder value)
        {
            var folderNode = Find(value);
            if (folderNode != null)
            {
                var path = folderNode.Value.Name;
                var current = folderNode.Parent;

                while (current != null && current.Parent != null)
                {
                    path = current.Value.Name + "/" + path;
                    current = current.Parent;
                }

                return path;
            }

            return string.Empty;
        }
		
		public CMailboxFolderNode[] AddChildren(params CMailboxFolder[] values)
		{
			return values.Select(AddChild).ToArray();
		}

		public bool RemoveChild(CMailboxFolderNode node)
		{
			return Children.Remove(node);
		}

		public void Traverse(Action<CMailboxFolder> action)
		{
			action(Value);

			foreach (var child in Children)
			{
				child.Traverse(action);
			}
		}

        /// <summary>
        /// Walks the tree in pre-order and stops at the first folder for which func returns false,
        /// returning false. A result of true means every folder passed.
        /// </summary>
        public bool Traverse(Func<CMailboxFolder, bool> func)
        {
            if (!func(Value))
            {
                return false;
            }

            foreach (var child in Children)
            {
                if (!child.Traverse(func))
                {
                    return false;
                }
            }

            return true;
        }

		public void TraverseNodes(Action<CMailboxFolderNode> action)
		{
			action(this);

			foreach (var child in Children)
			{
				child.TraverseNodes(action);
			}
		}

		/// <summary>
		/// Lists ancestors from the nearest parent up to the root. It returns null, not an empty
		/// list, when the folder is absent or is the root.
		/// </summary>
		public IEnumerable<CMailboxFolder> GetParents(CMailboxFolder folder)
		{
			var node = Find(folder);
			if (node == null)
				return null;

			if (node.Parent == null)
				return null;

			var list = new List<CMailboxFolder>();
			while (node.Parent != null)
			{
				list.Add(node.Parent.Value);
				node = node.Parent;
			}

			return list;
		} 

		/// <summary>
		/// Searches depth-first in pre-order and calls Equals on each visited Value, so every
		/// visited node needs a non-null Value. If two folders are equal, the first one found wins.
		/// </summary>
		public CMailboxFolderNode Find(CMailboxFolder folder)
		{
			if (Value.Equals(folder))
                return this;
			
			foreach (var child in Children)
			{
				var node = Find(child, folder);
				if (node != null)
					return node;

			}

			return null;
		}

		private CMailboxFolderNode Find(CMailboxFolderNode node, CMailboxFolder folder)
		{
			if (node.Value.Equals(folder))
				return node;

			foreach (var child in node.Children)
			{
                var childFolder = Find(child, folder);
                if (childFolder != null)
                    return childFolder;
			}

			return null;
		}

		/// <summary>
		/// Union drops folders that compare equal, so each appears once. This folder comes first,
		/// followed by each child's subtree in turn.
		/// </summary>
		public IEnumerable<CMailboxFolder> Flatten()
		{
			var current = new[] { Value };

			return current
				.Union(Children.SelectMany(x => x.Flatten()));
		}

        public bool IsEmpty
        {
            get
            {
                return Value == null
                    && Parent == null
                    && Children == null;
            }
        }

        /// <summary>
        /// The flag is read from the argument, not from the stored folder. With node 10 and
        /// children 5 and 7, the result is 22 when subfolders are included and 10 when they are
        /// not.
        /// </summary>
        public long GetFolderSize(CMailboxFolder folder)
        {
            if (!IsEmpty)
            {
                var node = Find(folder);
                if (node != null)
                {
					if (!folder.InlcudeSubfolders)
					{
						return node.Value.FolderSize;
					}

                    return node.Flatten().Sum(x => x.FolderSize);
                }
            }

            return -1L; 
        }

        /// <summary>
        /// Writes lSize onto the tree's own folder object found by equality, not onto the argument.
        /// </summary>
        public bool SetFolderSize(CMailboxFolder folder, long lSize)
        {
            if (!IsEmpty)
            {
                var node = Find(folder);
                if (node != null)
                {
                	node.Value.FolderSize = lSize;
                	return true;
                }
            }

            return false;
        }
    }
}
