using System.Windows.Forms;

namespace MultiColumnTree
{
    /// <summary>
    /// A TreeNode that holds the source object and the row that shows it.
    /// </summary>
    public class MCTNode : TreeNode
    {
        /// <summary>
        /// The row which relates to the properties object in the grid.
        /// </summary>
        private TreeRowLayout row;

        public MCTNode()
        {
        }

        public MCTNode(object source)
        {
            this.source = source;
        }

        /// <summary>
        /// The source (in-memory) object listed in the tree node.
        /// </summary>
        private object source;
        public object Source
        {
            get
            {
                return source;
            }
            set
            {
                source = value;
            }
        }

        /// <summary>
        /// The row of the MCTNode.
        /// </summary>
        public TreeRowLayout Row
        {
            get
            {
                return row;
            }
            set
            {
                row = value;
            }
        }

        /// <summary>
        /// A property (source.IsFolder).
        /// </summary>
        public bool IsFolder
        {
            get
            {
                // The unboxing cast requires the source's IsFolder value to be a bool; any other
                // value makes it throw.
                return (bool)Invoker.GetProperty(source, "IsFolder");
            }
        }

        /// <summary>
        /// Get last node under another depending on a certain filter.
        /// </summary>
        /// <param name="filter">The MultiColumnTree.Tree.FilterType.</param>
        /// <returns>The node which corresponds to the filter.</returns>
        public MCTNode LastNode(Tree.FilterType filter)
        {
            // Stays null when the Checked or Unchecked filter matches no child.
            MCTNode node = null;
            if (filter == Tree.FilterType.Checked)
            {
                // The whole list is scanned, so the last matching child by index wins.
                for (int x = 0; x < this.Nodes.Count; x++)
                {
                    if (this.Nodes[x].Checked)
                    {
                        // Every child is cast, so all children must be MCTNode instances.
                        node = (MCTNode)this.Nodes[x];
                    }
                }
            }
            else if (filter == Tree.FilterType.Unchecked)
            {
                for (int x = 0; x < this.Nodes.Count; x++)
                {
                    if (!this.Nodes[x].Checked)
                    {
                        node = (MCTNode)this.Nodes[x];
                    }
                }
            }
            else
            {
                // With the All filter at least one child is needed; with none the index is -1 and
                // out of range.
                node = (MCTNode)this.Nodes[Nodes.Count - 1];
            }
            return node;
        }

        /// <summary>
        /// The parent of this node.
        /// </summary>
        public new MCTNode Parent
        {
            get
            {
                // Null for a node with no parent; a non-MCTNode parent makes the cast throw.
                return (MCTNode)base.Parent;
            }
        }
    }
}
