/*
 * Holds a header's Title and its Close and Back commands as dependency properties, with an empty
 * title and no commands by default. The inner XAML reads them through its own data context.
 */
using System.Windows;
using System.Windows.Input;
using Telravio.Ui.Base.Bases.UserControls;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents {

	///<summary>
	/// LifeToolWindowHeader.xaml 的交互逻辑
	///</summary>
	public partial class LifeToolWindowHeader : TelravioBaseSpecialIotUserControl {

	#region Dependency Properties

		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(LifeToolWindowHeader),
				new UIPropertyMetadata(""));

		public string Title
		{
			get => (string)GetValue(TitleProperty);
			set => SetValue(TitleProperty, value);
		}
		
		public static readonly DependencyProperty CloseCommandProperty = DependencyProperty.Register("CloseCommand", typeof(ICommand), typeof(LifeToolWindowHeader),
				new PropertyMetadata(null));

		public ICommand CloseCommand
		{
			get => GetValue(CloseCommandProperty) as ICommand;
			set => SetValue(CloseCommandProperty, value);
		}
			
		public static readonly DependencyProperty BackCommandProperty = DependencyProperty.Register("BackCommand", typeof(ICommand), typeof(LifeToolWindowHeader),
				new PropertyMetadata(null));

		public ICommand BackCommand
		{
			get => GetValue(BackCommandProperty) as ICommand;
			set => SetValue(BackCommandProperty, value);
		}
			
	#endregion

		public LifeToolWindowHeader() {
			InitializeComponent();
			
			// Only the inner element gets this control as DataContext, so the control's own
			// DataContext stays inherited from the host and bindings on Title or the commands
			// resolve against the host's data.
			MainContent.DataContext = this;
		}
	}
}
