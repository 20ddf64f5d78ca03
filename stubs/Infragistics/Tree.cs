// Stand-in for Infragistics.Win.UltraWinTree on a Windows Forms TreeView: nodes found by key, each with its
// own appearance image (taken from or added to the tree's ImageList once the node is in the tree); a hidden node is taken out of its
// parent's list and put back in place when shown again.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public class NodeAppearance
    {
        private readonly UltraTreeNode node;
        private object image;
        internal NodeAppearance(UltraTreeNode node) { this.node = node; }

        /// <summary>An Image, or an index or key into the tree's ImageList.</summary>
        public object Image { get => image; set { image = value; node.ApplyImage(); } }
    }

    public class UltraTreeNodeOverride
    {
        internal UltraTreeNodeOverride(UltraTreeNode node) { NodeAppearance = new NodeAppearance(node); }
        public NodeAppearance NodeAppearance { get; }
    }

    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        private readonly TreeNodeCollection nodes;
        internal TreeNodesCollection(TreeNodeCollection nodes) { this.nodes = nodes; }

        public int Count => nodes.Count;
        public UltraTreeNode this[int index] => (UltraTreeNode)nodes[index];
        public UltraTreeNode this[string key] => (UltraTreeNode)nodes[key];
        public bool Exists(string key) => nodes.ContainsKey(key);
        public void Clear() => nodes.Clear();
        public UltraTreeNode Add(string key, string text) => Add(new UltraTreeNode(key, text));

        /// <summary>Adds a node; its image and its children's are resolved against the tree it now belongs to.</summary>
        public UltraTreeNode Add(UltraTreeNode node)
        {
            nodes.Add(node);
            node.ApplyImages();
            return node;
        }
        public void Remove(UltraTreeNode node) => nodes.Remove(node);
        public IEnumerator<UltraTreeNode> GetEnumerator() => nodes.Cast<UltraTreeNode>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraTreeNode : TreeNode
    {
        private bool visible = true, enabled = true;
        private TreeNode hiddenFrom;
        private int hiddenIndex;

        public UltraTreeNode() { Override = new UltraTreeNodeOverride(this); }
        public UltraTreeNode(string key, string text) : this() { Key = key; Text = text; }

        public string Key { get => Name; set => Name = value; }
        public new TreeNodesCollection Nodes => new TreeNodesCollection(base.Nodes);
        public new UltraTreeNode Parent => base.Parent as UltraTreeNode;
        public bool HasNodes => base.Nodes.Count > 0;
        public bool Expanded { get => IsExpanded; set { if (value) Expand(); else Collapse(); } }
        public UltraTreeNodeOverride Override { get; }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; ForeColor = value ? Color.Empty : SystemColors.GrayText; }
        }

        public bool Visible
        {
            get => visible;
            set
            {
                if (value == visible) return;
                visible = value;
                if (!value && base.Parent != null) { hiddenFrom = base.Parent; hiddenIndex = Index; Remove(); }
                else if (value && hiddenFrom != null) { hiddenFrom.Nodes.Insert(System.Math.Min(hiddenIndex, hiddenFrom.Nodes.Count), this); hiddenFrom = null; }
            }
        }

        internal void ApplyImages()
        {
            ApplyImage();
            foreach (UltraTreeNode child in base.Nodes.OfType<UltraTreeNode>()) child.ApplyImages();
        }

        internal void ApplyImage()
        {
            object image = Override.NodeAppearance.Image;
            if (image is int i) { ImageIndex = SelectedImageIndex = i; return; }
            if (image is string key) { ImageKey = SelectedImageKey = key; return; }
            if (image is Image img && TreeView?.ImageList is ImageList list)
            {
                string k = "img" + img.GetHashCode();
                if (!list.Images.ContainsKey(k)) list.Images.Add(k, img);
                ImageKey = SelectedImageKey = k;
            }
        }
    }

    public class UltraTree : TreeView, System.ComponentModel.ISupportInitialize
    {
        public UltraTree() { ImageList = new ImageList(); }
        public new TreeNodesCollection Nodes => new TreeNodesCollection(base.Nodes);

        public UltraTreeNode GetNodeByKey(string key) => base.Nodes.Find(key, true).FirstOrDefault() as UltraTreeNode;

        public void BeginInit() { }
        public void EndInit() { }
    }
}
