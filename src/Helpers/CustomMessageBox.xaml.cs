/*
 * Message box window: the constructors turn their arguments into a configuration, build the view
 * model over the window's rich text box, and receive the chosen button through a callback that
 * stores the result, sets DialogResult and closes the window. Callers read Result and
 * IsCheckboxChecked afterwards.
 */
using Telravio.Ui.Base.Bases.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Telravio.Ui.Base.Helpers
{
    public partial class CustomMessageBox : TelravioBaseWindow
    {
        public MessageBoxResult Result { get; private set; }
        /// <summary>
        /// Copied from the view model when a button closes the window, so it still holds the user's
        /// choice after the window has closed.
        /// </summary>
        public bool IsCheckboxChecked { get; private set; }

        public CustomMessageBox(
          string message
        , string title
        , MessageBoxButton buttons
        , Dictionary<MessageBoxResult, string> buttonCustomTitles = null
        , string additionalMessage = null
        , string checkboxText = null
        , bool checkboxInitialValue = false
        , Action helpLinkAction = null
        , string helpLinkText = null
        , string lockedMainActionText = null)
        {
            CustomMessageBoxConfiguration messageBoxConfig = new CustomMessageBoxConfiguration(
            message: message
           , title: title
           , additionalMessageOrNull: additionalMessage
           , buttons: buttons)
            {
                HelpLinkText = helpLinkText,
                HelpLinkAction = helpLinkAction,
                CheckboxText = checkboxText,
                CheckboxInitialValue = checkboxInitialValue,
                ButtonCustomTitles = buttonCustomTitles,
                LockedMainActionText = lockedMainActionText
            };

            Initialize(messageBoxConfig);
        }

        public CustomMessageBox(
          CustomMessageBoxConfiguration config)
        {
            Initialize(config);
        }

        private void Initialize(
        CustomMessageBoxConfiguration config)
        {

            // Must come first: the named rich text box it creates is handed to the view model,
            // which writes the message into it in its constructor.
            InitializeComponent();

            CustomMessageBoxViewModel vm = new CustomMessageBoxViewModel(WindowContentTextBlock, config, (result) =>
            {
                Result = result;
                // Maps the button to a dialog result: OK or Yes gives true, Cancel gives false,
                // and No or any other result leaves null.
                DialogResult = null;
                if (result == MessageBoxResult.OK || result == MessageBoxResult.Yes)
                {
                    DialogResult = true;
                }

                if (result == MessageBoxResult.Cancel)
                {
                    DialogResult = false;
                }

                IsCheckboxChecked = (DataContext as CustomMessageBoxViewModel).IsCheckboxChecked;
                Close();
            });

            DataContext = vm;
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }
    }
}
