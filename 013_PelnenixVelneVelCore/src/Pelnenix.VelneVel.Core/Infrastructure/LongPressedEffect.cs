/*
 * Xamarin.Forms routing effect that resolves to the platform effect registered as
 * "Pelnenix.FiLongPressed". It also defines attached Command and CommandParameter properties that
 * XAML can set on a view alongside the effect.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public class LongPressedEffect : RoutingEffect
    {
        public LongPressedEffect() : base("Pelnenix.FiLongPressed")
        {
        }
        /// <summary>
        /// The default is null, so GetCommand returns null until SetCommand has been called for
        /// that view.
        /// </summary>
        private static readonly BindableProperty CommandProperty =
            BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(LongPressedEffect), default(ICommand));

        public static ICommand GetCommand(BindableObject view)
        {
            return (ICommand)view.GetValue(CommandProperty);
        }

        public static void SetCommand(BindableObject view, ICommand value)
        {
            view.SetValue(CommandProperty, value);
        }

        private static readonly BindableProperty CommandParameterProperty =
            BindableProperty.CreateAttached("CommandParameter", typeof(object), typeof(LongPressedEffect), default(object));

        public static object GetCommandParameter(BindableObject view)
        {
            return view.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(BindableObject view, object value)
        {
            view.SetValue(CommandParameterProperty, value);
        }
    }
}
