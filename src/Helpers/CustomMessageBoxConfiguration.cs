/*
 * Carries every setting of a CustomMessageBox; the four-argument constructor fills the required
 * text and buttons, and the rest are set by object initializer and read once by the view model.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Telravio.Ui.Base.Helpers
{
    public class CustomMessageBoxConfiguration
    {
        public CustomMessageBoxConfiguration() { }

        public CustomMessageBoxConfiguration(string message, string title, string additionalMessageOrNull, MessageBoxButton buttons)
        {
            Message = message;
            Title = title;
            Buttons = buttons;
            AdditionalMessage = additionalMessageOrNull;
        }

        public string Message { get; set; }
        public string Title { get; set; }
        public string AdditionalMessage { get; set; }
        public MessageBoxButton Buttons { get; set; }
        public string CheckboxText { get; set; }
        /// <summary>
        /// When set, the view model exposes a close command that closes the box with this result;
        /// left null, no close command is offered.
        /// </summary>
        public MessageBoxResult? CloseButtonResult { get; set; } = null;
        public Dictionary<MessageBoxResult, string> ButtonCustomTitles { get; set; } = null;
        public bool CheckboxInitialValue { get; set; } = false;
        public Action HelpLinkAction { get; set; } = null;
        public string HelpLinkText { get; set; } = null;
        public string LockedMainActionText { get; set; } = null;
    }
}
