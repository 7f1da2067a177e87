/*
 * WPF user control base whose click handler reports the sender, as a FrameworkElement or null, and
 * the concrete control type to the shared event hub service.
 */
using System.Windows;
using System.Windows.Controls;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;

namespace Telravio.Ui.Base.Bases.UserControls
{
    public class TelravioBaseUserControl : UserControl
    {
        public TelravioEventHubHandlerService TelravioEventHubHandlerService => TelravioEventHubHandlerService.Instance(null);

        protected void LocalClickEventHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            EventHandlerHelper.ClickEventHandler(this.TelravioEventHubHandlerService, sender as FrameworkElement, GetType());
        }
    }
}
