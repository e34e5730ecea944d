/*
 * Routes each published message to the subscriptions registered for its generic type argument, and
 * separately keeps a bounded record of processed message ids. Subscribe stores each subscription
 * in a per-type list. Publish takes a snapshot of that list and calls Apply on every entry, then
 * removes those that returned false. That is how weak subscriptions whose receiver has gone drop
 * out. AddProcessedMessage and MessageProcessed share an id-to-type record that is pruned oldest
 * first. None of the collections are locked.
 */
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Tools.Impl
{
    public class Messenger : IMessenger
    {
        /// <summary>
        /// Maps typeof(TMessageType) to a List&lt;ISubscription&lt;TMessageType&gt;&gt;, and the
        /// non-generic IList lets lists with different element types share one dictionary.
        /// </summary>
        private readonly Dictionary<Type, IList> _subscriberDictionary;
        /// <summary>
        /// Maps each processed message id to its type, while _messageOrder holds the same ids in
        /// insertion order so the oldest can be removed first.
        /// </summary>
        private readonly Dictionary<long, Type> _messageDictionary;
        private readonly Queue<long> _messageOrder;



        public Messenger()
        {
             _subscriberDictionary = new Dictionary<Type, IList>();
            _messageDictionary = new Dictionary<long, Type>();
            _messageOrder = new Queue<long>();
        }


        public void Publish<TMessageType>(TMessageType message)
        {
            // The lookup uses the generic argument, not message.GetType(), so a derived message
            // published as its base type reaches only base-type subscribers.
            Type type = typeof(TMessageType);
            if (_subscriberDictionary.ContainsKey(type))
            {
                var invalidSubscriptions = new List<ISubscription<TMessageType>>();
                // ToList takes a snapshot, so UnSubscribe calls made from inside an action cannot
                // change the collection being enumerated.
                var subscriptions = _subscriberDictionary[type].Cast<ISubscription<TMessageType>>().ToList();

                foreach (var localSubscription in subscriptions)
                {
                    try
                    {
                        if (!localSubscription.Apply(message))
                        {
                            invalidSubscriptions.Add(localSubscription);
                        }
                    }
                    catch (Exception e)
                    {
                        // A subscription that throws is logged and kept, and only a false return
                        // from Apply removes it.
                        LogManager.TrackError(e, $"Exception in {this}.Publish!");
                    }
                }
                foreach (var subscription in invalidSubscriptions)
                {
                    UnSubscribe(subscription);
                }
            }
        }

        public ISubscription<TMessageType> Subscribe<TMessageType>(Action<TMessageType> action, bool bOnMainThread)
        {
            var subscription = new Subscription<TMessageType>(action, bOnMainThread);
            Subscribe(subscription);
            return subscription;
        }

        public ISubscription<TMessageType> SubscribeWeak<TMessageType>(Action<TMessageType> action, bool bOnMainThread)
        {
            var subscription = new WeakSubscription<TMessageType>(action, bOnMainThread);
            Subscribe(subscription);
            return subscription;
        }

        private void Subscribe<TMessageType>(ISubscription<TMessageType> subscription)
        {
            Type type = typeof(TMessageType);
            if (!_subscriberDictionary.TryGetValue(type, out IList list))
            {
                list = new List<ISubscription<TMessageType>> { subscription };
                _subscriberDictionary.Add(type, list);
            }
            else
            {
                list.Add(subscription);
            }
        }

        public void UnSubscribe<TMessageType>(ISubscription<TMessageType> subscription)
        {
            Type type = typeof(TMessageType);

            if (_subscriberDictionary.ContainsKey(type))
            {
                _subscriberDictionary[type].Remove(subscription);
            }
        }

        public void AddProcessedMessage(long id, Type type)
        {
            // Dictionary.Add throws if the same id is recorded twice.
            _messageDictionary.Add(id, type);
            _messageOrder.Enqueue(id);

            // For example, the 101st id raises Count to 101, so the 90 oldest ids are dequeued and
            // removed, which leaves 11.
            if(_messageDictionary.Count > 100)
            {
                for (int i = 0; i < 90; i++)
                {
                    _messageDictionary.Remove(_messageOrder.Dequeue());
                }
            }
        }

        public bool MessageProcessed(long id, Type type)
        {
            // This is true only when the id was recorded with exactly this Type, so the same id
            // under another type counts as unprocessed.
            return _messageDictionary.ContainsKey(id) && _messageDictionary[id] == type;
        }
    }
}
