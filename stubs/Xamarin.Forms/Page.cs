// Stand-in for Xamarin.Forms pages: Page (Appearing/Disappearing, ToolbarItems), ContentPage, NavigationPage (a real stack), MasterDetailPage, CarouselPage.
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
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page), null);
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(Page), false);

        public Page()
        {
            var items = new ObservableCollection<ToolbarItem>();
            Track(items);
            ToolbarItems = items;
        }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public ImageSource IconImageSource { get => (ImageSource)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }
        public FileImageSource Icon { get => IconImageSource as FileImageSource; set => IconImageSource = value; }
        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public IList<ToolbarItem> ToolbarItems { get; }
        public bool IsAppeared { get; private set; }

        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }
        protected virtual bool OnBackButtonPressed() => false;

        public bool SendBackButtonPressed() => OnBackButtonPressed();

        public virtual void SendAppearing()
        {
            if (IsAppeared) return;
            IsAppeared = true;
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
        }

        public virtual void SendDisappearing()
        {
            if (!IsAppeared) return;
            IsAppeared = false;
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
        }

        public Task DisplayAlert(string title, string message, string cancel) => Task.CompletedTask;
        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel) => Task.FromResult(false);
        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons) => Task.FromResult(cancel);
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
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);

        internal readonly List<Page> Stack = new List<Page>();

        public NavigationPage() { }
        public NavigationPage(Page root) { PushAsync(root); }

        public Color BarBackgroundColor { get => (Color)GetValue(BarBackgroundColorProperty); set => SetValue(BarBackgroundColorProperty, value); }
        public Color BarTextColor { get => (Color)GetValue(BarTextColorProperty); set => SetValue(BarTextColorProperty, value); }
        public Page CurrentPage => Stack.LastOrDefault();
        public Page RootPage => Stack.FirstOrDefault();

        public static bool GetHasNavigationBar(BindableObject page) => (bool)page.GetValue(HasNavigationBarProperty);
        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);
        public static void SetHasBackButton(BindableObject page, bool value) => page.SetValue(HasBackButtonProperty, value);

        public event EventHandler<NavigationEventArgs> Pushed;
        public event EventHandler<NavigationEventArgs> Popped;

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task PushAsync(Page page, bool animated)
        {
            var previous = CurrentPage;
            page.Parent = this;
            Stack.Add(page);
            if (IsAppeared) { previous?.SendDisappearing(); page.SendAppearing(); }
            Pushed?.Invoke(this, new NavigationEventArgs(page));
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync() => PopAsync(true);

        public Task<Page> PopAsync(bool animated)
        {
            if (Stack.Count <= 1) return Task.FromResult<Page>(null);
            var page = CurrentPage;
            Stack.Remove(page);
            page.SendDisappearing();
            page.Parent = null;
            if (IsAppeared) CurrentPage.SendAppearing();
            Popped?.Invoke(this, new NavigationEventArgs(page));
            return Task.FromResult(page);
        }

        public async Task PopToRootAsync()
        {
            while (Stack.Count > 1) await PopAsync();
        }

        public void RemovePage(Page page)
        {
            if (page == CurrentPage) { PopAsync(); return; }
            Stack.Remove(page);
            page.Parent = null;
        }

        public void InsertPageBefore(Page page, Page before)
        {
            page.Parent = this;
            Stack.Insert(Stack.IndexOf(before), page);
        }

        public override void SendAppearing() { base.SendAppearing(); CurrentPage?.SendAppearing(); }
        public override void SendDisappearing() { CurrentPage?.SendDisappearing(); base.SendDisappearing(); }
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page) { Page = page; }
        public Page Page { get; }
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

        public override void SendAppearing() { base.SendAppearing(); Master?.SendAppearing(); Detail?.SendAppearing(); }
        public override void SendDisappearing() { Detail?.SendDisappearing(); Master?.SendDisappearing(); base.SendDisappearing(); }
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
        public T CurrentPage { get; set; }
        public System.Collections.IEnumerable ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
    }

    [ContentProperty("Children")]
    public class CarouselPage : MultiPage<ContentPage> { }

    [ContentProperty("Children")]
    public class TabbedPage : MultiPage<Page> { }
}
