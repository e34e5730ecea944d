// Stands in for Acr.UserDialogs' toasts: there is no screen here, so a toast is written to the trace.
using System;
using System.Diagnostics;
using System.Drawing;

namespace Acr.UserDialogs
{
    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        internal string Message { get; set; }
        internal TimeSpan Duration { get; set; }
        internal Color? MessageTextColor { get; set; }
        internal Color? BackgroundColor { get; set; }
        internal string Icon { get; set; }

        public ToastConfig SetDuration(int millis)
        {
            Duration = TimeSpan.FromMilliseconds(millis);
            return this;
        }

        public ToastConfig SetMessageTextColor(Color color)
        {
            MessageTextColor = color;
            return this;
        }

        public ToastConfig SetBackgroundColor(Color color)
        {
            BackgroundColor = color;
            return this;
        }

        public ToastConfig SetIcon(string icon)
        {
            Icon = icon;
            return this;
        }
    }

    public interface IUserDialogs
    {
        IDisposable Toast(ToastConfig config);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogsImplementation();

        private class UserDialogsImplementation : IUserDialogs
        {
            public IDisposable Toast(ToastConfig config)
            {
                Trace.WriteLine($"Toast ({config.Duration.TotalMilliseconds} ms, {config.MessageTextColor} on {config.BackgroundColor}, icon {config.Icon}): {config.Message}");
                return new ToastHandle();
            }
        }

        private class ToastHandle : IDisposable
        {
            /// <summary>
            /// Disposing does nothing here; in Acr.UserDialogs, disposing the returned handle
            /// dismisses the toast.
            /// </summary>
            public void Dispose()
            {
            }
        }
    }
}
