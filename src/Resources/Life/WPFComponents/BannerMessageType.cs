/*
 * Kinds of banner message; Information is the only kind defined.
 */
namespace Telravio.Ui.Base.Resources.Life.WPFComponents
{
    public enum BannerMessageType
    {
        Information,
    }
}
