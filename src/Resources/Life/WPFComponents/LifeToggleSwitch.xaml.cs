/*
 * Draws an animated on/off switch: IsChecked flips through ClickCommand or a binding, and each
 * change takes a snapshot of the current colors, width and state on the UI thread and hands it to
 * a thread-pool timer. Every tick turns elapsed stopwatch time into a progress value from 0 to 1.
 * It then sends the knob margin and blended brushes back through the Dispatcher, where they
 * surface as notifying properties. The stopwatch, timer and snapshot are shared between the UI
 * thread and timer threads and are only touched under animationLock. Size and IsEnabled changes
 * skip the animation and jump straight to the end state.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Telravio.Ui.Base.Bases.UserControls;
using Telravio.Ui.Base.Tools;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents {

	///<summary>
	/// LifeToggleSwitch.xaml 的交互逻辑
	///</summary>
	public partial class LifeToggleSwitch : TelravioBaseSpecialIotUserControl, INotifyPropertyChanged {

		/// <summary>
		/// Timer period; against the 75 ms animation length this gives roughly eight ticks before
		/// progress passes 1 and the timer stops.
		/// </summary>
		private const int ANIMATION_INTERVAL_MS = 10;
		private const int ANIMATION_LENGTH_MS = 75;

	#region ICommand

		/// <summary>
		/// Assigned once in the constructor; invoking it ignores its parameter, flips IsChecked and
		/// starts the animation.
		/// </summary>
		public ICommand ClickCommand { get; private set; }

	#endregion

	#region Dependency Properties

		/// <summary>
		/// Two-way by default, so an outer binding receives the flipped value; the change callback
		/// starts an animation for every change, whether it comes from ClickCommand, a binding or
		/// code.
		/// </summary>
		public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(nameof(IsChecked), typeof(bool), typeof(LifeToggleSwitch),
				new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (e, args) =>
				{
					(e as LifeToggleSwitch)?.StartAnimationTimer();
				}));

		public bool IsChecked {
			get => (bool)GetValue(IsCheckedProperty);
			set => SetValue(IsCheckedProperty, value);
		}

		/// <summary>
		/// Track color for the unchecked end, paired with Background for the checked end; like
		/// every brush blended here it must be a SolidColorBrush, because GetAnimationInitialData
		/// reads its Color.
		/// </summary>
		public static readonly DependencyProperty FalseBackgroundProperty = DependencyProperty.Register(nameof(FalseBackground), typeof(Brush), typeof(LifeToggleSwitch),
				new FrameworkPropertyMetadata((Brush)new BrushConverter().ConvertFrom("#ffffff"), FrameworkPropertyMetadataOptions.None));
		public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register(nameof(Background), typeof(Brush), typeof(LifeToggleSwitch),
				new FrameworkPropertyMetadata((Brush)new BrushConverter().ConvertFrom("#ffffff"), FrameworkPropertyMetadataOptions.None));

		public Brush FalseBackground {
			get => (Brush)GetValue(FalseBackgroundProperty);
			set => SetValue(FalseBackgroundProperty, value);
		}

		public Brush Background {
			get => (Brush)GetValue(BackgroundProperty);
			set => SetValue(BackgroundProperty, value);
		}

		public static readonly DependencyProperty FalseBorderProperty = DependencyProperty.Register(nameof(FalseBorderBrush), typeof(Brush), typeof(LifeToggleSwitch),
				new FrameworkPropertyMetadata((Brush)new BrushConverter().ConvertFrom("#949494"), FrameworkPropertyMetadataOptions.None));

		public Brush FalseBorderBrush {
			get => (Brush)GetValue(FalseBorderProperty);
			set => SetValue(FalseBorderProperty, value);
		}

		public static readonly DependencyProperty FalseForegroundProperty = DependencyProperty.Register(nameof(FalseForeground), typeof(Brush), typeof(LifeToggleSwitch),
				new FrameworkPropertyMetadata((Brush)new BrushConverter().ConvertFrom("#1f1f1f"), FrameworkPropertyMetadataOptions.None));

		public Brush FalseForeground {
			get => (Brush)GetValue(FalseForegroundProperty);
			set => SetValue(FalseForegroundProperty, value);
		}

		/// <summary>
		/// Pressed-state colors for the checked and unchecked ends; they are blended into
		/// CurrentPressBrush like the other pairs, but only while the control is enabled.
		/// </summary>
		public static readonly DependencyProperty PressBrushProperty = DependencyProperty.Register(nameof(PressBrush), typeof(Brush), typeof(LifeToggleSwitch),
				new FrameworkPropertyMetadata((Brush)new BrushConverter().ConvertFrom("#163746"), FrameworkPropertyMetadataOptions.None));
		public static readonly DependencyProperty FalsePressBrushProperty = DependencyProperty.Register(nameof(FalsePressBrush), typeof(Brush), typeof(LifeToggleSwitch),
				new FrameworkPropertyMetadata((Brush)new BrushConverter().ConvertFrom("#d4e9f2"), FrameworkPropertyMetadataOptions.None));

		public Brush PressBrush {
			get => (Brush)GetValue(PressBrushProperty);
			set => SetValue(PressBrushProperty, value);
		}

		public Brush FalsePressBrush {
			get => (Brush)GetValue(FalsePressBrushProperty);
			set => SetValue(FalsePressBrushProperty, value);
		}
	#endregion

	#region Private members
		/// <summary>
		/// Measures time since the latest toggle; created on first use and reset on every toggle,
		/// so one instance serves all animations.
		/// </summary>
		Stopwatch animationStopWatch = null;
		/// <summary>
		/// Non-null only while an animation runs; the tick that reaches the end disposes it and
		/// sets it back to null, which is how the next toggle knows to create a new one.
		/// </summary>
		Timer animationTimer = null;
		readonly object animationLock = new object();
		/// <summary>
		/// Snapshot from the latest toggle; ticks read only this, because dependency properties
		/// can't be read off the UI thread.
		/// </summary>
		AnimationStruct animationData;

		//Animated values
		private Brush currentBackgroundBrush = Brushes.Black;
		private Brush currentPressBrush = Brushes.Black;
		private Brush currentForegroundBrush = Brushes.Black;
		private Brush currentBorderBrush = Brushes.Black;
		/// <summary>
		/// Last published progress: 1 means fully checked, 0 fully unchecked.
		/// </summary>
		private double currentTrueAmount = 1;
		/// <summary>
		/// Becomes half the control's height once it is sized; the 16 here only holds until the
		/// first SizeChanged with a real size.
		/// </summary>
		private double radius = 16;
		private Thickness knobMargin = new Thickness(0, 0, 0, 0);

		/// <summary>
		/// 用于存储动画开始时的状态数据结构
		/// </summary>
		private struct AnimationStruct
		{
			public bool IsChecked;
			public bool IsEnabled;
			public double ActualWidth;
			public Color Background;
			public Color BackgroundFalse;
			public Color Foreground;
			public Color ForegroundFalse;
			public Color Border;
			public Color BorderFalse;
			public Color Press;
			public Color PressFalse;
		}
	#endregion

	#region Shape properties

		public Brush CurrentBackgroundBrush
		{
			get => currentBackgroundBrush;
			set {
				currentBackgroundBrush = value;
				NotifyPropertyChanged("CurrentBackgroundBrush");
			}
		}

		public Brush CurrentPressBrush
		{
			get => currentPressBrush;
			set
			{
				currentPressBrush = value;
				NotifyPropertyChanged("CurrentPressBrush");
			}
		}

		public Brush CurrentForegroundBrush {
			get => currentForegroundBrush;
			set {
				currentForegroundBrush = value;
				NotifyPropertyChanged(nameof(CurrentForegroundBrush));
			}
		}

		public Brush CurrentBorderBrush {
			get => currentBorderBrush;
			set {
				currentBorderBrush = value;
				NotifyPropertyChanged(nameof(CurrentBorderBrush));
			}
		}

		public double CurrentTrueAmount {
			get => currentTrueAmount;
			set {
				currentTrueAmount = value;
				NotifyPropertyChanged(nameof(CurrentTrueAmount));
			}
		}

		/// <summary>
		/// Also raises KnobSize, since that value is derived from radius and has no setter of its
		/// own.
		/// </summary>
		public double Radius {
			get => radius;
			set {
				radius = value;
				NotifyPropertyChanged(nameof(Radius));
				NotifyPropertyChanged(nameof(KnobSize));
			}
		}

		public double KnobSize => radius * 2;

		public Thickness KnobMargin {
			get => knobMargin;
			set {
				knobMargin = value;
				NotifyPropertyChanged(nameof(KnobMargin));
			}
		}


	#endregion

		public LifeToggleSwitch() {
			// Configure the click command response
			ClickCommand = new RelayCommand(o =>
			{
				// The IsChecked change callback also calls StartAnimationTimer, so the call below
				// queues a second start from a fresh snapshot; it only resets the stopwatch again.
				IsChecked = !IsChecked;

				StartAnimationTimer();
			});

			// When the size changes, we need to recalculate the animated values to ensure that the control stays consistent.
			SizeChanged += LifeToggleSwitch_SizeChanged;
			// Runs before layout, when ActualWidth and ActualHeight are 0, so it returns at once;
			// real sizing happens once the Width and Height set below take effect.
			LifeToggleSwitch_SizeChanged(null, null);

			InitializeComponent();

			Foreground = Brushes.White;
			Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2E7FA1"));
			// BorderBrush shares Background's brush instance, so by default the checked border
			// matches the checked track.
			BorderBrush = Background;
			// 36 by 16 gives Radius 8 and a 16-wide knob once SizeChanged fires, leaving 20 units
			// of travel.
			Width = 36.0;
			Height = 16.0;
		}

		private void LifeToggleSwitch_SizeChanged(object sender, SizeChangedEventArgs e) {
			// Skips an unmeasured control; otherwise Radius would be 0 and the knob margin would
			// be computed from a zero width.
			if (ActualWidth < 1 || ActualHeight < 1) return;

			Radius = ActualHeight / 2;
			// Snaps to the end position for the current state, without animation, using the new
			// width.
			UpdateAnimatedValues(IsChecked ? 1 : 0, GetAnimationInitialData());
		}

		/// <summary>
		/// 启动动画计时器，将当前状态交给计时器并启动
		/// </summary>
		private void StartAnimationTimer() {
			// 此处需要UI线程上下文读取属性
			Application.Current.Dispatcher.BeginInvoke((Action)(() =>
			{
				// BeginInvoke defers the read until the Dispatcher runs this, so the snapshot
				// holds the property values at that moment, not at the time of the call.
				StartAnimationTimerWithArgs(GetAnimationInitialData());
			}));
		}

		/// <summary>
		/// 将动画初始状态数据写入结构，该方法必须UI线程调用
		/// </summary>
		private AnimationStruct GetAnimationInitialData() {
			// Each brush is cast to SolidColorBrush; for any other brush type the cast yields null
			// and reading Color throws, so only solid brushes work here.
			return new AnimationStruct {
				IsChecked = IsChecked,
				IsEnabled = IsEnabled,
				ActualWidth = ActualWidth,
				Background = (Background as SolidColorBrush).Color,
				BackgroundFalse = (FalseBackground as SolidColorBrush).Color,
				Foreground = (Foreground as SolidColorBrush).Color,
				ForegroundFalse = (FalseForeground as SolidColorBrush).Color,
				Border = (BorderBrush as SolidColorBrush).Color,
				BorderFalse = (FalseBorderBrush as SolidColorBrush).Color,
				Press = (PressBrush as SolidColorBrush).Color,
				PressFalse = (FalsePressBrush as SolidColorBrush).Color
			};
		}

		/// <summary>
		/// 通过初始状态数据结构启动动画计时器，该方法不依赖UI线程
		/// </summary>
		/// <param name="data"></param>
		private void StartAnimationTimerWithArgs(AnimationStruct data) {
			// Ticks and toggles take the same lock, so a toggle that arrives while a tick ends the
			// animation is never lost, and no two ticks run at once.
			lock (animationLock) {
				// Each toggle hands its own state to the running timer. Resetting the stopwatch makes
				// every new toggle start from progress 0, even if an animation is already running.
				animationData = data;
				if (animationStopWatch == null) {
					animationStopWatch = new Stopwatch();
				}

				// Restarting from zero means a toggle during a running animation starts from the
				// far end, not from the knob's current spot: unchecking 40 ms into a check jumps
				// from about 0.53 to 1 and then travels down.
				animationStopWatch.Reset();
				animationStopWatch.Start();

				// Only one timer exists at a time; if it is already running, its next tick simply
				// picks up the new snapshot and the reset stopwatch.
				if (animationTimer == null) {
					// This callback runs on a thread-pool thread, so it only reads the stored struct
					// and never touches dependency properties. UI changes are sent back through the
					// Dispatcher.
					animationTimer = new Timer((o) => {
						lock (animationLock) {
							// A tick that was queued before another one ended the animation does nothing.
							if (animationTimer == null) return;
							var elapsed = animationStopWatch.ElapsedMilliseconds;
							// Example: 40 ms elapsed gives 40 / 75, about 0.53.
							var progress = (double)elapsed / ANIMATION_LENGTH_MS;

							// Past 75 ms the timer is disposed inside its own callback and
							// progress is clamped to 1, so this last tick still draws the exact
							// end state.
							if (progress > 1) {
								// We hit the end of the timer
								animationTimer.Dispose();
								animationTimer = null;
								animationStopWatch.Stop();
								progress = 1;
							}

							// Progress counts toward the target state: for an uncheck at 0.53 the
							// knob sits at 0.47 and moves toward 0.
							var travelProgress = animationData.IsChecked ? progress : 1 - progress;

							// Runs under the lock, but UpdateAnimatedValues only queues work to
							// the Dispatcher, so the lock is not held while the UI updates.
							UpdateAnimatedValues(travelProgress, animationData);
						}
					}, null, ANIMATION_INTERVAL_MS, ANIMATION_INTERVAL_MS);
				}
			}
		}
		/// <summary>
		/// 依据动画初始状态数据结构计算路径动画状态
		/// </summary>
		private void UpdateAnimatedValues(double travelProgress, AnimationStruct data)
		{
			// This part has to occur on the UI thread
			Application.Current.Dispatcher.BeginInvoke((Action)(() =>
			{

				// Knob position and CurrentTrueAmount follow progress whether or not the control
				// is enabled.
				KnobMargin = CalculateKnobMargin(travelProgress, data);
				CurrentTrueAmount = travelProgress;

				// Disabled controls get fixed grey colors whatever the progress; CurrentPressBrush
				// is not set in that branch and keeps its last value.
				if (data.IsEnabled)
				{
					CurrentBackgroundBrush = CalculateBrush(travelProgress, data.Background, data.BackgroundFalse);
					CurrentForegroundBrush = CalculateBrush(travelProgress, data.Foreground, data.ForegroundFalse);
					CurrentBorderBrush = CalculateBrush(travelProgress, data.Border, data.BorderFalse);
					CurrentPressBrush = CalculateBrush(travelProgress, data.Press, data.PressFalse);
				}
				else 
				{
					CurrentBackgroundBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e0e0e0"));
					CurrentBorderBrush = CurrentBackgroundBrush;
					CurrentForegroundBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#c0c0c0"));
				}
			}));
		}

		private Thickness CalculateKnobMargin(double travelProgress, AnimationStruct data) {
			// initialMargin works out to 0, since KnobSize is always twice Radius; with width 36
			// and Radius 8, KnobSize is 16 and maxMargin 20, so progress 0.5 puts the knob's left
			// edge at 10.
			var initialMargin = Radius - (KnobSize / 2);
			var maxMargin = data.ActualWidth - KnobSize - (2 * initialMargin);
			return new Thickness((travelProgress * maxMargin) + initialMargin, 0, 0, 0);
		}

		private static Brush CalculateBrush(double travelProgress, Color trueColor, Color falseColor)
		{
			// Linear blend per channel: red 200 when unchecked and 100 when checked, at progress
			// 0.25, gives 200 * 0.75 + 100 * 0.25 = 175.
			var r = (falseColor.R * (1 - travelProgress)) + (trueColor.R * travelProgress);
			var g = (falseColor.G * (1 - travelProgress)) + (trueColor.G * travelProgress);
			var b = (falseColor.B * (1 - travelProgress)) + (trueColor.B * travelProgress);

			// The byte cast truncates fractions, and FromRgb makes the result fully opaque, so
			// alpha from either color is dropped.
			return new SolidColorBrush(Color.FromRgb((byte)r, (byte)g, (byte)b));
		}

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;


		private void NotifyPropertyChanged(string name)
		{
			if (PropertyChanged != null) // 检查是否有订阅者  
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name)); // 调用委托  
			}
		}
		#endregion

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			// An IsEnabled change jumps straight to the end position for the current IsChecked and
			// swaps between blended and grey colors without animating.
			if (e.Property.Name.Equals("IsEnabled"))
			{
				UpdateAnimatedValues(IsChecked ? 1 : 0, GetAnimationInitialData());
			}
		}
	}
}
