using System.Windows;
using System.Windows.Controls;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;

namespace Telravio.Ui.Base.Bases.Windows
{
    public class TelravioSimpleBaseWindow : Window
    {
        /// <summary>
        /// Unlike TelravioBaseWindow, this always uses the shared instance, fetched on every access,
        /// and sends without a null check.
        /// </summary>
        public TelravioEventHubHandlerService TelravioEventHubHandlerService => TelravioEventHubHandlerService.Instance(null);

        protected void LocalClickEventHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            EventHandlerHelper.ClickEventHandler(this.TelravioEventHubHandlerService, sender, this.GetType());
        }
    }
}
