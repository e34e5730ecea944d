// Stands in for Syncfusion's SfListView (Syncfusion.ListView.XForms) and SfCheckBox (Syncfusion.XForms.Buttons) as the XAML sets them: property holders, no drawing.
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum SelectionMode { None, Single, Multiple }

    public enum AutoFitMode { None, Height, DynamicHeight }

    public class SfListView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView));
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        /// <summary>
        /// ItemTemplate and the properties below are plain properties here, unlike Syncfusion's
        /// bindable ones, so XAML can give them only fixed values, not bindings.
        /// </summary>
        public DataTemplate ItemTemplate { get; set; }
        public SelectionMode SelectionMode { get; set; } = SelectionMode.Single;
        public Color SelectionBackgroundColor { get; set; }
        public Thickness ItemSpacing { get; set; }
        public AutoFitMode AutoFitMode { get; set; }
    }
}

namespace Syncfusion.XForms.Buttons
{
    public class SfCheckBox : View
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(SfCheckBox), false, BindingMode.TwoWay);

        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public Color CheckedColor { get; set; }
        public Color UncheckedColor { get; set; }
    }
}
