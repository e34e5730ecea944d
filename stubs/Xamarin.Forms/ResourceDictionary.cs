// Stand-in for Xamarin.Forms.ResourceDictionary (keys, implicit styles, MergedDictionaries), Style, Setter, Trigger and DataTrigger.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
    public class ResourceDictionary : IDictionary<string, object>
    {
        readonly Dictionary<string, object> _inner = new Dictionary<string, object>();

        public ICollection<ResourceDictionary> MergedDictionaries { get; } = new List<ResourceDictionary>();

        public object this[string key]
        {
            get => TryGetValue(key, out var value) ? value : throw new KeyNotFoundException("The resource '" + key + "' is not present in the dictionary.");
            set => _inner[key] = value;
        }

        public bool TryGetValue(string key, out object value)
        {
            if (_inner.TryGetValue(key, out value)) return true;
            foreach (var merged in MergedDictionaries.Reverse())
                if (merged.TryGetValue(key, out value)) return true;
            return false;
        }

        public void Add(string key, object value) => _inner.Add(key, value);
        /// <summary>
        /// A second implicit style for the same target type replaces the first in this stub,
        /// whereas Xamarin.Forms adds it under the same key and throws because the key is already
        /// present.
        /// </summary>
        public void Add(Style implicitStyle) => _inner[implicitStyle.TargetType.FullName] = implicitStyle;
        public void Add(ResourceDictionary mergedResourceDictionary) => MergedDictionaries.Add(mergedResourceDictionary);
        public bool ContainsKey(string key) => TryGetValue(key, out _);
        public bool Remove(string key) => _inner.Remove(key);
        public void Clear() => _inner.Clear();
        public int Count => _inner.Count;
        public ICollection<string> Keys => _inner.Keys;
        public ICollection<object> Values => _inner.Values;
        public bool IsReadOnly => false;
        public void Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);
        public bool Contains(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)_inner).Contains(item);
        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, object>>)_inner).CopyTo(array, arrayIndex);
        public bool Remove(KeyValuePair<string, object> item) => _inner.Remove(item.Key);
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _inner.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // A {DynamicResource Key} value: its key, and what the loader found for it.
    sealed class DynamicResourceValue
    {
        public DynamicResourceValue(string key) { Key = key; }
        public string Key { get; }
        public object Value { get; set; }
        public bool Found { get; set; }
    }

    [ContentProperty("Setters")]
    public sealed class Style
    {
        public Style(Type targetType) { TargetType = targetType; }
        public Type TargetType { get; }
        public bool ApplyToDerivedTypes { get; set; }
        public IList<Setter> Setters { get; } = new List<Setter>();
        public IList<TriggerBase> Triggers { get; } = new List<TriggerBase>();

        internal void ApplyTo(BindableObject target)
        {
            foreach (var setter in Setters) if (setter.Property != null && !target.LocalValues.Contains(setter.Property)) setter.Apply(target, true);
            if (target is VisualElement element) foreach (var trigger in Triggers) element.Triggers.Add(trigger);
        }
    }

    [ContentProperty("Value")]
    public sealed class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }

        // Sets the value as a style or trigger does: below the object's own values for a style, above them for a trigger.
        internal void Apply(BindableObject target, bool fromStyle)
        {
            if (Property == null) return;
            if (Value is BindingBase binding) target.SetBinding(Property, binding, fromStyle);
            else if (Value is DynamicResourceValue dynamic && target is Element element) element.SetDynamicResource(Property, dynamic.Key, fromStyle);
            else target.SetValueCore(Property, Value);
        }
    }

    // Sets its Setters while its condition holds and puts the previous values back when it stops holding.
    public abstract class TriggerBase
    {
        protected TriggerBase(Type targetType) { TargetType = targetType; }
        public Type TargetType { get; }
        public IList<Setter> Setters { get; } = new List<Setter>();
        public object Value { get; set; }

        internal abstract void Attach(BindableObject target);

        internal void Update(BindableObject target, object current, Dictionary<BindableObject, List<(BindableProperty, object)>> saved)
        {
            bool holds = current != null && Value != null
                ? Equals(current, Value) || string.Equals(current.ToString(), Value.ToString(), StringComparison.OrdinalIgnoreCase)
                : current == Value;
            if (holds && !saved.ContainsKey(target))
            {
                saved[target] = Setters.Where(s => s.Property != null).Select(s => (s.Property, target.GetValue(s.Property))).ToList();
                foreach (var setter in Setters) setter.Apply(target, false);
            }
            else if (!holds && saved.TryGetValue(target, out var old))
            {
                saved.Remove(target);
                foreach (var (property, value) in old) target.SetValueCore(property, value);
            }
        }
    }

    [ContentProperty("Setters")]
    public sealed class Trigger : TriggerBase
    {
        readonly Dictionary<BindableObject, List<(BindableProperty, object)>> _saved = new Dictionary<BindableObject, List<(BindableProperty, object)>>();
        public Trigger(Type targetType) : base(targetType) { }
        public BindableProperty Property { get; set; }

        internal override void Attach(BindableObject target)
        {
            if (Property == null) return;
            target.PropertyChanged += (s, e) => { if (e.PropertyName == Property.PropertyName) Update(target, target.GetValue(Property), _saved); };
            Update(target, target.GetValue(Property), _saved);
        }
    }

    [ContentProperty("Setters")]
    public sealed class DataTrigger : TriggerBase
    {
        readonly Dictionary<BindableObject, List<(BindableProperty, object)>> _saved = new Dictionary<BindableObject, List<(BindableProperty, object)>>();
        public DataTrigger(Type targetType) : base(targetType) { }
        public BindingBase Binding { get; set; }

        internal override void Attach(BindableObject target)
        {
            if (Binding == null) return;
            var watch = BindableProperty.Create("DataTriggerValue", typeof(object), typeof(DataTrigger), null,
                propertyChanged: (b, o, n) => Update(b, n, _saved));
            target.SetBinding(watch, Binding);
        }
    }
}
