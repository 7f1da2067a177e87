/*
 * Builds a demo window with a menu bar, a device tree, a readings grid with its own context menu,
 * a user control and a save button, then registers them for click reporting. The event hub service
 * comes in through the constructor and goes to the base form. The user control is left out of the
 * final registration because it registers its own button.
 */
using System.Windows.Forms;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;
using Telravio.Ui.Base.Bases.Forms;

namespace Telravio.Ui.Base.Example
{
    /// <summary>
    /// Registers one control of each kind that GenericEventRegister tells apart, so every click on
    /// them is reported as this form's type.
    /// </summary>
    public class MainForm : TelravioBaseForm
    {
        public MainForm(TelravioEventHubHandlerService telravioEventHubHandlerService) : base(telravioEventHubHandlerService)
        {
            Text = "Telravio.Ui.Base example";
            Width = 640;
            Height = 480;

            // Export has sub-items, so the tests show that only its leaves, CSV and XML, report
            // clicks, along with Exit and the first-level Help.
            var exportMenuItem = new ToolStripMenuItem("Export");
            exportMenuItem.DropDownItems.Add("Export as CSV");
            exportMenuItem.DropDownItems.Add("Export as XML");
            var fileMenuItem = new ToolStripMenuItem("File");
            fileMenuItem.DropDownItems.Add(exportMenuItem);
            fileMenuItem.DropDownItems.Add("Exit");
            var menuStrip = new MenuStrip { Name = "MainMenu" };
            menuStrip.Items.Add(fileMenuItem);
            menuStrip.Items.Add("Help");

            var treeView = new TreeView { Text = "Devices", Dock = DockStyle.Left, Width = 160 };
            treeView.Nodes.Add("Gateway").Nodes.AddRange(new[] { new TreeNode("Sensor A"), new TreeNode("Sensor B") });
            treeView.ExpandAll();

            // This strip is not added to Controls, only assigned to the grid, so it is passed to
            // GenericEventRegister on its own.
            var contextMenuStrip = new ContextMenuStrip { Name = "ReadingsMenu" };
            contextMenuStrip.Items.Add("Refresh");
            contextMenuStrip.Items.Add("Clear");

            var dataGridView = new DataGridView { Text = "Readings", Dock = DockStyle.Fill, ContextMenuStrip = contextMenuStrip };
            dataGridView.Columns.Add("Device", "Device");
            dataGridView.Columns.Add("Reading", "Reading");
            dataGridView.Rows.Add("Sensor A", "21.5");
            dataGridView.Rows.Add("Sensor B", "19.0");

            var saveButton = new Button { Text = "Save", Dock = DockStyle.Bottom };

            // The Fill grid is added first because docking lays out the last-added controls first,
            // which leaves the grid the space the others do not take.
            Controls.Add(dataGridView);
            Controls.Add(treeView);
            Controls.Add(new ExampleUserControl { Dock = DockStyle.Top });
            Controls.Add(saveButton);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;

            GenericEventRegister(saveButton, menuStrip, treeView, dataGridView, contextMenuStrip);
        }
    }
}
