// Stand-in for Xamarin.Forms.Element, VisualElement, View, Layout, ContentView and INavigation: an element tree (Parent, logical children) that hands BindingContext down; no layout or drawing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public abstract class Element : BindableObject
    {
        public static readonly BindableProperty AutomationIdProperty = BindableProperty.Create(nameof(AutomationId), typeof(string), typeof(Element), null);

        Element _parent;
        readonly List<Element> _logicalChildren = new List<Element>();

        public string AutomationId { get => (string)GetValue(AutomationIdProperty); set => SetValue(AutomationIdProperty, value); }
        public IList<Effect> Effects { get; } = new ObservableCollection<Effect>();

        public Element Parent
        {
            get => _parent;
            set
            {
                if (_parent == value) return;
                _parent?._logicalChildren.Remove(this);
                _parent = value;
                if (value != null)
                {
                    value._logicalChildren.Add(this);
                    SetInheritedBindingContext(value.BindingContext);
                    RefreshDynamicResources();
                }
                OnParentSet();
            }
        }

        internal IReadOnlyList<Element> LogicalChildren => _logicalChildren;

        internal void SetDynamicResource(BindableProperty property, string key, bool fromStyle)
        {
            if (!fromStyle) LocalValues.Add(property);
            RemoveBinding(property);
            DynamicResources[property] = key;
            if (TryFindResource(key, out var value)) SetValueCore(property, value);
        }

        internal bool TryFindResource(string key, out object value)
        {
            for (var e = this; e != null; e = e.Parent)
            {
                var resources = e is VisualElement v ? v.Resources : (e as Application)?.Resources;
                if (resources != null && resources.TryGetValue(key, out value)) return true;
            }
            value = null;
            return Application.Current?.Resources?.TryGetValue(key, out value) == true;
        }

        internal void RefreshDynamicResources()
        {
            foreach (var pair in DynamicResources.ToList())
                if (TryFindResource(pair.Value, out var value)) SetValueCore(pair.Key, value);
            foreach (var child in _logicalChildren.ToList()) child.RefreshDynamicResources();
        }

        protected virtual void OnParentSet() { }

        protected override void OnBindingContextChanged()
        {
            foreach (var child in _logicalChildren.ToList()) child.SetInheritedBindingContext(BindingContext);
            base.OnBindingContextChanged();
        }

        // Adopts or releases children kept in a collection property.
        internal void Track<T>(ObservableCollection<T> items) where T : class
        {
            items.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                    foreach (var child in _logicalChildren.Where(c => c is T).ToList()) if (!items.Contains(child as T)) child.Parent = null;
                if (e.OldItems != null) foreach (var o in e.OldItems) if (o is Element el && el.Parent == this) el.Parent = null;
                if (e.NewItems != null) foreach (var o in e.NewItems) if (o is Element el) el.Parent = this;
            };
        }

        internal void Adopt(Element oldChild, Element newChild)
        {
            if (oldChild != null && oldChild.Parent == this) oldChild.Parent = null;
            if (newChild != null) newChild.Parent = this;
        }

        internal Page FindPage() => this is Page page ? page : _parent?.FindPage();
    }

    public class VisualElement : Element
    {
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement), Color.Default);
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty ScaleProperty = BindableProperty.Create(nameof(Scale), typeof(double), typeof(VisualElement), 1d);
        /// <summary>
        /// Only the new Style is applied here, and the old one's setters stay in force, whereas
        /// Xamarin.Forms unapplies the previous style before applying the new one.
        /// </summary>
        public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(VisualElement), null,
            propertyChanged: (b, o, n) => ((Style)n)?.ApplyTo(b));

        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public double WidthRequest { get => (double)GetValue(WidthRequestProperty); set => SetValue(WidthRequestProperty, value); }
        public double HeightRequest { get => (double)GetValue(HeightRequestProperty); set => SetValue(HeightRequestProperty, value); }
        public double Opacity { get => (double)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
        public double Scale { get => (double)GetValue(ScaleProperty); set => SetValue(ScaleProperty, value); }
        public Style Style { get => (Style)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }
        public IList<TriggerBase> Triggers { get; }
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        public VisualElement()
        {
            var triggers = new ObservableCollection<TriggerBase>();
            // Triggers are attached when added but never detached when removed here, whereas
            // Xamarin.Forms detaches a trigger that leaves the collection.
            triggers.CollectionChanged += (s, e) => { if (e.NewItems != null) foreach (TriggerBase t in e.NewItems) t.Attach(this); };
            Triggers = triggers;
        }

        // Navigation of the page this element is on (a NavigationPage's stack, else the application's).
        public INavigation Navigation => new NavigationProxy(this);

        /// <summary>
        /// This always returns true here, whereas Xamarin.Forms returns whether the platform focus
        /// request succeeded.
        /// </summary>
        public bool Focus() => true;

        // Animations end at once: the property takes its final value.
        public Task<bool> FadeTo(double opacity, uint length = 250) { Opacity = opacity; return Task.FromResult(true); }
        public Task<bool> ScaleTo(double scale, uint length = 250) { Scale = scale; return Task.FromResult(true); }
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), default(Thickness));
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

        public View()
        {
            var gestures = new ObservableCollection<GestureRecognizer>();
            Track(gestures);
            GestureRecognizers = gestures;
        }

        public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }
        public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty); set => SetValue(HorizontalOptionsProperty, value); }
        public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty); set => SetValue(VerticalOptionsProperty, value); }
        public IList<GestureRecognizer> GestureRecognizers { get; }
    }

    public abstract class Layout : View
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Layout), default(Thickness));
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
    }

    [ContentProperty("Children")]
    public abstract class Layout<T> : Layout where T : View
    {
        protected Layout()
        {
            var children = new ObservableCollection<T>();
            Track(children);
            Children = children;
        }

        public IList<T> Children { get; }
    }

    [ContentProperty("Content")]
    public class ContentView : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentView), null,
            propertyChanged: (b, o, n) => ((Element)b).Adopt((Element)o, (Element)n));
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }

    public struct Thickness
    {
        public Thickness(double uniform) : this(uniform, uniform, uniform, uniform) { }
        public Thickness(double horizontal, double vertical) : this(horizontal, vertical, horizontal, vertical) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }

        internal static Thickness Parse(string s)
        {
            var v = s.Split(',').Select(p => double.Parse(p.Trim(), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return v.Length == 1 ? new Thickness(v[0]) : v.Length == 2 ? new Thickness(v[0], v[1]) : new Thickness(v[0], v[1], v[2], v[3]);
        }
    }

    public enum LayoutAlignment { Start, Center, End, Fill }

    public struct LayoutOptions
    {
        public LayoutOptions(LayoutAlignment alignment, bool expands) { Alignment = alignment; Expands = expands; }
        public LayoutAlignment Alignment { get; set; }
        public bool Expands { get; set; }
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);

        internal static LayoutOptions Parse(string s)
        {
            var expands = s.EndsWith("AndExpand");
            return new LayoutOptions((LayoutAlignment)Enum.Parse(typeof(LayoutAlignment), expands ? s.Substring(0, s.Length - 9) : s), expands);
        }
    }

    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }
        IReadOnlyList<Page> ModalStack { get; }
        Task PushAsync(Page page);
        Task<Page> PopAsync();
        Task PushModalAsync(Page page);
        Task<Page> PopModalAsync();
    }

    sealed class NavigationProxy : INavigation
    {
        readonly Element _owner;
        public NavigationProxy(Element owner) { _owner = owner; }

        NavigationPage NavPage
        {
            get
            {
                for (var e = _owner; e != null; e = e.Parent) if (e is NavigationPage n) return n;
                return null;
            }
        }

        static List<Page> Modal => Application.Current?.ModalPages ?? new List<Page>();

        public IReadOnlyList<Page> NavigationStack
        {
            get
            {
                var nav = NavPage;
                if (nav != null) return nav.Stack.ToList();
                var page = _owner.FindPage();
                return page == null ? new List<Page>() : new List<Page> { page };
            }
        }

        public IReadOnlyList<Page> ModalStack => Modal.ToList();
        /// <summary>
        /// With no NavigationPage above the element, push and pop fall back to the modal stack
        /// here, whereas Xamarin.Forms on Android throws InvalidOperationException for PushAsync
        /// and PopAsync outside a NavigationPage.
        /// </summary>
        public Task PushAsync(Page page) => NavPage != null ? NavPage.PushAsync(page) : PushModalAsync(page);
        public Task<Page> PopAsync() => NavPage != null ? NavPage.PopAsync() : PopModalAsync();

        public Task PushModalAsync(Page page)
        {
            Modal.LastOrDefault()?.SendDisappearing();
            page.Parent = Application.Current;
            Modal.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync()
        {
            var page = Modal.LastOrDefault();
            if (page == null) return Task.FromResult<Page>(null);
            Modal.Remove(page);
            page.SendDisappearing();
            Modal.LastOrDefault()?.SendAppearing();
            return Task.FromResult(page);
        }
    }
}
