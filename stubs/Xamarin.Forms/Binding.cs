// Stand-in for Xamarin.Forms.Binding: Path (dotted, with [index]), Converter, Mode, Source and StringFormat, applied through INotifyPropertyChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
    }

    public sealed class Binding : BindingBase
    {
        public Binding() { }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null)
        {
            Path = path; Mode = mode; Converter = converter;
        }

        public string Path { get; set; }
        public IValueConverter Converter { get; set; }
        public object Source { get; set; }
    }

    // One binding applied to one target property; listens on every object along the path.
    sealed class BindingExpression
    {
        readonly Binding _binding;
        readonly BindableObject _target;
        readonly BindableProperty _property;
        readonly List<(INotifyPropertyChanged, PropertyChangedEventHandler)> _listeners = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        object _leafOwner;
        string _leafPart;
        bool _applying;

        public BindingExpression(Binding binding, BindableObject target, BindableProperty property)
        {
            _binding = binding; _target = target; _property = property;
            Mode = binding.Mode == BindingMode.Default ? property.DefaultBindingMode : binding.Mode;
        }

        public BindingMode Mode { get; }

        string[] Parts => string.IsNullOrWhiteSpace(_binding.Path) || _binding.Path.Trim() == "." ? new string[0] : _binding.Path.Trim().Split('.');

        public void Apply()
        {
            Unapply();
            var source = _binding.Source ?? (_property == BindableObject.BindingContextProperty
                ? (_target as Element)?.Parent?.BindingContext : _target.BindingContext);
            var parts = Parts;
            object current = source;
            bool resolved = source != null;
            _leafOwner = null; _leafPart = null;
            for (int i = 0; i < parts.Length && current != null; i++)
            {
                if (Mode != BindingMode.OneTime && current is INotifyPropertyChanged npc)
                {
                    var name = parts[i].Split('[')[0];
                    PropertyChangedEventHandler handler = (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name || e.PropertyName.StartsWith(name + "[")) Apply();
                    };
                    npc.PropertyChanged += handler;
                    _listeners.Add((npc, handler));
                }
                if (i == parts.Length - 1) { _leafOwner = current; _leafPart = parts[i]; }
                current = Step(current, parts[i], out var member);
                resolved = member != null || parts[i].StartsWith("[");
                if (current == null && i < parts.Length - 1) resolved = false;
            }
            if (Mode == BindingMode.OneWayToSource) return;
            // As Xamarin's binding: a path that does not resolve gives the property's default, without converter or format.
            object value = _property.DefaultFor(_target);
            if (resolved)
            {
                value = current;
                // The converter parameter is always null here, because this Binding has no
                // ConverterParameter. Xamarin.Forms passes Binding.ConverterParameter to Convert
                // and ConvertBack.
                if (_binding.Converter != null) value = _binding.Converter.Convert(value, _property.ReturnType, null, CultureInfo.CurrentCulture);
                if (_binding.StringFormat != null && value != null) value = string.Format(CultureInfo.CurrentCulture, _binding.StringFormat, value);
                // A null result falls back to the property's default here. Xamarin.Forms'
                // BindingBase also offers TargetNullValue and FallbackValue for null and
                // unresolved values, which this stub lacks.
                if (value == null && _binding.Converter == null) value = _property.DefaultFor(_target);
            }
            _applying = true;
            try { _target.SetValueCore(_property, value); }
            finally { _applying = false; }
        }

        public void Unapply()
        {
            foreach (var (npc, handler) in _listeners) npc.PropertyChanged -= handler;
            _listeners.Clear();
        }

        public void PushToSource()
        {
            if (_applying || _leafOwner == null || (Mode != BindingMode.TwoWay && Mode != BindingMode.OneWayToSource)) return;
            Step(_leafOwner, _leafPart, out var member);
            if (!(member is PropertyInfo prop) || !prop.CanWrite) return;
            object value = _target.GetValue(_property);
            if (_binding.Converter != null) value = _binding.Converter.ConvertBack(value, prop.PropertyType, null, CultureInfo.CurrentCulture);
            value = ValueConverter.To(value, prop.PropertyType, out var ok, CultureInfo.CurrentCulture);
            if (ok) prop.SetValue(_leafOwner, value);
        }

        // One path step: "Name" or "Name[index]" or "[index]".
        static object Step(object owner, string part, out MemberInfo member)
        {
            member = null;
            string index = null;
            int bracket = part.IndexOf('[');
            if (bracket >= 0) { index = part.Substring(bracket + 1).TrimEnd(']'); part = part.Substring(0, bracket); }
            object value = owner;
            if (part.Length > 0)
            {
                var prop = owner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(p => p.Name == part && p.GetIndexParameters().Length == 0);
                member = prop;
                if (prop == null) return null;
                value = prop.GetValue(owner);
            }
            if (index == null || value == null) return value;
            if (value is IList list && int.TryParse(index, out var i)) return i >= 0 && i < list.Count ? list[i] : null;
            if (value is IDictionary dict) return dict.Contains(index) ? dict[index] : null;
            var indexer = value.GetType().GetProperty("Item");
            if (indexer == null) return null;
            var type = indexer.GetIndexParameters()[0].ParameterType;
            return indexer.GetValue(value, new[] { ValueConverter.To(index, type, out _) });
        }
    }

    // Converts literals and bound values to a property's type.
    static class ValueConverter
    {
        /// <summary>
        /// These are fixed sizes for Default, Micro, Small, Medium and Large. Xamarin.Forms asks
        /// the platform for each named size through Device.GetNamedSize, and the result varies with
        /// the element type.
        /// </summary>
        static readonly double[] NamedSizes = { 14, 10, 12, 17, 22 };

        public static object To(object value, Type type, out bool ok, CultureInfo culture = null)
        {
            ok = true;
            if (type == null || type == typeof(object)) return value;
            if (value == null) return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            culture = culture ?? CultureInfo.InvariantCulture;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (target == typeof(string)) return string.Format(culture, "{0}", value);
                if (value is string s)
                {
                    if (Nullable.GetUnderlyingType(type) != null && s.Length == 0) return null;
                    if (target.IsEnum) return Enum.Parse(target, s.Replace("|", ","), true);
                    if (target == typeof(Color)) return Color.FromString(s);
                    if (target == typeof(ImageSource) || target == typeof(FileImageSource)) return ImageSource.FromFile(s);
                    if (target == typeof(double) && Enum.IsDefined(typeof(NamedSize), s)) return NamedSizes[(int)Enum.Parse(typeof(NamedSize), s)];
                    if (target == typeof(Thickness)) return Thickness.Parse(s);
                    if (target == typeof(GridLength)) return GridLength.Parse(s);
                    if (target == typeof(LayoutOptions)) return LayoutOptions.Parse(s);
                    if (target == typeof(Keyboard)) return Keyboard.Parse(s);
                    if (target == typeof(Type)) return Type.GetType(s);
                    if (target == typeof(double) && s.Equals("Auto", StringComparison.OrdinalIgnoreCase)) return -1d;
                }
                if (target.IsEnum) return Enum.ToObject(target, value);
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target)) return Convert.ChangeType(value, target, culture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException) { }
            ok = false;
            return null;
        }
    }
}
