// Stand-in for Xamarin.Forms effects and gesture recognizers: Effect/RoutingEffect as markers (no platform), TapGestureRecognizer with Command and Tapped.
using System;
using System.Windows.Input;

namespace Xamarin.Forms
{
    /// <summary>
    /// RoutingEffect ignores its effect id here, whereas Xamarin.Forms resolves the id to a
    /// registered platform effect.
    /// </summary>
    public abstract class Effect { }

    public class RoutingEffect : Effect
    {
        protected RoutingEffect(string effectId) { }
    }

    public class GestureRecognizer : Element { }

    public sealed class TapGestureRecognizer : GestureRecognizer
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TapGestureRecognizer), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TapGestureRecognizer), null);

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        public event EventHandler Tapped;
    }
}
