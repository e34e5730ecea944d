using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Pelnenix.VelneVel.Tools.Contract
{
    public interface IInformerService
    {
        /// <summary>
        /// Caption defaults to null and asToast to false when callers omit them.
        /// </summary>
        void ShowWarning(string warningText, string caption = null, bool asToast = false);
        void ShowInfo(string informationText, string caption = null, bool asToast = false);
        void ShowError(string errorText, string caption = null, bool asToast = false);

        /// <summary>
        /// The same id is what CancelSystemNotification takes to withdraw this notification.
        /// </summary>
        void ShowSystemNotification(string title, string body, SystemNotisicationIds id, DateTime notifyTime);

        void CancelSystemNotification(SystemNotisicationIds id);

        /// <summary>
        /// Zeigt einen Dialog zum Auswahl eines Elementes in Abhängigkeit des übergebenen dict an.
        /// </summary>
        /// <param name="title">Dialogcaption</param>
        /// <param name="actualValue">Derzeit aktueller Werte</param>
        /// <param name="resourceDictionary">Dictionary zur Auswahl</param>
        Task<T> ShowOptionSelection<T>(string title, T actualValue, IDictionary<T, string> resourceDictionary);

    }

    public enum SystemNotisicationIds
    {
        /// <summary>
        /// Ids are passed to ShowSystemNotification and CancelSystemNotification.
        /// </summary>
        AccuLow = -2468
    }
}
