using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The stand-in reports to standard output, which the tests swap, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telravio.Ui.Base.Tests
{
    /// <summary>
    /// Runs an action and returns the lines it wrote to standard output.
    /// </summary>
    internal static class ClickReporting
    {
        public static string[] Capture(Action action)
        {
            var original = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }
            return writer.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static void AssertOneReportFrom(Type reporter, string[] lines)
        {
            var line = Assert.Single(lines);
            Assert.Contains(reporter.FullName, line);
        }
    }

    /// <summary>
    /// Raises the click events that only the user can raise on these controls.
    /// </summary>
    internal class ClickableDataGridView : DataGridView
    {
        public void ClickCell(int columnIndex, int rowIndex) => OnCellClick(new DataGridViewCellEventArgs(columnIndex, rowIndex));
    }

    internal class ClickableContextMenuStrip : ContextMenuStrip
    {
        /// <summary>
        /// As a user's click does, raises both the item's Click and the strip's ItemClicked.
        /// </summary>
        public void ClickItem(ToolStripItem item)
        {
            item.PerformClick();
            OnItemClicked(new ToolStripItemClickedEventArgs(item));
        }
    }

    internal class ClickableMenuStrip : MenuStrip
    {
        /// <summary>
        /// As a user's click on a first-level item does, raises both the item's Click and the
        /// strip's ItemClicked.
        /// </summary>
        public void ClickItem(ToolStripItem item)
        {
            item.PerformClick();
            OnItemClicked(new ToolStripItemClickedEventArgs(item));
        }
    }

    internal class ClickableTreeView : TreeView
    {
        public void ClickNode(TreeNode node) => OnNodeMouseClick(new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
    }
}
