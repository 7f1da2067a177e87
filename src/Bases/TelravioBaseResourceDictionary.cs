/*
 * Gives XAML resource dictionaries a click handler that reports the clicked element and the
 * dictionary's runtime type to the shared event hub service, fetched anew on every access.
 */
using System.Windows;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;

namespace Telravio.Ui.Base.Bases
{
    public class TelravioBaseResourceDictionary : ResourceDictionary
    {
        public TelravioEventHubHandlerService TelravioEventHubHandlerService => TelravioEventHubHandlerService.Instance(null);

        protected void LocalClickEventHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            EventHandlerHelper.ClickEventHandler(this.TelravioEventHubHandlerService, sender as FrameworkElement, GetType());
        }
    }
}
