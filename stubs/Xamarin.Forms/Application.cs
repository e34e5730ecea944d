// Stand-in for Xamarin.Forms.Application: Current, Resources (the root of resource look-ups), MainPage, and the modal stack.
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public class Application : Element
    {
        Page _mainPage;
        ResourceDictionary _resources = new ResourceDictionary();
        internal readonly List<Page> ModalPages = new List<Page>();

        public Application() { Current = this; }

        public static Application Current { get; set; }

        public ResourceDictionary Resources { get => _resources; set { _resources = value; RefreshDynamicResources(); OnPropertyChanged(); } }

        /// <summary>
        /// Appearing and Disappearing fire at once here; in Xamarin.Forms the platform raises them
        /// on display.
        /// </summary>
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
    }
}
