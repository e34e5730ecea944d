/*
 * Code-behind for the application picker list. The list's SelectionChanging event records the
 * first newly added item. A tap then clears the list selection and hands that item to the view
 * model's SelectedItem. Taps before any selection, or with a binding context of another type, do
 * nothing.
 */
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Syncfusion.SfListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectApplicationPage : TabletCompatibleContentPage
    {
        private ListItemViewModel _selectedItem;
        public SelectApplicationPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {            
            base.OnAppearing();

            SelectApplicationListControl.SelectionChanging += ListView_SelectionChanging;
        }

        private void ListView_SelectionChanging(object sender, ItemSelectionChangingEventArgs e)
        {
            if (e.AddedItems == null) return;
            if (e.AddedItems.Count > 0)
            {
                // Only the first added item is kept, and an item that is not a ListItemViewModel
                // is stored as null.
                _selectedItem = e.AddedItems[0] as ListItemViewModel;
            }
        }

        public void OnListView_Tapped(object sender, ItemTappedEventArgs e)
        {
            if (BindingContext is SelectApplicationPageViewModel vm)
            {
                if(_selectedItem != null)
                {
                    SelectApplicationListControl.SelectedItem = null;
                    vm.SelectedItem = _selectedItem;
                }                
            }
        }
    }
}
