/*
 * A search input with a hint text and a clear command. Text is a two-way dependency property.
 * ShowHintText and CanClear are plain properties computed from Text, so both the Text property
 * callback and the Text setter raise PropertyChanged for them to keep bindings current.
 * ClearCommand empties Text through the setter, which sends the same notifications. IsSearching
 * and HintText only forward their own change notification.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents
{
    /// <summary>
    /// Interaction logic for LifeSearchBox.xaml.
    /// </summary>
    public partial class LifeSearchBox : UserControl, INotifyPropertyChanged
    {
        #region Public Properties

        /// <summary>
        /// Dependency property IsSearching ...
        /// </summary>
        public static readonly DependencyProperty IsSearchingProperty =
            DependencyProperty.Register(
                nameof(IsSearching),
                typeof(bool),
                typeof(LifeSearchBox),
                    new FrameworkPropertyMetadata(default(bool),
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback((x, y) =>
                    {
                        LifeSearchBox bindable = (LifeSearchBox)x;
                        // Raised here as well as in the setter, so changes written through
                        // bindings, which skip the setter, still notify.
                        bindable.NotifyPropertyChanged(nameof(IsSearching));
                    }))
                { BindsTwoWayByDefault = false, DefaultValue = false });

        /// <summary>
        /// Dependency property Text holds the user input text.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(nameof(Text),
                typeof(string),
                typeof(LifeSearchBox), new FrameworkPropertyMetadata(default(string),
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback((x, y) =>
                     {
                         LifeSearchBox bindable = (LifeSearchBox)x;
                         // WPF calls this only when the stored value actually changes, so it
                         // covers binding and style writes that bypass the Text setter;
                         // ShowHintText and CanClear are computed again from Text on each read.
                         bindable.NotifyPropertyChanged(nameof(Text));
                         bindable.NotifyPropertyChanged(nameof(ShowHintText));
                         bindable.NotifyPropertyChanged(nameof(CanClear));
                     }))
                { BindsTwoWayByDefault = true, DefaultValue = string.Empty });

        /// <summary>
        /// Dependency property HintText holds the text shown when the control is empty.
        /// </summary>
        public static readonly DependencyProperty HintTextProperty =
            DependencyProperty.Register(
                nameof(HintText),
                typeof(string),
                typeof(LifeSearchBox),
                    new FrameworkPropertyMetadata(default(string),
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback((x, y) =>
                    {
                        LifeSearchBox bindable = (LifeSearchBox)x;
                        bindable.NotifyPropertyChanged(nameof(HintText));
                    }))
                { BindsTwoWayByDefault = false, DefaultValue = string.Empty });

        #endregion Public Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="LifeSearchBox" /> class.
        /// </summary>
        public LifeSearchBox()
        {
            // Assigned before InitializeComponent because ClearCommand raises no change
            // notification and must be in place before the XAML is loaded. Clearing goes through
            // the Text setter, so ShowHintText becomes true and CanClear false.
            this.ClearCommand = new Tools.RelayCommand(o => { Text = string.Empty; });
            InitializeComponent();
        }

        /// <inheritdoc cref="IsSearchingProperty"/>
        public bool IsSearching
        {
            get { return (bool)GetValue(IsSearchingProperty); }
            set
            {
                SetValue(IsSearchingProperty, value);
                NotifyPropertyChanged(nameof(IsSearching));
            }
        }

        /// <inheritdoc cref="TextProperty"/>
        public string Text
        {
            // With the empty default, ShowHintText starts true and CanClear false; a null Text
            // gives the same result through IsNullOrEmpty.
            get { return (string)GetValue(TextProperty); }
            set
            {
                // The setter notifies even when the value is unchanged, and on a real change the
                // property callback notifies as well, so Text and CanClear are raised twice.
                SetValue(TextProperty, value);
                NotifyPropertyChanged(nameof(Text));
                NotifyPropertyChanged(nameof(CanClear));
            }
        }

        /// <inheritdoc cref="HintTextProperty"/>
        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set
            {
                SetValue(HintTextProperty, value);
                NotifyPropertyChanged(nameof(HintText));
            }
        }

        /// <summary>
        /// Returns true if there is no text in the control.
        /// </summary>
        public bool ShowHintText => string.IsNullOrEmpty(Text);
        
        /// <summary>
        /// Returns true if there is text in control.
        /// </summary>
        public bool CanClear => !string.IsNullOrEmpty(Text);

        /// <summary>
        /// Clears Text.
        /// </summary>
        public ICommand ClearCommand { get; private set; }

        /// <summary>
        /// Raises the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void NotifyPropertyChanged(string propertyName)
        {
            // With no subscribers the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Implementation of INotifyPropertyChanged

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Implementation of INotifyPropertyChanged
    }
}
