/*
 * Tests how TelravioBaseForm reports clicks through the event hub service. Each click on a
 * registered control must yield exactly one captured output line naming the form's type. A nested
 * form exposes the protected GenericEventRegister, and the Clickable subclasses raise events that
 * only a user could raise otherwise. The cases cover buttons, grid cells, context menu items, tree
 * nodes, nested menu items and a form built without a service.
 */
using System.Windows.Forms;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;
using Telravio.Ui.Base.Bases.Forms;
using Xunit;

namespace Telravio.Ui.Base.Tests
{
    public class TelravioBaseFormTests
    {
        private class HostForm : TelravioBaseForm
        {
            public HostForm(TelravioEventHubHandlerService telravioEventHubHandlerService) : base(telravioEventHubHandlerService) { }

            /// <summary>
            /// Forwards to the protected GenericEventRegister so tests can register controls from
            /// outside the form. The first control fills control, and any others go into
            /// additionalControls.
            /// </summary>
            public void Register(Control control, params Control[] additionalControls) => GenericEventRegister(control, additionalControls);
        }

        /// <summary>
        /// Every form gets the same object, since Instance creates it once and then returns it on
        /// each call.
        /// </summary>
        private static HostForm NewForm() => new HostForm(TelravioEventHubHandlerService.Instance(null));

        [Fact]
        public void ButtonClickReportsTheFormType()
        {
            using (var form = NewForm())
            {
                var button = new Button { Text = "Save" };
                form.Controls.Add(button);
                form.Register(button);
                // The form is shown first because Button.PerformClick raises Click only when the
                // button can be selected, and that requires it to be visible.
                form.Show();

                var lines = ClickReporting.Capture(button.PerformClick);

                ClickReporting.AssertOneReportFrom(typeof(HostForm), lines);
                // The sender's text appears as well, because the line holds sender.ToString(), and
                // for a Button that includes its Text.
                Assert.Contains("Save", lines[0]);
            }
        }

        [Fact]
        public void GridCellContextMenuItemAndTreeNodeClicksAreEachReportedOnce()
        {
            using (var form = NewForm())
            {
                var grid = new ClickableDataGridView();
                grid.Columns.Add("Device", "Device");
                grid.Rows.Add("Sensor A");
                var contextMenu = new ClickableContextMenuStrip();
                var refreshItem = contextMenu.Items.Add("Refresh");
                var tree = new ClickableTreeView();
                var node = tree.Nodes.Add("Gateway");
                // The form is never shown here because these helpers call the On methods directly
                // and do not depend on visibility.
                form.Register(grid, contextMenu, tree);

                ClickReporting.AssertOneReportFrom(typeof(HostForm), ClickReporting.Capture(() => grid.ClickCell(0, 0)));
                // A ContextMenuStrip is a ToolStrip too: its items must not get a Click handler
                // of their own beside ItemClicked, or each click would be reported twice.
                ClickReporting.AssertOneReportFrom(typeof(HostForm), ClickReporting.Capture(() => contextMenu.ClickItem(refreshItem)));
                ClickReporting.AssertOneReportFrom(typeof(HostForm), ClickReporting.Capture(() => tree.ClickNode(node)));
            }
        }

        [Fact]
        public void MenuStripReportsSubItemsAtAnyDepthButNotItemsThatHaveSubItems()
        {
            using (var form = NewForm())
            {
                var fileItem = new ToolStripMenuItem("File");
                var exportItem = new ToolStripMenuItem("Export");
                var csvItem = exportItem.DropDownItems.Add("CSV");
                var exitItem = fileItem.DropDownItems.Add("Exit");
                // Inserting Export ahead of Exit gives File a leaf at depth two (Exit) and one at
                // depth three (CSV, under Export).
                fileItem.DropDownItems.Insert(0, exportItem);
                var menuStrip = new ClickableMenuStrip();
                menuStrip.Items.Add(fileItem);
                var helpItem = menuStrip.Items.Add("Help");
                form.Register(menuStrip);

                ClickReporting.AssertOneReportFrom(typeof(HostForm), ClickReporting.Capture(exitItem.PerformClick));
                ClickReporting.AssertOneReportFrom(typeof(HostForm), ClickReporting.Capture(csvItem.PerformClick));
                // Export has sub-items, so clicking it writes nothing. Capture then returns an
                // empty array, because RemoveEmptyEntries drops the empty output.
                Assert.Empty(ClickReporting.Capture(exportItem.PerformClick));
                // A first-level item is reported by ItemClicked alone, not by its own Click too.
                ClickReporting.AssertOneReportFrom(typeof(HostForm), ClickReporting.Capture(() => menuStrip.ClickItem(helpItem)));
            }
        }

        [Fact]
        public void FormWithoutServiceReportsNothing()
        {
            // The form still builds and registers controls with a null service, but its clicks
            // write no line.
            using (var form = new HostForm(null))
            {
                var button = new Button();
                form.Controls.Add(button);
                form.Register(button);
                form.Show();

                Assert.Empty(ClickReporting.Capture(button.PerformClick));
            }
        }
    }
}
