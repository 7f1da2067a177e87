/*
 * Shows a Wi-Fi indicator by toggling prebuilt icon elements. IsConnected and IsDarkBackground
 * pick one of three grids, and SignalStrengthStep picks which of five icons is visible in each
 * grid. Each property change runs Update, as does UserControl_SizeChanged, and Update also
 * stretches every icon to the control's current size.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents {
	///<summary>
	/// LifeWifiStatus.xaml 的交互逻辑
	///</summary>
	public partial class LifeWifiStatus : UserControl {

	#region Dependency Properties

		/// <summary>
		/// Registered as attached but used as an ordinary property of this control; its change
		/// callback re-runs Update so the icons follow the new value.
		/// </summary>
		public static readonly DependencyProperty IsConnectedProperty = DependencyProperty.RegisterAttached(nameof(IsConnected), typeof(bool), typeof(LifeWifiStatus),
				new UIPropertyMetadata(false, (a, b) =>
				{
					(a as LifeWifiStatus).Update();
				}));

		public bool IsConnected
		{
			get => (bool) GetValue(IsConnectedProperty);
			set => SetValue(IsConnectedProperty, value);
		}
		
		/// <summary>
		/// Only 0 to 4 match an icon; any other value leaves every signal icon collapsed in all
		/// three grids.
		/// </summary>
		public static readonly DependencyProperty SignalStrengthStepProperty = DependencyProperty.RegisterAttached(nameof(SignalStrengthStep), typeof(int), typeof(LifeWifiStatus),
				new UIPropertyMetadata(0, (a, b) =>
				{
					(a as LifeWifiStatus).Update();
				}));

		public int SignalStrengthStep
		{
			get => (int) GetValue(SignalStrengthStepProperty);
			set => SetValue(SignalStrengthStepProperty, value);
		}
			
		public static readonly DependencyProperty IsDarkBackgroundProperty = DependencyProperty.Register("IsDarkBackground", typeof(bool), typeof(LifeWifiStatus),
				new UIPropertyMetadata(false, (a, b) =>
				{
					(a as LifeWifiStatus).Update();
				}));

		public bool IsDarkBackground
		{
			get => (bool) GetValue(IsDarkBackgroundProperty);
			set => SetValue(IsDarkBackgroundProperty, value);
		}

		#endregion

		public LifeWifiStatus() {
			InitializeComponent();
			// Before the first layout pass ActualWidth and ActualHeight are 0, so this call sizes
			// every icon to 0 until a later Update runs with real sizes.
			Update();
		}

		public void Update() {

			// Exactly one grid is visible: the not-connected one when IsConnected is false,
			// otherwise the dark or light one according to IsDarkBackground.
			NotConnectedGrid.Visibility = IsConnected ? Visibility.Collapsed : Visibility.Visible;
			ConnectedGrid.Visibility    = !IsDarkBackground && IsConnected ? Visibility.Visible : Visibility.Collapsed;
			DarkGrid.Visibility         = IsDarkBackground && IsConnected ? Visibility.Visible : Visibility.Collapsed;

			ConnectedWifi0.Visibility = SignalStrengthStep == 0 ? Visibility.Visible : Visibility.Collapsed;
			ConnectedWifi1.Visibility = SignalStrengthStep == 1 ? Visibility.Visible : Visibility.Collapsed;
			ConnectedWifi2.Visibility = SignalStrengthStep == 2 ? Visibility.Visible : Visibility.Collapsed;
			ConnectedWifi3.Visibility = SignalStrengthStep == 3 ? Visibility.Visible : Visibility.Collapsed;
			ConnectedWifi4.Visibility = SignalStrengthStep == 4 ? Visibility.Visible : Visibility.Collapsed;

			// The other two grids copy the light grid's choices, so the same step shows in
			// whichever grid is visible.
			NotConnectedWifi0.Visibility = ConnectedWifi0.Visibility;
			NotConnectedWifi1.Visibility = ConnectedWifi1.Visibility;
			NotConnectedWifi2.Visibility = ConnectedWifi2.Visibility;
			NotConnectedWifi3.Visibility = ConnectedWifi3.Visibility;
			NotConnectedWifi4.Visibility = ConnectedWifi4.Visibility;

			DarkWifi0.Visibility = ConnectedWifi0.Visibility;
			DarkWifi1.Visibility = ConnectedWifi1.Visibility;
			DarkWifi2.Visibility = ConnectedWifi2.Visibility;
			DarkWifi3.Visibility = ConnectedWifi3.Visibility;
			DarkWifi4.Visibility = ConnectedWifi4.Visibility;


			// Each icon takes the control's full rendered size, so the icons scale with the
			// control instead of keeping a fixed size.
			NotConnectedWifi0.Width = ActualWidth;
			NotConnectedWifi1.Width = ActualWidth;
			NotConnectedWifi2.Width = ActualWidth;
			NotConnectedWifi3.Width = ActualWidth;
			NotConnectedWifi4.Width = ActualWidth;
			ConnectedWifi0.Width    = ActualWidth;
			ConnectedWifi1.Width    = ActualWidth;
			ConnectedWifi2.Width    = ActualWidth;
			ConnectedWifi3.Width    = ActualWidth;
			ConnectedWifi4.Width    = ActualWidth;
			DarkWifi0.Width    = ActualWidth;
			DarkWifi1.Width    = ActualWidth;
			DarkWifi2.Width    = ActualWidth;
			DarkWifi3.Width    = ActualWidth;
			DarkWifi4.Width    = ActualWidth;

			NotConnectedWifi0.Height = ActualHeight;
			NotConnectedWifi1.Height = ActualHeight;
			NotConnectedWifi2.Height = ActualHeight;
			NotConnectedWifi3.Height = ActualHeight;
			NotConnectedWifi4.Height = ActualHeight;
			ConnectedWifi0.Height    = ActualHeight;
			ConnectedWifi1.Height    = ActualHeight;
			ConnectedWifi2.Height    = ActualHeight;
			ConnectedWifi3.Height    = ActualHeight;
			ConnectedWifi4.Height    = ActualHeight;
			DarkWifi0.Height    = ActualHeight;
			DarkWifi1.Height    = ActualHeight;
			DarkWifi2.Height    = ActualHeight;
			DarkWifi3.Height    = ActualHeight;
			DarkWifi4.Height    = ActualHeight;
		}

		private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e) {
			// Re-runs Update so the icon sizes follow the new ActualWidth and ActualHeight.
			Update();
		}
	}
}
