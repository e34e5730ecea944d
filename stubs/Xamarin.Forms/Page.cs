// Stand-in for Xamarin.Forms pages: Page (Appearing, OnAppearing/OnDisappearing, ToolbarItems), ContentPage, NavigationPage (a real stack), MasterDetailPage, CarouselPage.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page), null);
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), default(Thickness));

        public Page()
        {
            var items = new ObservableCollection<ToolbarItem>();
            Track(items);
            ToolbarItems = items;
        }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public IList<ToolbarItem> ToolbarItems { get; }
        internal bool IsAppeared { get; private set; }

        public event EventHandler Appearing;

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }
        internal virtual void SendAppearing()
        {
            if (IsAppeared) return;
            IsAppeared = true;
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// No Disappearing event is raised here, unlike Xamarin.Forms, whose Page raises one after
        /// OnDisappearing.
        /// </summary>
        internal virtual void SendDisappearing()
        {
            if (!IsAppeared) return;
            IsAppeared = false;
            OnDisappearing();
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage), null,
            propertyChanged: (b, o, n) => ((Element)b).Adopt((Element)o, (Element)n));
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }

    public class NavigationPage : Page
    {
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(NavigationPage), Color.Default);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(NavigationPage), Color.Default);

        internal readonly List<Page> Stack = new List<Page>();

        public NavigationPage() { }
        public NavigationPage(Page root) { PushAsync(root); }

        public Color BarBackgroundColor { get => (Color)GetValue(BarBackgroundColorProperty); set => SetValue(BarBackgroundColorProperty, value); }
        public Color BarTextColor { get => (Color)GetValue(BarTextColorProperty); set => SetValue(BarTextColorProperty, value); }
        public Page CurrentPage => Stack.LastOrDefault();

        public Task PushAsync(Page page)
        {
            var previous = CurrentPage;
            page.Parent = this;
            Stack.Add(page);
            if (IsAppeared) { previous?.SendDisappearing(); page.SendAppearing(); }
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync()
        {
            if (Stack.Count <= 1) return Task.FromResult<Page>(null);
            var page = CurrentPage;
            Stack.Remove(page);
            page.SendDisappearing();
            page.Parent = null;
            if (IsAppeared) CurrentPage.SendAppearing();
            return Task.FromResult(page);
        }

        public void RemovePage(Page page)
        {
            if (page == CurrentPage) { PopAsync(); return; }
            Stack.Remove(page);
            page.Parent = null;
        }

        internal override void SendAppearing() { base.SendAppearing(); CurrentPage?.SendAppearing(); }
        internal override void SendDisappearing() { CurrentPage?.SendDisappearing(); base.SendDisappearing(); }
    }

    public enum MasterBehavior { Default, Popover, Split, SplitOnLandscape, SplitOnPortrait }

    public class MasterDetailPage : Page
    {
        public static readonly BindableProperty IsPresentedProperty = BindableProperty.Create(nameof(IsPresented), typeof(bool), typeof(MasterDetailPage), false);
        public static readonly BindableProperty MasterBehaviorProperty = BindableProperty.Create(nameof(MasterBehavior), typeof(MasterBehavior), typeof(MasterDetailPage), MasterBehavior.Default);

        Page _master, _detail;

        public bool IsPresented { get => (bool)GetValue(IsPresentedProperty); set => SetValue(IsPresentedProperty, value); }
        public MasterBehavior MasterBehavior { get => (MasterBehavior)GetValue(MasterBehaviorProperty); set => SetValue(MasterBehaviorProperty, value); }

        public Page Master
        {
            get => _master;
            // No checks are made here, whereas Xamarin.Forms throws when the Master page has no
            // Title and when Master or Detail is set back to null after holding a page.
            set { Adopt(_master, value); _master = value; OnPropertyChanged(); }
        }

        public Page Detail
        {
            get => _detail;
            set
            {
                var old = _detail;
                Adopt(old, value);
                _detail = value;
                if (IsAppeared) { old?.SendDisappearing(); value?.SendAppearing(); }
                OnPropertyChanged();
            }
        }

        internal override void SendAppearing() { base.SendAppearing(); Master?.SendAppearing(); Detail?.SendAppearing(); }
        internal override void SendDisappearing() { Detail?.SendDisappearing(); Master?.SendDisappearing(); base.SendDisappearing(); }
    }

    public abstract class MultiPage<T> : Page where T : Page
    {
        protected MultiPage()
        {
            var children = new ObservableCollection<T>();
            Track(children);
            Children = children;
        }

        public IList<T> Children { get; }
    }

    [ContentProperty("Children")]
    public class CarouselPage : MultiPage<ContentPage> { }
}
