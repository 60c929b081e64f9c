using System.Collections.Generic;
using System.Linq;

namespace FenraNo.ContextFx
{
    /// <summary>
    /// A group of anchors that each get a node; the group decides what each node shows and which
    /// node is selected.
    /// </summary>
    public abstract class SiCContextGroupBase
    {
        /// <param name="name">The name the group is registered under with <see cref="SiCContextManager"/>.</param>
        /// <param name="register">Whether the group registers itself.</param>
        protected SiCContextGroupBase(string name, bool register)
        {
            Name = name;
            if (register)
            {
                SiCContextManager.Instance.Groups[name] = this;
            }
        }

        public string Name { get; private set; }

        /// <summary>
        /// The selected node, the one shown.
        /// </summary>
        public SiCContextNode SelectedNode { get; private set; }

        protected List<SiCContextNode> NodeList { get; } = new List<SiCContextNode>();

        /// <summary>
        /// Whether <paramref name="identifier"/> (an anchor or a key) belongs to this group.
        /// </summary>
        public abstract bool IsMatch(object identifier);

        /// <summary>
        /// Makes a node for <paramref name="anchor"/> and recalculates what the nodes show.
        /// </summary>
        public SiCContextNode RegisterAnchor(SiIContextAnchor anchor)
        {
            SiCContextNode node = CreateContextNode(anchor);
            node.Anchor = anchor;
            anchor.ContextNode = node;
            NodeList.Add(node);
            InvalidateNodeAttribution();
            return node;
        }

        public void UnregisterAnchor(SiIContextAnchor anchor)
        {
            if (anchor.ContextNode != null && NodeList.Remove(anchor.ContextNode))
            {
                anchor.ContextNode = null;
                InvalidateNodeAttribution();
            }
        }

        protected abstract SiCContextNode CreateContextNode(SiIContextAnchor anchor);

        /// <summary>
        /// Gives each node what it shows.
        /// </summary>
        protected abstract void UpdateNodeAttribution();

        /// <summary>
        /// Picks the node to show; <paramref name="wantedNode"/> is the one shown so far.
        /// </summary>
        protected abstract SiCContextNode CalcSelectedNode(SiCContextNode wantedNode);

        /// <summary>
        /// The last node whose anchor <paramref name="identifier"/> belongs at, or null.
        /// </summary>
        protected SiCContextNode FindContextNode(object identifier)
        {
            return NodeList.LastOrDefault(node => node.IsMatch(identifier));
        }

        protected void InvalidateNodeAttribution()
        {
            UpdateNodeAttribution();
            InvalidateSelection();
        }

        protected void InvalidateSelection()
        {
            SelectedNode = CalcSelectedNode(SelectedNode);
            NodeList.ForEach(node => node.IsViewSelected = node == SelectedNode);
        }
    }
}
