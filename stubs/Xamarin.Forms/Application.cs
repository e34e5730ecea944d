// Stand-in for Xamarin.Forms.Application: Current, Resources (the root of resource look-ups), MainPage, and the modal stack.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Application : Element
    {
        Page _mainPage;
        ResourceDictionary _resources = new ResourceDictionary();
        internal readonly List<Page> ModalPages = new List<Page>();

        public Application() { Current = this; }

        public static Application Current { get; set; }

        public ResourceDictionary Resources { get => _resources; set { _resources = value; OnPropertyChanged(); } }

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public Page MainPage
        {
            get => _mainPage;
            set
            {
                var old = _mainPage;
                foreach (var modal in ModalPages) modal.SendDisappearing();
                ModalPages.Clear();
                Adopt(old, value);
                _mainPage = value;
                old?.SendDisappearing();
                value?.SendAppearing();
                OnPropertyChanged();
            }
        }

        public Task SavePropertiesAsync() => Task.CompletedTask;

        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }

        // The head's lifecycle calls.
        public void SendStart() => OnStart();
        public void SendSleep() => OnSleep();
        public void SendResume() => OnResume();
    }
}
