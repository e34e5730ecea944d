/*
 * Builds one button for each item of a bound collection of button-bar view models, placed side by
 * side in equal-width grid columns. Assigning ButtonBarItems rebuilds everything: the grid's
 * children and columns are cleared, then each non-null item gets a new column and a button bound
 * to that item. Items that have a long-press command also get a long-press effect carrying that
 * command. Only assigning a new collection triggers a rebuild.
 */
using System.Collections.ObjectModel;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ButtonBar : ContentView
    {
        public ButtonBar()
        {
            InitializeComponent();
        }

        public static readonly BindableProperty ButtonBarItemsProperty =
            BindableProperty.Create(
                "ButtonBarItems",
                typeof(ObservableCollection<ButtonBarItemViewModel>),
                typeof(ButtonBar),
                defaultValue: null,
                propertyChanged: OnButtonBarItemsChanged);

        public ObservableCollection<ButtonBarItemViewModel> ButtonBarItems
        {
            private get { return (ObservableCollection<ButtonBarItemViewModel>)GetValue(ButtonBarItemsProperty); }
            set { SetValue(ButtonBarItemsProperty, value); }
        }

        private static void OnButtonBarItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ButtonBar buttonBar)
            {
                buttonBar.RefillGrid();
            }
        }

        private void RefillGrid()
        {
            // Columns are cleared together with children, so column indexes restart at zero and no
            // empty columns from an earlier collection stay behind to take up width.
            ButtonGrid.Children.Clear();
            ButtonGrid.ColumnDefinitions.Clear();
            
            if (ButtonBarItems != null)
            {
                foreach (var item in ButtonBarItems)
                {
                    if (item != null)
                    {
                        AddButtonToGrid(item);
                    }
                }
            }
        }

        private void AddButtonToGrid(ButtonBarItemViewModel buttonBarItemViewModel)
        {
            ButtonGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Button button = new Button()
            {
                BindingContext = buttonBarItemViewModel
            };

            // The column just added is the last one, so with three items the buttons land in
            // columns 0, 1 and 2.
            Grid.SetColumn(button, ButtonGrid.ColumnDefinitions.Count - 1);

            // Buttons with no long-press command get no effect at all.
            if (buttonBarItemViewModel.LongPressedCommand != null)
            {
                button.Effects.Add(new LongPressedEffect());
                LongPressedEffect.SetCommand(button, buttonBarItemViewModel.LongPressedCommand);
            }

            ButtonGrid.Children.Add(button);
        }
   
        public Color ButtonColor
        {
            get { return (Color)GetValue(ButtonColorProperty); }
            set { SetValue(ButtonColorProperty, value); }
        }

        public static readonly BindableProperty ButtonColorProperty = BindableProperty.Create(nameof(ButtonColor), typeof(Color), typeof(ButtonBar), Color.Transparent);
    }
}
