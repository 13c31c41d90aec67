/*
 * Builds a directory tree under the view's first root node from a flat list of Files records. Each
 * record's DirId points to its parent's Id, and DirId 0 marks top-level folders. Every node
 * carries its record in Tag, and selection, restore and lookup work by casting those tags back.
 */
using Postgresql.FileBrowser.Common;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Postgresql.FileBrowser
{
    class TreeViewManager
    {
        private TreeView _tv;

        public TreeViewManager(TreeView treeView)
        {
            _tv = treeView;
        }

        public void CreateDirStructure(List<Files> dirs)
        {
            foreach (var dir in dirs.Where(d => d.DirId == 0).ToList())
            {
                // Children are built recursively before the node is added. For example, A (Id 5,
                // DirId 0) and B (Id 7, DirId 5) give root → A → B. DirId chains must end at 0
                // without loops, because the recursion keeps no visited set.
                _tv.Nodes[0].Nodes.Add(new TreeNode(dir.Name, 1, 1, CreateDirStructure(dirs, dir))
                {
                    Tag = dir
                });
            }
            _tv.Nodes[0].Expand();
        }

        private TreeNode[] CreateDirStructure(List<Files> dirs, Files current)
        {
            // Each level rescans the whole list, so the cost grows with the number of directories
            // times the tree size.
            var children = dirs.Where(d => d.DirId == current.Id).ToList();
            var nodes = new List<TreeNode>();
            foreach (var child in children)
            {
                nodes.Add(new TreeNode(child.Name, 1, 1, CreateDirStructure(dirs, child))
                {
                    Tag = child
                });
            }
            return nodes.ToArray();
        }

        public void SelectNodeByTag(Files lastSelected)
        {
            // Clearing first means no selection remains when the Id is not found.
            _tv.SelectedNode = null;
            SelectNodeByTag(lastSelected, _tv.Nodes[0]);
        }

        private void SelectNodeByTag(Files lastSelected, TreeNode node)
        {
            foreach (TreeNode child in node.Nodes)
            {
                // Matching compares Id, not reference, so a freshly reloaded record still finds
                // its node. A matched node is not searched further, but its siblings are, so the
                // last match wins.
                if (child.Tag != null && (child.Tag as Files).Id == lastSelected.Id)
                {
                    _tv.SelectedNode = child;
                    _tv.SelectedNode.ExpandAll();
                }
                else
                {
                    SelectNodeByTag(lastSelected, child);
                }
            }
        }

        public Files GetCurrectSelectedDir()
        {
            // Requires a selected node, since SelectedNode is dereferenced directly.
            return (Files)_tv.SelectedNode.Tag;
        }

        public Files GetDir(TreeNode node)
        {
            return (Files)node.Tag;
        }
    }
}
