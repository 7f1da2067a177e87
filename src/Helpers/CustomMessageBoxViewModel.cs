/*
 * View model behind CustomMessageBox: its constructor copies a CustomMessageBoxConfiguration into
 * bindable properties, renders the message as RTF into the rich text box it is given, and sets up
 * to three buttons from the MessageBoxButton value. Each button command and the optional close
 * command end in OnCloseCommand, which passes the chosen MessageBoxResult to the callback supplied
 * by the window; the help link command runs the configured action without closing. Property
 * setters raise PropertyChanged by name, and LockedMainActionText also raises it for the two
 * properties computed from it.
 */
using Telravio.Ui.Base.Bases;
using Telravio.Ui.Base.Properties;
using Telravio.Ui.Base.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace Telravio.Ui.Base.Helpers
{
    internal class CustomMessageBoxViewModel : PropertyChangedBase
    {
        #region "Fields"
        /// <summary>
        /// Supplied by the window; if null, every button and the close command do nothing.
        /// </summary>
        private readonly Action<MessageBoxResult> closeWindowAction;
        private MessageBoxResult? closeButtonResult;
        private string title;
        private string messageText;
        private string additonalMessageText;
        private string firstButtonTitle;
        private string secondButtonTitle;
        private string thirdButtonTitle;
        private bool showFirstButton = false;
        private bool showSecondButton = false;
        private bool showThirdButton = false;
        private bool showAdditionalMessage = false;
        private bool showCheckbox = false;
        private bool isCheckboxChecked = false;
        private string checkboxText;
        private bool showHelpLink = false;
        private string helpLinkText;
        private string lockedMainActionText;
        /// <summary>
        /// Null when no custom titles were given; GetButtonTitle then falls back to the resource
        /// strings.
        /// </summary>
        private readonly Dictionary<MessageBoxResult, string> buttonCustomTitles;
        private System.Windows.Controls.RichTextBox messageTextBox;
        #endregion

        #region "Properties"
        public bool IsCloseButtonShown => closeButtonResult != null;

        public string Title
        {
            get => title;
            set
            {
                title = value;
                NotifyPropertyChanged("Title");
            }
        }
        public string MessageText
        {
            get => messageText;
            set
            {
                messageText = value;
                NotifyPropertyChanged("MessageText");
                // Each new message is rendered into the rich text box as well as announced, so the
                // control's content follows the property.
                UpdateRTF(this.messageTextBox, this.messageText);
            }
        }
        public string AdditonalMessageText
        {
            get => additonalMessageText;
            set
            {
                additonalMessageText = value;
                NotifyPropertyChanged("AdditonalMessageText");
            }
        }
        public string FirstButtonTitle
        {
            get => firstButtonTitle;
            set
            {
                firstButtonTitle = value;
                NotifyPropertyChanged("FirstButtonTitle");
            }
        }
        public string SecondButtonTitle
        {
            get => secondButtonTitle;
            set
            {
                secondButtonTitle = value;
                NotifyPropertyChanged("SecondButtonTitle");
            }
        }
        public string ThirdButtonTitle
        {
            get => thirdButtonTitle;
            set
            {
                thirdButtonTitle = value;
                NotifyPropertyChanged("ThirdButtonTitle");
            }
        }
        public bool ShowFirstButton
        {
            get => showFirstButton;
            set
            {
                showFirstButton = value;
                NotifyPropertyChanged("ShowFirstButton");
            }
        }
        public bool ShowSecondButton
        {
            get => showSecondButton;
            set
            {
                showSecondButton = value;
                NotifyPropertyChanged("ShowSecondButton");
            }
        }
        public bool ShowThirdButton
        {
            get => showThirdButton;
            set
            {
                showThirdButton = value;
                NotifyPropertyChanged("ShowThirdButton");
            }
        }
        public bool ShowAdditionalMessage
        {
            get => showAdditionalMessage;
            set
            {
                showAdditionalMessage = value;
                NotifyPropertyChanged("ShowAdditionalMessage");
            }
        }
        public bool ShowCheckbox
        {
            get => showCheckbox;
            set
            {
                showCheckbox = value;
                NotifyPropertyChanged("ShowCheckbox");
            }
        }
        public bool IsCheckboxChecked
        {
            get => isCheckboxChecked;
            set
            {
                isCheckboxChecked = value;
                NotifyPropertyChanged("IsCheckboxChecked");
            }
        }
        public string CheckboxText
        {
            get => checkboxText;
            set
            {
                checkboxText = value;
                NotifyPropertyChanged("CheckboxText");
            }
        }
        public bool ShowHelpLink
        {
            get => showHelpLink;
            set
            {
                showHelpLink = value;
                NotifyPropertyChanged("ShowHelpLink");
            }
        }
        public string HelpLinkText
        {
            get => helpLinkText;
            set
            {
                helpLinkText = value;
                NotifyPropertyChanged("HelpLinkText");
            }
        }
        public string LockedMainActionText
        {
            get => lockedMainActionText;
            set
            {
                lockedMainActionText = value;
                NotifyPropertyChanged("LockedMainActionText");
                // ShowMainActionUnlocked and ShowMainActionLocked are computed from this text and
                // have no setters, so their change must be announced here.
                NotifyPropertyChanged("ShowMainActionUnlocked");
                NotifyPropertyChanged("ShowMainActionLocked");
            }
        }

        /// <summary>
        /// Exactly one of the pair is true: a null or empty text shows the main action unlocked,
        /// any other text shows it locked.
        /// </summary>
        public bool ShowMainActionLocked => !string.IsNullOrEmpty(this.LockedMainActionText);
        public bool ShowMainActionUnlocked => string.IsNullOrEmpty(this.LockedMainActionText);

        /// <summary>
        /// Buttons not used by the chosen MessageBoxButton value keep a null command.
        /// </summary>
        public ICommand FirstButtonCommand { get; private set; }
        public ICommand SecondButtonCommand { get; private set; }
        public ICommand ThirdButtonCommand { get; private set; }
        public ICommand HelpLinkCommand { get; private set; }
        /// <summary>
        /// Built anew on each read and null without a CloseButtonResult, so GetValueOrDefault
        /// always sees a value. For CloseButtonResult Cancel, closing reports Cancel and the window
        /// sets DialogResult to false.
        /// </summary>
        public ICommand CloseCommand => IsCloseButtonShown ? new RelayCommand(o => OnCloseCommand(this.closeButtonResult.GetValueOrDefault())) : null;
        #endregion

        #region "Contoller"
        public CustomMessageBoxViewModel(System.Windows.Controls.RichTextBox rtf, CustomMessageBoxConfiguration config, Action<MessageBoxResult> closeWindowAction)
        {
            // Assigned before MessageText, whose setter renders into this control.
            messageTextBox = rtf;
            Title = config.Title;
            MessageText = config.Message;
            // Any non-null additional message, even an empty one, is shown; the checkbox below
            // instead needs non-empty text.
            ShowAdditionalMessage = config.AdditionalMessage != null;
            closeButtonResult = config.CloseButtonResult;
            AdditonalMessageText = config.AdditionalMessage;
            this.buttonCustomTitles = config.ButtonCustomTitles;
            this.closeWindowAction = closeWindowAction;
            // The window reads this value back when a button closes it.
            IsCheckboxChecked = config.CheckboxInitialValue;
            CheckboxText = config.CheckboxText;
            HelpLinkText = config.HelpLinkText;
            LockedMainActionText = config.LockedMainActionText;
            ShowCheckbox = !string.IsNullOrEmpty(config.CheckboxText);
            // The link is flagged visible only when an action exists; the command re-checks, so
            // running it without one does nothing and does not close the box.
            ShowHelpLink = config.HelpLinkAction != null;

            HelpLinkCommand = new RelayCommand(o =>
            {
                if (config.HelpLinkAction != null)
                {
                    config.HelpLinkAction();
                }
            });

            // Buttons come last, so the custom titles are already stored when GetButtonTitle reads
            // them.
            InitButtons(config.Buttons);
        }

        private void OnCloseCommand(MessageBoxResult result)
        {
            closeWindowAction?.Invoke(result);
        }

        private void OnButtonCommand(MessageBoxResult buttonType)
        {
            OnCloseCommand(buttonType);
        }

        private void InitButtons(MessageBoxButton buttons)
        {
            // Starts from all hidden; the checks below are independent but the value matches at
            // most one, and any other value leaves no button shown.
            HideAllButtons();

            if (buttons == MessageBoxButton.OK)
            {
                FirstButtonTitle = GetButtonTitle(MessageBoxResult.OK);
                FirstButtonCommand = new RelayCommand((o) => OnButtonCommand(MessageBoxResult.OK));
                ShowFirstButton = true;
            }
            if (buttons == MessageBoxButton.OKCancel)
            {
                FirstButtonTitle = GetButtonTitle(MessageBoxResult.OK);
                SecondButtonTitle = GetButtonTitle(MessageBoxResult.Cancel);
                FirstButtonCommand = new RelayCommand((o) => OnButtonCommand(MessageBoxResult.OK));
                SecondButtonCommand = new RelayCommand((o) => OnButtonCommand(MessageBoxResult.Cancel));
                ShowFirstButton = true;
                ShowSecondButton = true;
            }
            if (buttons == MessageBoxButton.YesNo)
            {
                FirstButtonTitle = GetButtonTitle(MessageBoxResult.Yes);
                SecondButtonTitle = GetButtonTitle(MessageBoxResult.No);
                FirstButtonCommand = new RelayCommand((o) => OnButtonCommand(MessageBoxResult.Yes));
                SecondButtonCommand = new RelayCommand((o) => OnButtonCommand(MessageBoxResult.No));
                ShowFirstButton = true;
                ShowSecondButton = true;
            }
            if (buttons == MessageBoxButton.YesNoCancel)
            {
                FirstButtonTitle = GetButtonTitle(MessageBoxResult.Yes);
                SecondButtonTitle = GetButtonTitle(MessageBoxResult.No);
                ThirdButtonTitle = GetButtonTitle(MessageBoxResult.Cancel);
                FirstButtonCommand = new RelayCommand((o) => OnButtonCommand(MessageBoxResult.Yes));
                SecondButtonCommand = new RelayCommand((o) => OnButtonCommand(MessageBoxResult.No));
                ThirdButtonCommand = new RelayCommand((o) => OnButtonCommand(MessageBoxResult.Cancel));
                ShowFirstButton = true;
                ShowSecondButton = true;
                ShowThirdButton = true;
            }
        }

        private void HideAllButtons()
        {
            ShowFirstButton = false;
            ShowSecondButton = false;
            ShowThirdButton = false;
        }

        private string GetButtonTitle(MessageBoxResult buttonType)
        {
            // A custom title wins; a null dictionary makes the ?. chain null, which is not true.
            // For ButtonCustomTitles {Yes: "Delete"} with YesNo, the first button reads "Delete"
            // and the second the resource No title.
            if (this.buttonCustomTitles?.TryGetValue(buttonType, out string customTitle) == true)
            {
                return customTitle;
            }

            switch (buttonType)
            {
                case MessageBoxResult.OK: return Resource.GeneralMessageBox_Button_Ok;
                case MessageBoxResult.Cancel: return Resource.GeneralMessageBox_Button_Cancel;
                case MessageBoxResult.Yes: return Resource.GeneralMessageBox_Button_Yes;
                case MessageBoxResult.No: return Resource.GeneralMessageBox_Button_No;
                default: break;
            }
            // Results without a default title, such as None, get an empty string.
            return string.Empty;
        }
        #endregion

        #region "Utils"
        /// <summary>
        /// Turns plain text into a minimal RTF group and loads it over the whole content; the text
        /// must not be null, since it is trimmed first.
        /// </summary>
        private static void UpdateRTF(System.Windows.Controls.RichTextBox rtf, string text)
        {
            text = text.Trim();
            if (!text.StartsWith("{"))
            {
                // Text already starting with a brace is taken as RTF as it stands; anything else
                // is wrapped, so "Hi\nthere" becomes {Hi{\line}there} after the next step.
                text = "{" + text + "}";
            }
            text = text.Replace("\n", @"{\line}"); // Convert new lines to RTF encoding
            MemoryStream ms = new MemoryStream(Encoding.Default.GetBytes(text));

            // Selecting everything first makes the load replace the previous content instead of
            // inserting at the caret.
            rtf.SelectAll();
            rtf.Selection.Load(ms, DataFormats.Rtf);

            // Size 20 and the Lato family are applied to the whole document after loading,
            // overriding any size or font the RTF carried.
            TextRange tr = new TextRange(rtf.Document.ContentStart, rtf.Document.ContentEnd);
            tr.ApplyPropertyValue(TextElement.FontSizeProperty, 20d);
            tr.ApplyPropertyValue(TextElement.FontFamilyProperty, "Lato");
        }
        #endregion
    }
}
