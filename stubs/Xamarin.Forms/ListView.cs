// Stand-in for Xamarin.Forms.ListView: items, selection, templates made into cells for the current items, ItemTapped; no scrolling.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Xamarin.Forms
{
    public class ItemTappedEventArgs : EventArgs { }

    public class ListView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).ItemsChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).Realize());
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(ListView), null, BindingMode.OneWayToSource);
        public static readonly BindableProperty RowHeightProperty = BindableProperty.Create(nameof(RowHeight), typeof(int), typeof(ListView), -1);
        public static readonly BindableProperty FooterProperty = BindableProperty.Create(nameof(Footer), typeof(object), typeof(ListView), null);

        readonly List<Cell> _cells = new List<Cell>();

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public int RowHeight { get => (int)GetValue(RowHeightProperty); set => SetValue(RowHeightProperty, value); }
        public object Footer { get => GetValue(FooterProperty); set => SetValue(FooterProperty, value); }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        /// <summary>
        /// This does nothing here, whereas Xamarin.Forms scrolls the list so the item is shown at
        /// the given position.
        /// </summary>
        public void ScrollTo(object item, ScrollToPosition position, bool animated) { }

        void ItemsChanged(INotifyCollectionChanged oldItems, INotifyCollectionChanged newItems)
        {
            if (oldItems != null) oldItems.CollectionChanged -= OnCollectionChanged;
            if (newItems != null) newItems.CollectionChanged += OnCollectionChanged;
            Realize();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Realize();

        void Realize()
        {
            foreach (var cell in _cells) cell.Parent = null;
            _cells.Clear();
            // With no ItemTemplate, no cells are made here, whereas Xamarin.Forms shows each
            // item's ToString text in a default cell.
            if (ItemTemplate == null || ItemsSource == null) return;
            foreach (var item in ItemsSource)
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                if (!(template?.CreateContent() is Cell cell)) continue;
                cell.BindingContext = item;
                cell.Parent = this;
                _cells.Add(cell);
            }
        }
    }
}
