/*
 * A user control whose event hub service is supplied from outside through an attached dependency
 * property instead of the shared instance; clicks are reported only once a service has been set,
 * and are otherwise ignored.
 */
using System.Windows;
using System.Windows.Controls;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;

namespace Telravio.Ui.Base.Bases.UserControls
{
    /// <summary>
    /// For Special Needs like Iot platforms that need Telravio.Windows ServiceClient
    /// </summary>
    public class TelravioBaseSpecialIotUserControl : TelravioBaseUserControl
    {
        /// <summary>
        /// Shadows the base class property of the same name, so code in this class sees the
        /// assigned service, which defaults to null, not the shared one.
        /// </summary>
        public TelravioEventHubHandlerService TelravioEventHubHandlerService
        {
            get { return (TelravioEventHubHandlerService)GetValue(TelravioEventHubHandlerServiceProperty); }
            set { SetValue(TelravioEventHubHandlerServiceProperty, value); }
        }

        public static TelravioEventHubHandlerService GetTelravioEventHubHandlerServiceProperty(UIElement target)
        {
            return (TelravioEventHubHandlerService)target.GetValue(TelravioEventHubHandlerServiceProperty);
        }

        public static void SetTelravioEventHubHandlerServiceProperty(UIElement target, TelravioEventHubHandlerService value)
        {
            target.SetValue(TelravioEventHubHandlerServiceProperty, value);
        }

        /// <summary>
        /// Registered as attached, so the static Get and Set methods can put a value on any
        /// UIElement; the instance property reads this control's own value.
        /// </summary>
        public static readonly DependencyProperty TelravioEventHubHandlerServiceProperty = DependencyProperty.RegisterAttached("TelravioEventHubHandlerService", typeof(TelravioEventHubHandlerService), typeof(TelravioBaseSpecialIotUserControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None));

        protected void LocalClickEventHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            if (TelravioEventHubHandlerService != null)
            {
                EventHandlerHelper.ClickEventHandler(this.TelravioEventHubHandlerService, sender as FrameworkElement, this.GetType());
            }
        }
    }
}
