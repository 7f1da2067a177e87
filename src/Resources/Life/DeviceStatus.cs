/*
 * Health states for a device, with Unknown as the default zero value.
 */
namespace Telravio.Ui.Base.Resources.Life
{
    public enum DeviceStatus
    {
        Unknown,
        OK,
        Warning,
        Error,
    }
}
