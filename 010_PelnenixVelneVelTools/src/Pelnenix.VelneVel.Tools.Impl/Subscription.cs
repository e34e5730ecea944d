using Pelnenix.VelneVel.Tools.Contract;
using System;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Tools.Impl
{
    /// <summary>
    /// Wraps a strongly held action that runs directly, or is reposted to the main thread when
    /// main-thread delivery is requested from another thread.
    /// </summary>
    public class Subscription<TMessage> : ISubscription<TMessage>
    {
        private readonly Action<TMessage> _action;
        private bool _onMainThread;

        public Subscription(Action<TMessage> action, bool onMainThread)
        {
            _onMainThread = onMainThread;
            _action = action;
        }

        public bool Apply(TMessage message)
        {
            if (_onMainThread && Device.IsInvokeRequired)
            {
                // The reposted call runs where IsInvokeRequired is false, so it then reaches the
                // action.
                Device.BeginInvokeOnMainThread(() => Apply(message));
            }
            else
            {
                _action(message);
            }
            // Apply always returns true, so Messenger never drops this subscription by itself and
            // UnSubscribe is needed.
            return true;
        }
    }
}
