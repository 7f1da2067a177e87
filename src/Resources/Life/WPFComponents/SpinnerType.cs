/*
 * Visual variants of a spinner: Primary, the default, or Neutral.
 */
namespace Telravio.Ui.Base.Resources.Life.WPFComponents
{
    public enum SpinnerType
    {
        Primary,
        Neutral,
    }
}
