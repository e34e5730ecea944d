using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using System;
using System.Reflection;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Tools.Impl
{
    /// <summary>
    /// Keeps an action's target only through a WeakReference, so subscribing does not keep the
    /// receiver alive. On each delivery it rebuilds the delegate from the stored MethodInfo and
    /// delegate type. Apply reports whether the receiver still exists, and Messenger unsubscribes
    /// it when the result is false.
    /// </summary>
    public class WeakSubscription<TMessage> : ISubscription<TMessage>
    { 
        private readonly WeakReference _receiver;
        private readonly MethodInfo _method;
        private readonly Type _delegateType;
        private bool _onMainThread;

        public WeakSubscription(Action<TMessage> action, bool onMainThread)
        {
            _onMainThread = onMainThread;
            _receiver = new WeakReference(action.Target);
            _method = action.GetMethodInfo();
            _delegateType = action.GetType();
        }

        public bool Apply(TMessage message)
        {
            // Reading the target once into a local keeps it strongly referenced for the rest of
            // this call, so the later read in TryGetDelegate still finds it.
            var receiver = _receiver.Target;

            if (_onMainThread && Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(() => Apply(message));
            } 
            else if(receiver != null)
            {
                var action = (Action<TMessage>)TryGetDelegate();
                action.Invoke(message);
            }
            else
            {
                LogManager.DebugWriteLine("Receiver not available!");
            }
            // When the call is reposted to the main thread, the result reflects the receiver at
            // posting time, not at delivery.
            return receiver != null;
        }

        private Delegate TryGetDelegate()
        {
            // A static method has no target, so its delegate is created unbound.
            if (_method.IsStatic)
            {
                return _method.CreateDelegate(_delegateType);
            }

            var receivedTarget = _receiver.Target;
            if (receivedTarget != null)
            {
                return _method.CreateDelegate(_delegateType, receivedTarget);
            }

            return null;
        }
    }
}
