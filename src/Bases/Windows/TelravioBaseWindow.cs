/*
 * Window base that reports clicks to an event hub service passed to its constructor; the raw
 * sender and the concrete window type are sent.
 */
using System.Windows;
using System.Windows.Controls;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;

namespace Telravio.Ui.Base.Bases.Windows
{
    public class TelravioBaseWindow : Window
    {
        public TelravioEventHubHandlerService TelravioEventHubHandlerService { get; }

        /// <summary>
        /// With no service given, the property stays null and LocalClickEventHandler sends nothing.
        /// </summary>
        public TelravioBaseWindow() : this(null) { }

        public TelravioBaseWindow(TelravioEventHubHandlerService telravioEventHubHandlerService)
        {
            TelravioEventHubHandlerService = telravioEventHubHandlerService;
        }

        protected void LocalClickEventHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            if (TelravioEventHubHandlerService != null)
            {
                EventHandlerHelper.ClickEventHandler(this.TelravioEventHubHandlerService, sender, GetType());
            }
        }
    }
}
