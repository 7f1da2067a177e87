using Telravio.Ui.Base.Bases.UserControls;
using Telravio.Ui.Base.Bases.Windows;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;

namespace Telravio.Ui.Base.Bases
{
    /// <summary>
    /// This class is used by all propagated user controllers in order to make a standard behavior
    /// </summary>
    public static class EventHandlerHelper
    {
        /// <summary>
        /// This method will send a user interaction default event. If a multitude of events are required to send the same default event, this method can be used to propagate a uniform way of work
        /// </summary>
        internal static async void ClickEventHandler(TelravioEventHubHandlerService telravioEventHubHandlerService, object sender, Type type)
        {
            // Nothing after the await needs the UI thread, so the continuation may run on a pool
            // thread.
            await telravioEventHubHandlerService.SendClickUserInteractionEventAsync(sender, type).ConfigureAwait(false);
        }

        /// <summary>
        /// Hooks one handler to a click-like event on each control. The main control is appended
        /// after the extra ones. A control passed twice is subscribed twice and reports twice.
        /// </summary>
        internal static void GenericEventRegister(Action<object, EventArgs> eventHandler, Control control, params Control[] additionalControls)
        {
            var allControls = new System.Collections.Generic.List<Control>(additionalControls) { control };
            allControls.ForEach(x =>
            {
                // ContextMenuStrip derives from ToolStrip, so it must be tested before the
                // ToolStrip branch. Otherwise it would also get the child item hooks.
                if (x is DataGridView)
                {
                    (x as DataGridView).CellClick += eventHandler.Invoke;
                }
                else if (x is ContextMenuStrip)
                {
                    (x as ContextMenuStrip).ItemClicked += eventHandler.Invoke;
                }
                else if (x is TreeView)
                {
                    (x as TreeView).NodeMouseClick += eventHandler.Invoke;
                    (x as TreeView).NodeMouseDoubleClick += eventHandler.Invoke;
                }
                else if (x is ToolStrip)
                {
                    //Click event for toolstrip items only happen to the first level items
                    var toolStrip = (ToolStrip)x;
                    toolStrip.ItemClicked += eventHandler.Invoke;
                    SetupToolStripChildren(toolStrip.Items, eventHandler);
                }
                else
                {
                    x.Click += eventHandler.Invoke;
                }

            });
        }

        /// <summary>
        /// Recurses into menu items that have drop-down children and subscribes only the leaves on a
        /// drop-down, so a parent menu item gets no Click handler itself and a first-level item is
        /// reported by ItemClicked alone. Items added after registration are not hooked.
        /// </summary>
        private static void SetupToolStripChildren(ToolStripItemCollection rootToolStripItemCollection, Action<object, EventArgs> eventHandler)
        {
            foreach (ToolStripItem toolStripRootItem in rootToolStripItemCollection)
            {
                if (toolStripRootItem is ToolStripMenuItem dropDownItem && dropDownItem.DropDownItems.Count > 0)
                {
                    SetupToolStripChildren(dropDownItem.DropDownItems, eventHandler);
                }
                else if (toolStripRootItem.IsOnDropDown)
                {
                    toolStripRootItem.Click += eventHandler.Invoke;
                }
            }
        }
    }
}
