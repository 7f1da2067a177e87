/*
 * WinForms user control base that reports clicks to the shared event hub service and wires its
 * handler onto child controls through EventHandlerHelper.GenericEventRegister.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;

namespace Telravio.Ui.Base.Bases.UserControls
{
    public class TelravioBaseWinFormsUserControl : UserControl
    {
        protected readonly TelravioEventHubHandlerService _telravioEventHubHandlerService;

        public TelravioBaseWinFormsUserControl()
        {
            // In a forms designer the usage mode is design time, so the field stays null and the
            // null check below turns clicks into no-ops.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
                _telravioEventHubHandlerService = TelravioEventHubHandlerService.Instance(null);
        }

        protected void LocalClickEventHandler(object sender, System.EventArgs e)
        {
            if (_telravioEventHubHandlerService != null)
            {
                EventHandlerHelper.ClickEventHandler(this._telravioEventHubHandlerService, sender as Control, this.GetType());
            }
        }

        protected void GenericEventRegister(Control control, params Control[] additionalControls)
        {
            EventHandlerHelper.GenericEventRegister(LocalClickEventHandler, control, additionalControls);
        }
    }
}
