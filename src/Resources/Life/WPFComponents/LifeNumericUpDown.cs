/*
 * Edits an integer Value within MinValue..MaxValue through a text field and two step buttons.
 * Typed text is parsed in InputField_TextChanged and checked by TrySetValue without clamping. Text
 * that is out of range or not a number shows the error box and leaves Value unchanged. The buttons
 * step by StepValue and clamp into range instead. Holding a button starts one shared
 * System.Threading timer that repeats the step on the dispatcher until mouse-up or lost capture
 * calls ClearRepeater. Each new Value is written back into InputField by the ValueProperty
 * callback.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telravio.Ui.Base.Bases.UserControls;
using Telravio.Ui.Base.Tools;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents
{
    /// <summary>
    /// Interaction logic for LifeNumericUpDown.xaml.
    /// </summary>
    public partial class LifeNumericUpDown : TelravioBaseSpecialIotUserControl
    {
        /// <summary>
        /// The single hold-to-repeat timer shared by both buttons, null while no button is held;
        /// each mouse-down replaces it and ClearRepeater disposes it.
        /// </summary>
        private Timer repeater = null;

        /// <summary>
        /// Delay before the first repeated step, then the period between steps: a 1000 ms hold
        /// gives steps at 250, 300, ... 1000 ms, 16 in all.
        /// </summary>
        private const int REPEATER_TIMEOUT_MS = 250;
        private const int REPEATER_INTERVAL_MS = 50;

        #region Public Properties

        /// <summary>
        /// Dependency property IsReadOnly control the input as read only.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register(
                nameof(IsReadOnly),
                typeof(bool),
                typeof(LifeNumericUpDown),
                    new FrameworkPropertyMetadata(default(bool),
                    FrameworkPropertyMetadataOptions.None,
                    new PropertyChangedCallback((e, args) =>
                        {
                            (e as LifeNumericUpDown).InputField.IsReadOnly = (bool)args.NewValue;
                        })));

        /// <summary>
        /// Represent the minimum accepted value, default is 0.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register(
                nameof(MinValue),
                typeof(int),
                typeof(LifeNumericUpDown),
                    new FrameworkPropertyMetadata(default(int),
                    FrameworkPropertyMetadataOptions.None,
                    new PropertyChangedCallback((e, args) =>
                        {
                        })));

        /// <summary>
        /// Represent the maximum accepted value, default is 0.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register(
                nameof(MaxValue),
                typeof(int),
                typeof(LifeNumericUpDown),
                    new FrameworkPropertyMetadata(default(int),
                    FrameworkPropertyMetadataOptions.None,
                    new PropertyChangedCallback((e, args) =>
                        {
                        })));

        /// <summary>
        /// Amount of increment and decrement when the user press + and - buttons, default is 0.
        /// </summary>
        public static readonly DependencyProperty StepValueProperty =
            DependencyProperty.Register(
                nameof(StepValue),
                typeof(int),
                typeof(LifeNumericUpDown),
                    new FrameworkPropertyMetadata(default(int),
                    FrameworkPropertyMetadataOptions.None,
                    new PropertyChangedCallback((e, args) =>
                        {
                        })));

        /// <summary>
        /// Dependency Property Value.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                nameof(Value),
                typeof(int),
                typeof(LifeNumericUpDown),
                    new FrameworkPropertyMetadata(default(int),
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    new PropertyChangedCallback((e, args) =>
                        {
                            (e as LifeNumericUpDown).InputField.Text = args.NewValue.ToString();
                        })));

        /// <summary>
        /// Dependency property RangeErrorTextFormat holds the format of the error text shown when the value is out of range.
        /// </summary>
        public static readonly DependencyProperty RangeErrorTextFormatProperty =
          DependencyProperty.Register(
              nameof(RangeErrorTextFormat),
              typeof(string),
              typeof(LifeNumericUpDown),
                  new FrameworkPropertyMetadata(null,
                  FrameworkPropertyMetadataOptions.None,
                  new PropertyChangedCallback((e, args) =>
                  {
                  })));

        /// <summary>
        /// Dependency property IncreaseTextProperty control the ToolTip of the increase button.
        /// </summary>
        public static readonly DependencyProperty IncreaseTextProperty =
          DependencyProperty.Register(
              nameof(IncreaseText),
              typeof(string),
              typeof(LifeNumericUpDown),
                  new FrameworkPropertyMetadata(null,
                  FrameworkPropertyMetadataOptions.None,
                  new PropertyChangedCallback((e, args) =>
                  {
                  })));

        /// <summary>
        /// Dependency property DecreaseProperty control the ToolTip of the decrease button.
        /// </summary>
        public static readonly DependencyProperty DecreaseTextProperty =
          DependencyProperty.Register(
              nameof(DecreaseText),
              typeof(string),
              typeof(LifeNumericUpDown),
                  new FrameworkPropertyMetadata(null,
                  FrameworkPropertyMetadataOptions.None,
                  new PropertyChangedCallback((e, args) =>
                  {
                  })));

        #endregion Public Properties


        /// <summary>
        /// Initializes a new instance of the <see cref="LifeNumericUpDown" /> class.
        /// </summary>
        public LifeNumericUpDown()
        {
            this.InitializeComponent();
            // Preview (tunneling) events are used so these handlers run before the button's own
            // mouse handling marks the press as handled.
            SubButton.PreviewMouseDown += SubButton_MouseDown;
            SubButton.PreviewMouseUp += SubButton_MouseUp;
            AddButton.PreviewMouseDown += AddButton_MouseDown;
            AddButton.PreviewMouseUp += AddButton_MouseUp;
            // A button that loses the mouse capture gets no mouse-up, so the hold timer stops here too.
            SubButton.LostMouseCapture += (sender, e) => this.ClearRepeater();
            AddButton.LostMouseCapture += (sender, e) => this.ClearRepeater();
        }

        /// <summary>
        /// Each access builds a new RelayCommand; capValue true means a step past a bound lands on
        /// it: Value 2, StepValue 5, MinValue 0 gives -3, clamped to 0.
        /// </summary>
        public ICommand SubButtonCommand => new RelayCommand(e => TrySetValue(this.Value - this.StepValue, true));

        /// <summary>
        /// Same as the decrease command in the other direction: Value 8, StepValue 5, MaxValue 10
        /// gives 13, clamped to 10.
        /// </summary>
        public ICommand AddButtonCommand => new RelayCommand(e => TrySetValue(this.Value + this.StepValue, true));

        /// <inheritdoc cref="IsReadOnlyProperty"/>
        public bool IsReadOnly
        {
            // The property callback only switches InputField to read-only; nothing in this class
            // stops the step buttons or the hold timer.
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <inheritdoc cref="MinValueProperty"/>
        public int MinValue
        {
            // MinValue and MaxValue both default to 0, so until they are set only 0 is accepted
            // and every step is clamped back to 0.
            get { return (int)this.GetValue(MinValueProperty); }
            set { this.SetValue(MinValueProperty, value); }
        }

        /// <inheritdoc cref="MaxValueProperty"/>
        public int MaxValue
        {
            get { return (int)this.GetValue(MaxValueProperty); }
            set { this.SetValue(MaxValueProperty, value); }
        }

        /// <inheritdoc cref="StepValueProperty"/>
        public int StepValue
        {
            // Defaults to 0, so the step buttons leave Value unchanged until this is set.
            get { return (int)this.GetValue(StepValueProperty); }
            set { this.SetValue(StepValueProperty, value); }
        }

        /// <inheritdoc cref="ValueProperty"/>
        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            // Code assignments go through the unclamped check, so an out-of-range value shows the
            // error and Value stays as it was; a binding writes ValueProperty directly and does
            // not pass through this setter.
            set { TrySetValue(value); }
        }

        /// <inheritdoc cref="RangeErrorTextFormatProperty"/>
        public string RangeErrorTextFormat
        {
            // Composite format string: ShowError passes MinValue as {0} and MaxValue as {1}.
            get { return (string)GetValue(RangeErrorTextFormatProperty); }
            set { SetValue(RangeErrorTextFormatProperty, value); }
        }

        /// <inheritdoc cref="IncreaseTextProperty"/>
        public string IncreaseText
        {
            get { return (string)GetValue(IncreaseTextProperty); }
            set { SetValue(IncreaseTextProperty, value); }
        }

        /// <inheritdoc cref="DecreaseTextProperty"/>
        public string DecreaseText
        {
            get { return (string)GetValue(DecreaseTextProperty); }
            set { SetValue(DecreaseTextProperty, value); }
        }


        /// <summary>
        /// Called before a new timer is created, on mouse-up and when a button loses the mouse
        /// capture, so only one repeat runs and it stops when the button is released.
        /// </summary>
        private void ClearRepeater()
        {
            // Dispose stops further ticks, and the null reset makes a repeated call do nothing, so
            // mouse-up, lost capture and the next mouse-down can call this in any order.
            if (repeater != null)
            {
                repeater.Dispose();
                repeater = null;
            }
        }

        private void AddButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.ClearRepeater();
        }

        private void AddButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clearing first keeps a second press from leaving an earlier timer running with no
            // reference left to stop it.
            this.ClearRepeater();

            // Timer callbacks run on a thread-pool thread, so each tick is posted to the
            // application dispatcher before touching Value and InputField; BeginInvoke queues the
            // step without blocking the timer thread.
            repeater = new Timer(new TimerCallback(_ => Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.AddButtonCommand.Execute(null);
            }))), null, REPEATER_TIMEOUT_MS, REPEATER_INTERVAL_MS);
        }

        private void SubButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.ClearRepeater();
        }

        private void SubButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.ClearRepeater();

            // Same as the increase timer, stepping down through SubButtonCommand.
            repeater = new Timer(new TimerCallback(_ => Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.SubButtonCommand.Execute(null);
            }))), null, REPEATER_TIMEOUT_MS, REPEATER_INTERVAL_MS);
        }

        /// <summary>
        /// Unclamped, a value outside [MinValue, MaxValue] shows the error and Value is not
        /// written. If MinValue exceeds MaxValue, clamping ends on MaxValue: Min 10, Max 5, value 7
        /// gives Max(10,7)=10, then Min(5,10)=5, while unclamped every value is rejected.
        /// </summary>
        private void TrySetValue(int newValue, bool capValue = false)
        {
            if (!capValue && (newValue < this.MinValue || newValue > this.MaxValue))
            {
                ShowError();
                return;
            }

            newValue = Math.Max(this.MinValue, newValue);
            newValue = Math.Min(this.MaxValue, newValue);


            HideError();
            // This fires the Value callback, which sets InputField.Text; re-parsing that text
            // yields the same number, and WPF raises no change callback for an equal value, so the
            // round trip stops.
            this.SetValue(ValueProperty, newValue);
        }

        private void InputField_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TryParse fails on text such as "", "-", "12a" or a number beyond the int range; each
            // of these shows the error and keeps the last Value.
            if (int.TryParse(InputField.Text, out int result))
            {
                this.TrySetValue(result);
                return;
            }

            ShowError();
        }

        private void ShowError()
        {
            // With format "Between {0} and {1}", Min 1 and Max 10, the text is "Between 1 and 10";
            // with no format the text is cleared but the box is still shown.
            this.ErrorText.Text = this.RangeErrorTextFormat != null ? string.Format(this.RangeErrorTextFormat, this.MinValue, this.MaxValue) : null;
            this.ErrorBox.Visibility = Visibility.Visible;
        }

        private void HideError()
        {
            // Collapsed, not Hidden, so the error box gives up its layout space while no error is
            // shown.
            this.ErrorBox.Visibility = Visibility.Collapsed;
        }
    }
}
