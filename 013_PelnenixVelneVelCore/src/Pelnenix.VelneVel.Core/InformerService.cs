/*
 * Shows warnings, info and errors either as modal alerts through Prism's dialog service or as
 * short toasts, and schedules or cancels local system notifications. The public Show methods
 * choose a default caption and icon and pass everything to Show. Show moves itself onto the main
 * thread and uses one instance flag to drop any message that arrives while an alert is open.
 * ShowOptionSelection maps an action-sheet choice back to its dictionary key.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Plugin.LocalNotifications;
using Prism.Ioc;
using Prism.Services;
using Xamarin.Forms;
using SystemNotificationIds = Pelnenix.VelneVel.Tools.Contract.SystemNotisicationIds;

namespace Pelnenix.VelneVel.Core
{
    public class InformerService : IInformerService
    {
        private readonly IPageDialogService _pageDialogService;

        /// <summary>
        /// True while a message is on screen; messages arriving meanwhile are discarded, not
        /// queued. For toasts it is cleared right after the toast is scheduled, so only open alerts
        /// block later messages.
        /// </summary>
        private bool _alreadyShowingSomeMessage;


        public InformerService(IPageDialogService pageDialogService)
        {
            _pageDialogService = pageDialogService;

        }

        public void ShowWarning(string messageBoxText, string caption = null, bool asToast = false)

        {
            caption = caption ?? Resources.all_warning;
            // The FileImageSource icon converts implicitly to its file path string.
            Show(messageBoxText, caption, asToast, false, GlobalImages.WarningImage);
        }
        public void ShowInfo(string messageBoxText, string caption = null, bool asToast = false)
        {
            caption = caption ?? Resources.all_dialog_info;
            Show(messageBoxText, caption, asToast, false, GlobalImages.InfoImage);
        }
        public void ShowError(string messageBoxText, string caption = null, bool asToast = false)
        {
            caption = caption ?? Resources.Error;
            // Only errors pass asError as true, which gives a toast the error background color.
            Show(messageBoxText, caption, asToast, true, GlobalImages.ErrorImage);
        }

        public void ShowSystemNotification(string title, string body, SystemNotificationIds id, DateTime notifyTime)
        {
            // The enum value cast to int serves as the platform notification id;
            // CancelSystemNotification must pass the same id to remove it.
            Plugin.LocalNotifications.CrossLocalNotifications.Current.Show(title, body, (int)id, notifyTime);
        }

        public void CancelSystemNotification(SystemNotificationIds id)
        {
            CrossLocalNotifications.Current.Cancel((int)id);
        }
        private async void Show(string messageBoxText, string caption, bool asToast = false, bool asError = false, string icon = null)
        {
            if (_alreadyShowingSomeMessage)
            {
                return;
            }

            if (Device.IsInvokeRequired)
            {
                // Re-enters Show on the main thread. The flag is checked again there because
                // another message may have set it in between.
                Device.BeginInvokeOnMainThread(() => { Show(messageBoxText, caption, asToast, asError, icon); });
            }
            else
            {
                if (_alreadyShowingSomeMessage)
                {
                    return;
                }

                _alreadyShowingSomeMessage = true;

                if (asToast)
                {
                    ShowToast(messageBoxText, asError, icon);
                }
                else
                {
                    // The flag stays set until the user dismisses the alert, because the await
                    // completes only then.
                    await _pageDialogService.DisplayAlertAsync(caption, messageBoxText, Resources.dialog_cancel);
                }

                _alreadyShowingSomeMessage = false;
            }
        }

        private void ShowToast(string text, bool asError, string icon = null)
        {
            try
            {
                var toastConfig = new Acr.UserDialogs.ToastConfig(text);
                toastConfig.SetDuration(3000);
                toastConfig.SetMessageTextColor(System.Drawing.Color.White);

                // Both keys must exist in the application resources as Forms Colors. Otherwise the
                // lookup or cast throws, the catch logs it and no toast appears.
                var errorColor = (Color)Application.Current.Resources["FiChartErrorColor"];
                var defaultColor = (Color)Application.Current.Resources["FiBackgroundColor2"];

                toastConfig.SetBackgroundColor(asError ? ConvertFormsToSystemDrawingColor(errorColor) : ConvertFormsToSystemDrawingColor(defaultColor));
                if (icon != null)
                {
                    toastConfig.SetIcon(icon);
                }
                // The toast lasts 3000 ms; this call returns immediately without waiting for it.
                Device.BeginInvokeOnMainThread(() => { Acr.UserDialogs.UserDialogs.Instance.Toast(toastConfig); });
            }
            catch (Exception ex)
            {
                LogManager.DebugWriteLine($"{GetType()}.{nameof(ShowToast)}: {ex}");
            }
        }

        /// <summary>
        /// Forms channels are doubles from 0 to 1; each is scaled to 0..255 and truncated by the
        /// byte cast. For example, 0.5 becomes 127 and 1.0 becomes 255.
        /// </summary>
        private System.Drawing.Color ConvertFormsToSystemDrawingColor(Color formsColor)
        {
            // Farbe von System.Drawing in Anhängigkeit der übergebenen Forms-Color errechnen
            System.Drawing.Color systemDrawingColor = System.Drawing.Color
                .FromArgb((byte)(formsColor.A * 255),
                    (byte)(formsColor.R * 255),
                    (byte)(formsColor.G * 255),
                    (byte)(formsColor.B * 255));
            return systemDrawingColor;
        }

        public async Task<T> ShowOptionSelection<T>(string title, T actualValue, System.Collections.Generic.IDictionary<T, string> resourceDictionary)
        {
            var ret = actualValue;
            // There is no destroy button; the options are the dictionary's display strings.
            var result = await _pageDialogService.DisplayActionSheetAsync(title, Resources.dialog_cancel, null, resourceDictionary.Values.ToArray());
            if (result != Resources.dialog_cancel)
            {
                foreach (var langPair in resourceDictionary)
                {
                    // Returns the first key whose text matches, in enumeration order, if two keys
                    // share a text. Cancel, a null result or unmatched text all fall through to
                    // actualValue.
                    if (langPair.Value == result)
                    {
                        return langPair.Key;
                    }
                }
            }

            return ret;
        }
    }
}
