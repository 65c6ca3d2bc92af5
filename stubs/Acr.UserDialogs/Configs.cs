// Stand-in for Acr.UserDialogs (not served on NuGet): the config, option and result types the app uses.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public enum ToastPosition
    {
        Top,
        Bottom
    }

    public enum InputType
    {
        Default,
        Number
    }

    public class ActionSheetOption
    {
        public ActionSheetOption(string text, Action action = null)
        {
            Text = text;
            Action = action;
        }

        public string Text { get; set; }
        public Action Action { get; set; }
    }

    public class ActionSheetConfig
    {
        public string Title { get; set; }
        public bool UseBottomSheet { get; set; }
        public IList<ActionSheetOption> Options { get; set; } = new List<ActionSheetOption>();
    }

    public class AlertConfig
    {
        public string Message { get; set; }
        public string OkText { get; set; }
    }

    public class ConfirmConfig
    {
        public string Message { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
        public Action<bool> OnAction { get; set; }
    }

    public class PromptConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Text { get; set; }
        public string Placeholder { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
        public InputType InputType { get; set; }
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string text)
        {
            Ok = ok;
            Text = text;
        }

        public bool Ok { get; }
        public string Text { get; }
        public string Value => Text;
    }

    public class DatePromptResult
    {
        public DatePromptResult(bool ok, DateTime selectedDate)
        {
            Ok = ok;
            SelectedDate = selectedDate;
        }

        public bool Ok { get; }
        public DateTime SelectedDate { get; }
    }

    public class ProgressDialogConfig
    {
        public string Title { get; set; }
    }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
        public ToastPosition Position { get; set; } = ToastPosition.Bottom;
        public TimeSpan Duration { get; set; } = TimeSpan.FromSeconds(3);
        public Color MessageTextColor { get; set; } = Color.Default;
        public Color BackgroundColor { get; set; } = Color.Default;
    }

    /// <summary>
    /// Unlike the library's IProgressDialog, this one does not extend IDisposable and has no
    /// PercentComplete or IsShowing, so only Title, Show and Hide are available.
    /// </summary>
    public interface IProgressDialog
    {
        string Title { get; set; }
        void Show();
        void Hide();
    }
}
