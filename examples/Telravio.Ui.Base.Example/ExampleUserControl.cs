using System.Windows.Forms;
using Telravio.Ui.Base.Bases.UserControls;

namespace Telravio.Ui.Base.Example
{
    /// <summary>
    /// Its button's clicks are reported as this user control's type, through the shared service.
    /// </summary>
    public class ExampleUserControl : TelravioBaseWinFormsUserControl
    {
        public ExampleUserControl()
        {
            Height = 40;
            var connectButton = new Button { Text = "Connect", Dock = DockStyle.Left, Width = 120 };
            Controls.Add(connectButton);

            GenericEventRegister(connectButton);
        }
    }
}
