// Stand-in for Xamarin.Forms.BindableObject / BindableProperty: a value store per object, property-changed callbacks, bindings and BindingContext inheritance.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        public static readonly BindableProperty BindingContextProperty =
            BindableProperty.Create(nameof(BindingContext), typeof(object), typeof(BindableObject), null,
                propertyChanged: (b, o, n) => b.BindingContextWasChanged());

        readonly Dictionary<BindableProperty, object> _values = new Dictionary<BindableProperty, object>();
        readonly Dictionary<BindableProperty, BindingExpression> _bindings = new Dictionary<BindableProperty, BindingExpression>();
        bool _contextSetLocally;

        // Properties given a value, binding or dynamic resource on the object itself: a style does not override them.
        internal readonly HashSet<BindableProperty> LocalValues = new HashSet<BindableProperty>();

        // {DynamicResource} keys by property: looked up again when the element is parented or the application's Resources change.
        internal readonly Dictionary<BindableProperty, string> DynamicResources = new Dictionary<BindableProperty, string>();

        public event PropertyChangedEventHandler PropertyChanged;

        public object BindingContext
        {
            get => GetValue(BindingContextProperty);
            set { _contextSetLocally = true; SetValue(BindingContextProperty, value); }
        }

        public object GetValue(BindableProperty property)
        {
            if (_values.TryGetValue(property, out var value)) return value;
            value = property.DefaultFor(this);
            if (property.DefaultValueCreator != null) _values[property] = value;
            return value;
        }

        public void SetValue(BindableProperty property, object value)
        {
            LocalValues.Add(property);
            DynamicResources.Remove(property);
            if (_bindings.TryGetValue(property, out var expression) && (expression.Mode == BindingMode.OneWay || expression.Mode == BindingMode.OneTime))
                RemoveBinding(property);
            SetValueCore(property, value);
        }

        internal void SetValueCore(BindableProperty property, object value)
        {
            value = ValueConverter.To(value, property.ReturnType, out var ok);
            // A value that cannot be converted is dropped here without any error. Xamarin.Forms'
            // SetValue throws ArgumentException for a value it cannot assign to the property's
            // type.
            if (!ok) return;
            var old = GetValue(property);
            if (Equals(old, value) && _values.ContainsKey(property)) return;
            _values[property] = value;
            if (Equals(old, value)) return;
            property.PropertyChanged?.Invoke(this, old, value);
            // Only PropertyChanged is raised here. Xamarin.Forms also raises PropertyChanging and
            // calls the property's propertyChanging delegate before the value changes.
            OnPropertyChanged(property.PropertyName);
            if (_bindings.TryGetValue(property, out var expression)) expression.PushToSource();
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding) => SetBinding(targetProperty, binding, false);

        internal void SetBinding(BindableProperty targetProperty, BindingBase binding, bool fromStyle)
        {
            if (!fromStyle) LocalValues.Add(targetProperty);
            DynamicResources.Remove(targetProperty);
            RemoveBinding(targetProperty);
            // Only Binding is accepted, so any other BindingBase throws InvalidCastException here.
            // Xamarin.Forms applies other binding kinds as well.
            var expression = new BindingExpression((Binding)binding, this, targetProperty);
            _bindings[targetProperty] = expression;
            expression.Apply();
        }

        public void RemoveBinding(BindableProperty property)
        {
            if (_bindings.TryGetValue(property, out var expression)) { expression.Unapply(); _bindings.Remove(property); }
        }

        internal void SetInheritedBindingContext(object context)
        {
            if (_bindings.TryGetValue(BindingContextProperty, out var expression)) { expression.Apply(); return; }
            if (_contextSetLocally) return;
            SetValueCore(BindingContextProperty, context);
        }

        void BindingContextWasChanged()
        {
            foreach (var expression in new List<BindingExpression>(_bindings.Values)) expression.Apply();
            OnBindingContextChanged();
        }

        protected virtual void OnBindingContextChanged() { }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public sealed class BindableProperty
    {
        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
        public delegate object CoerceValueDelegate(BindableObject bindable, object value);
        public delegate object CreateDefaultValueDelegate(BindableObject bindable);

        BindableProperty() { }

        public string PropertyName { get; private set; }
        public Type ReturnType { get; private set; }
        public object DefaultValue { get; private set; }
        public BindingMode DefaultBindingMode { get; private set; }
        internal BindingPropertyChangedDelegate PropertyChanged { get; private set; }
        internal CreateDefaultValueDelegate DefaultValueCreator { get; private set; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            if (defaultValue == null && returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null)
                defaultValue = Activator.CreateInstance(returnType);
            // validateValue, coerceValue and propertyChanging are not kept, so every value is
            // stored as given. Xamarin.Forms rejects a value that fails validation with
            // ArgumentException and stores the coerced value.
            return new BindableProperty
            {
                PropertyName = propertyName, ReturnType = returnType, DefaultValue = defaultValue,
                DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode,
                PropertyChanged = propertyChanged, DefaultValueCreator = defaultValueCreator,
            };
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
            => Create(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged,
                propertyChanging, coerceValue, defaultValueCreator);

        internal object DefaultFor(BindableObject bindable) => DefaultValueCreator != null ? DefaultValueCreator(bindable) : DefaultValue;
    }
}
