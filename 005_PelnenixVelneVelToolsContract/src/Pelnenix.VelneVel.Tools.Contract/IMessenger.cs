/*
 * Lets callers publish messages by type and subscribe handlers, which run on the main thread
 * unless told otherwise; each returned subscription is the handle later passed to UnSubscribe.
 */
using System;

namespace Pelnenix.VelneVel.Tools.Contract
{
    public interface IMessenger
    {
        void Publish<TMessageType>(TMessageType message);
        ISubscription<TMessageType> Subscribe<TMessageType>(Action<TMessageType> action, bool bOnMainThread = true);
        ISubscription<TMessageType> SubscribeWeak<TMessageType>(Action<TMessageType> action, bool bOnMainThread = true);
        void UnSubscribe<TMessageType>(ISubscription<TMessageType> subscription);

        /// <summary>
        /// Messages are recorded as processed by id together with type, so the same id can be
        /// tracked separately for different types.
        /// </summary>
        void AddProcessedMessage(long id, Type type);
        bool MessageProcessed(long id, Type type);
    }
}
