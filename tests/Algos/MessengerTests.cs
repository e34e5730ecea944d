/*
 * Checks that a messenger delivers a published string to a strong and a weak subscriber, and stops
 * once each is unsubscribed. An int subscription is also made, and it gets nothing when a string
 * is published.
 */
using System.Collections.Generic;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Impl;
using Xunit;

namespace VelneVel.Tests.Algos
{
    public class MessengerTests
    {
        /// <summary>
        /// The weak handler is an instance method of the test object, so its target stays alive
        /// while the test runs.
        /// </summary>
        private readonly List<string> _weakReceived = new List<string>();

        private void OnWeak(string message) => _weakReceived.Add(message);

        [Fact]
        public void Messenger_DeliversOnMainThreadUntilUnsubscribed()
        {
            IMessenger messenger = new Messenger();
            var received = new List<string>();
            var subscription = messenger.Subscribe<string>(received.Add, true);
            var weak = messenger.SubscribeWeak<string>(OnWeak, true);
            messenger.Subscribe<int>(i => received.Add("int"), false);

            messenger.Publish("first");
            messenger.UnSubscribe(subscription);
            messenger.UnSubscribe(weak);
            messenger.Publish("second");

            // Only "first" arrives, because both string subscriptions were removed before "second"
            // was published.
            Assert.Equal(new[] { "first" }, received);
            Assert.Equal(new[] { "first" }, _weakReceived);
        }
    }
}
