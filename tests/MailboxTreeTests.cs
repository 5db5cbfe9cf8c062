/*
 * Exercises the mailbox list and the mailbox folder tree through their public members. A shared
 * fixture builds a small folder tree whose nodes are addressed by unique id, so lookups pass a
 * folder built from just the id. The tests cover sorting and finding mailboxes, path, parent and
 * size queries on the tree, merging selection flags from one tree into another, and the generic
 * tree node.
 */
using System;
using System.Linq;
using Office365Backup.Common;
using Office365Backup.Common.Settings;
using Xunit;

namespace Backup.Tests
{
    public class MailboxTreeTests
    {
        /// <summary>
        /// Builds Top (id 0, size 1) holding Inbox (1, 100) and then Sent (4, 50); Inbox holds Work
        /// (2, 20) and Home (3, 30). Indexers such as root[0][0] reach Work by child position.
        /// </summary>
        private static CMailboxFolderNode Tree()
        {
            var root = new CMailboxFolderNode(new CMailboxFolder("Top", "0", 1));
            var inbox = root.AddChild(new CMailboxFolder("Inbox", "1", 100));
            inbox.AddChildren(new CMailboxFolder("Work", "2", 20), new CMailboxFolder("Home", "3", 30));
            root.AddChild(new CMailboxFolder("Sent", "4", 50));
            return root;
        }

        [Fact]
        public void MailboxesAreFoundRemovedAndSorted()
        {
            var mailboxes = new CMailboxCollection();
            mailboxes.AddRange(new[] { new CMailbox("carol@contoso.example", "carol", Guid.NewGuid()), new CMailbox("anna@contoso.example", "Zed", Guid.NewGuid()), new CMailbox("bob@contoso.example", "adam", Guid.NewGuid()) });
            mailboxes.Add(CMailbox.CreatePublicFoldersMailbox());

            mailboxes.SortByName(true);
            // Uppercase names come before lowercase ones, as in an ordinal comparison.
            Assert.Equal(new[] { "Public Folders", "Zed", "adam", "carol" }, mailboxes.Select(x => x.Name));
            mailboxes.SortByEmail(false);
            Assert.Equal("carol@contoso.example", mailboxes[0].EmailAddress);
            Assert.True(mailboxes.Find("Public Folders").IsPublicFoldersRoot);
            // Lookup by address is case-sensitive, so the uppercase form is not found.
            Assert.Null(mailboxes.Find("ANNA@contoso.example"));
            mailboxes.Remove("anna@contoso.example");
            Assert.Equal(3, mailboxes.Count);
            // The expected mailbox has another name and an empty GUID, so this assertion relies on
            // equality matching on the address.
            Assert.Equal(new CMailbox("bob@contoso.example", "other", Guid.Empty), mailboxes.Find("bob@contoso.example"));
        }

        [Fact]
        public void FolderTreeGivesPathsParentsAndSizes()
        {
            var root = Tree();
            var work = new CMailboxFolder("2");

            // Folders are matched by unique id, and the path leaves out the root's name.
            Assert.Equal("Inbox/Work", root.GetFullPath(work));
            Assert.Equal(string.Empty, root.GetFullPath(new CMailboxFolder("9")));
            // Parents come nearest first and end at the root; the root itself and unknown ids both
            // give null.
            Assert.Equal(new[] { "Inbox", "Top" }, root.GetParents(work).Select(x => x.Name));
            Assert.Null(root.GetParents(new CMailboxFolder("0")));
            Assert.Null(root.GetParents(new CMailboxFolder("9")));
            Assert.Equal(100, root.GetFolderSize(new CMailboxFolder("1")));
            // With subfolders included, the size adds the children: 100 + 20 + 30 = 150. An
            // unknown id gives -1.
            Assert.Equal(150, root.GetFolderSize(new CMailboxFolder("1") { InlcudeSubfolders = true }));
            Assert.Equal(-1, root.GetFolderSize(new CMailboxFolder("9")));
            Assert.True(root.SetFolderSize(work, 25));
            Assert.Equal(25, root[0][0].Value.FolderSize);
            Assert.Equal(new[] { "0", "1", "2", "3", "4" }, root.Flatten().Select(x => x.UniqueId));
            // The display name formats the size with one decimal in the current culture, so the
            // expected text is built with string.Format.
            Assert.Equal(string.Format("Inbox ({0:0.0} KB)", 100), root[0].Value.DisplayName);
            Assert.True(new CMailboxFolderNode().IsEmpty);
        }

        [Fact]
        public void MergeCopiesTheFlagsOfMatchingFolders()
        {
            var root = Tree();
            var selection = Tree();
            selection[0].Value.IsSynchronized = true;
            selection[0].Value.InlcudeSubfolders = true;
            selection[1].Value.IsSynchronized = true;
            root[1].Value.IsSynchronized = false;
            // Notes (id 5) becomes root[2] and has no match in the selection tree.
            root.AddChild(new CMailboxFolder("Notes", "5")).Value.IsSynchronized = true;

            // Not empty, because Notes is synchronized.
            Assert.False(new CMailboxFolderTreeSet(root).IsEmpty());
            root.Merge(selection);

            Assert.True(root[0].Value.IsSynchronized && root[0].Value.InlcudeSubfolders);
            Assert.True(root[1].Value.IsSynchronized);
            // Including subfolders on Inbox is copied only as a flag, so Work's own flag stays
            // false.
            Assert.False(root[0][0].Value.IsSynchronized);
            // Folders missing from the selection keep their own flags.
            Assert.True(root[2].Value.IsSynchronized);
            // A freshly built tree has no synchronized folder, and a null tree also counts as
            // empty.
            Assert.True(new CMailboxFolderTreeSet(Tree()).IsEmpty());
            Assert.True(new CMailboxFolderTreeSet(null).IsEmpty());
        }

        [Fact]
        public void GenericTreeNodesKeepTheirChildren()
        {
            var root = new TreeNode<string>("root");
            var children = root.AddChildren("a", "b");
            children[0].AddChild("c");
            root.AddChild(new TreeNode<string>("a"));

            // AddChildren returns the new nodes, each with Parent set to the node they were added
            // to.
            Assert.Same(root, children[1].Parent);
            Assert.Equal(new[] { "root", "a", "c", "b" }, root.Flatten());
            Assert.True(root.RemoveChild(children[1]));
            Assert.Equal(2, root.Children.Count);
        }
    }
}
