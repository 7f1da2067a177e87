/*
 * Wraps a PasswordBox with a hint text and a button that shows the password as plain text for a
 * while. The password is mirrored in _password and kept equal to PasswordBox1 in both directions
 * by the Password setter and the PasswordChanged handler. Each update raises ShowHintText so the
 * hint can follow. The control is its own DataContext, so its XAML bindings resolve against these
 * properties. The plain text hides again on the next click, when the button loses focus, or when
 * the mouse leaves it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Telravio.Ui.Base.Bases.UserControls;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents
{
    /// <summary>
    /// Interaction logic for LifePasswordBox.xaml.
    /// </summary>
    public partial class LifePasswordBox : TelravioBaseSpecialIotUserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts empty, so ShowHintText is true until a password is entered.
        /// </summary>
        private string _password = "";

        #region Public Properties

        /// <summary>
        /// Dependency property HintText holds the text shown when no password is entered.
        /// </summary>
        public static readonly DependencyProperty HintTextProperty =
            DependencyProperty.Register(
                nameof(HintText),
                typeof(string),
                typeof(LifePasswordBox),
                    new FrameworkPropertyMetadata(default(string),
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback((x, y) =>
                    {
                        LifePasswordBox bindable = (LifePasswordBox)x;
                        // Runs for every change, including writes from bindings that skip the
                        // HintText setter.
                        bindable.NotifyPropertyChanged(nameof(HintText));
                    }))
                { BindsTwoWayByDefault = false, DefaultValue = string.Empty });

        #endregion Public Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="LifePasswordBox" /> class.
        /// </summary>
        public LifePasswordBox()
        {
            InitializeComponent();
            // Bindings in this control's XAML read HintText and ShowHintText from this instance;
            // setting it locally also replaces any DataContext inherited from a parent.
            this.DataContext = this;
            // Starts masked, with VisibleOff shown, whatever the XAML sets.
            this.HideClearText();
        }
        #region Implementation of INotifyPropertyChanged

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Implementation of INotifyPropertyChanged

        /// <summary>
        /// Gets or sets the entered password.
        /// </summary>
        public string Password
        {
            get => _password;
            set
            {
                if (Password != value)
                {
                    _password = value;
                }
                // PasswordBox1 raises PasswordChanged when its Password changes, and that handler
                // writes back here; writing each copy only when it differs ends the round trip
                // after one pass.
                if (PasswordBox1.Password != value)
                {
                    PasswordBox1.Password = value;
                }
                // Only ShowHintText is announced, and it is raised on every set, even when nothing
                // changed.
                NotifyPropertyChanged(nameof(ShowHintText));
            }
        }

        /// <summary>
        /// Returns true if there is no text in the control.
        /// </summary>
        public bool ShowHintText => string.IsNullOrEmpty(_password);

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

        private void VisibilityButton_Click(object sender, RoutedEventArgs e)
        {
            LocalClickEventHandler(sender, e);
            // The current visibility of TextBox1 is the toggle state: Visible means the plain text
            // is showing.
            if (TextBox1.Visibility == Visibility.Visible)
            {
                HideClearText();
            }
            else
            {
                ShowClearText();
            }
        }

        private void PasswordBox1_PasswordChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // Writing only on a difference keeps the setter's own update of PasswordBox1 from
                // setting Password again; any exception is written to debug output and not
                // rethrown.
                if (Password != PasswordBox1.Password)
                    Password = PasswordBox1.Password;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString()); 
            }
        }

        private void VisibilityButton_LostFocus(object sender, RoutedEventArgs e)
        {
            HideClearText();
        }

        private void HideClearText()
        {
            // Hidden rather than Collapsed keeps TextBox1's layout space, so the layout does not
            // shift when it toggles.
            this.TextBox1.Visibility = Visibility.Hidden;
            this.VisibleOff.Visibility = Visibility.Visible;
            this.VisibleOn.Visibility = Visibility.Hidden;
        }

        private void ShowClearText()
        {
            // Copies the password as it is at the moment it is shown.
            TextBox1.Text = PasswordBox1.Password;
            this.TextBox1.Visibility = Visibility.Visible;
            this.VisibleOff.Visibility = Visibility.Hidden;
            this.VisibleOn.Visibility = Visibility.Visible;
        }

        private void VisibilityButton_MouseLeave(object sender, MouseEventArgs e)
        {
            // With the LostFocus handler, this hides the plain text as soon as the pointer leaves
            // the button.
            HideClearText();
        }
    }
}
