/*
 * Supplies a spinner's colors and scale center to its XAML through bindings. SpinnerType picks one
 * of two brush pairs. MainBrush and BackgroundBrush are computed on each read, so every change to
 * SpinnerType raises PropertyChanged for both. ScaleCenter starts at half the design width and is
 * reset to half the actual width on each size change, with a notification for its bindings.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents
{
    /// <summary>
    /// Interaction logic for LifeSpinnerV2.xaml.
    /// </summary>
    public partial class LifeSpinnerV2 : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The only use of this width is to seed scaleCenter before the first SizeChanged.
        /// </summary>
        const double DESIGN_WIDTH = 40d;

        #region Public Properties

        /// <summary>Dependency property SpinnerType selects the colors of the spinner.</summary>
        public static readonly DependencyProperty SpinnerTypeProperty =
            DependencyProperty.Register(
                nameof(SpinnerType),
                typeof(SpinnerType),
                typeof(LifeSpinnerV2),
                new FrameworkPropertyMetadata(default(SpinnerType),
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback((x, y) =>
                    {
                        // Runs on binding and style writes too, which skip the SpinnerType setter.
                        LifeSpinnerV2 bindable = (LifeSpinnerV2)x;
                        bindable.NotifyPropertyChanged(nameof(MainBrush));
                        bindable.NotifyPropertyChanged(nameof(BackgroundBrush));
                    }))
                { BindsTwoWayByDefault = true, DefaultValue = SpinnerType.Primary });

        #endregion Public Properties
                    
        /// <summary>
        /// 40 / 2 = 20, used until the first SizeChanged reports the real width.
        /// </summary>
        private double scaleCenter = DESIGN_WIDTH / 2;
        #region Public Properties

        public SpinnerType SpinnerType
        {
            get { return (SpinnerType)GetValue(SpinnerTypeProperty); }
            set
            {
                SetValue(SpinnerTypeProperty, value);
                NotifyPropertyChanged(nameof(MainBrush));
                NotifyPropertyChanged(nameof(BackgroundBrush));
            }
        }

        public Brush MainBrush
        {
            get
            {
                // A new brush is created on every read; any SpinnerType other than Primary or
                // Neutral throws InvalidOperationException.
                switch (SpinnerType)
                {
                    case SpinnerType.Primary:
                        return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2E7FA1"));

                    case SpinnerType.Neutral:
                        return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666"));

                    default:
                        throw new InvalidOperationException("SpinnerType not supported");
                }
            }
        }        
        public Brush BackgroundBrush
        {
            get
            {
                // Same selection as MainBrush with its own color string per type; again only
                // Primary and Neutral are handled.
                switch (SpinnerType)
                {
                    case SpinnerType.Primary:
                        return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#332E7FA1"));

                    case SpinnerType.Neutral:
                        return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#33666666"));

                    default:
                        throw new InvalidOperationException("SpinnerType not supported");
                }
            }
        }

        public double ScaleCenter 
        {
            get => scaleCenter; 
            set
            {
                // Notifies on every set, even when the value is unchanged.
                scaleCenter = value;
                NotifyPropertyChanged(nameof(ScaleCenter));
            }
        }
        
        #endregion Public Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="LifeSpinnerV2" /> class.
        /// </summary>
        public LifeSpinnerV2() => InitializeComponent();

        /// <summary>
        /// Raises the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Implement Size Changed
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Half the new width, e.g. a width of 60 gives 30, so the center follows the control's
            // actual size rather than the 40 design width.
            ScaleCenter = e.NewSize.Width / 2d;
        }
        #endregion Implement Size Changed

        #region Implementation of INotifyPropertyChanged

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Implementation of INotifyPropertyChanged
    }

   

}
