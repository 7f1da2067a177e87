// Stand-in for the event hub handler service, another library of the maker's that no registry
// serves. It holds only the members that Telravio.Ui.Base calls, and its hub is standard output:
// every event is written there as one line instead of being sent.
using System;
using System.Threading.Tasks;

namespace Telravio.EventHub.Handler.Services.TelravioEventHubHandler
{
    public class TelravioEventHubHandlerService
    {
        private static readonly object instanceLock = new object();
        private static TelravioEventHubHandlerService instance;

        private TelravioEventHubHandlerService() { }

        /// <summary>
        /// Returns the one shared instance, created on the first call. The options are not used by
        /// the stand-in.
        /// </summary>
        public static TelravioEventHubHandlerService Instance(object options)
        {
            lock (instanceLock)
            {
                return instance ?? (instance = new TelravioEventHubHandlerService());
            }
        }

        /// <summary>
        /// Delivers one click event, reported by the given type, as one line on standard output.
        /// </summary>
        public Task SendClickUserInteractionEventAsync(object sender, Type type)
        {
            Console.Out.WriteLine("Click event from {0}: {1}", type.FullName, sender?.ToString() ?? "null");
            return Task.CompletedTask;
        }
    }
}
