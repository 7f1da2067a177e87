/*
 * Checks that a user control built with no service argument still reports its button's click
 * through the shared service. The report must name the user control's type, not the form that
 * hosts it.
 */
using System.Windows.Forms;
using Telravio.Ui.Base.Bases.UserControls;
using Xunit;

namespace Telravio.Ui.Base.Tests
{
    public class TelravioBaseWinFormsUserControlTests
    {
        private class ConnectControl : TelravioBaseWinFormsUserControl
        {
            public readonly Button ConnectButton = new Button { Text = "Connect" };

            public ConnectControl()
            {
                Controls.Add(ConnectButton);
                GenericEventRegister(ConnectButton);
            }
        }

        [Fact]
        public void ButtonClickReportsTheUserControlTypeThroughTheSharedService()
        {
            using (var form = new Form())
            {
                var control = new ConnectControl();
                form.Controls.Add(control);
                // Showing the host form makes the button selectable, which PerformClick needs
                // before it raises Click.
                form.Show();

                var lines = ClickReporting.Capture(control.ConnectButton.PerformClick);

                ClickReporting.AssertOneReportFrom(typeof(ConnectControl), lines);
            }
        }
    }
}
