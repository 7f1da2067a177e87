/*
 * Gives Windows Forms a shared base that forwards clicks on registered controls to an event hub
 * handler service, along with the clicked control and the runtime form type; GenericEventRegister
 * wires controls to LocalClickEventHandler through EventHandlerHelper.
 */
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;
using System;
using System.Windows.Forms;

namespace Telravio.Ui.Base.Bases.Forms
{
    public class TelravioBaseForm : Form
    {
        protected readonly TelravioEventHubHandlerService _telravioEventHubHandlerService;

        private TelravioBaseForm() : this(null) { }
        public TelravioBaseForm(TelravioEventHubHandlerService telravioEventHubHandlerService)
        {
            _telravioEventHubHandlerService = telravioEventHubHandlerService;
        }

        protected void LocalClickEventHandler(object sender, EventArgs e)
        {
            // Without a service, as with the private parameterless constructor, clicks are
            // ignored.
            if (_telravioEventHubHandlerService != null)
            {
                EventHandlerHelper.ClickEventHandler(_telravioEventHubHandlerService, sender as Control, GetType());
            }
        }

        protected void GenericEventRegister(Control control, params Control[] additionalControls)
        {
            EventHandlerHelper.GenericEventRegister(LocalClickEventHandler, control, additionalControls);
        }
    }
}
