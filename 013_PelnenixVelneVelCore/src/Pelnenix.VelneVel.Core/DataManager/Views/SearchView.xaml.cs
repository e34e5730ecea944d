/*
 * Code-behind for a XAML view that exposes its search text as a bindable property, so a parent
 * page can bind to it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.DataManager.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchView : ContentView {
        /// <summary>
        /// Two-way by default with a null default value, so edits made inside the view flow back to
        /// the bound source.
        /// </summary>
        public static readonly BindableProperty SearchTextProperty =
            BindableProperty.Create("SearchText", typeof(string), typeof(SearchView), null,
                BindingMode.TwoWay);

        public SearchView() { this.InitializeComponent(); }

        /// <summary>
        /// Reads and writes go through the bindable property store, not a backing field.
        /// </summary>
        public string SearchText { get { return (string)GetValue(SearchTextProperty); } set { SetValue(SearchTextProperty, value); } }
    }
}
