using System;
using System.Windows.Forms;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;

namespace Telravio.Ui.Base.Example
{
    internal static class Program
    {
        /// <summary>
        /// Does the host program's part: hands the shared event hub handler service to the form.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm(TelravioEventHubHandlerService.Instance(null)));
        }
    }
}
