// Stands in for CarouselView.FormsPlugin's CarouselViewControl: a property holder whose item views take its BindingContext; no paging on screen.
using System.Collections;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public enum IndicatorsShape { Circle }

    public class CarouselViewControl : View
    {
        private IEnumerable _itemsSource;

        /// <summary>
        /// This is a plain property in the stub, unlike the plugin's bindable ItemsSourceProperty,
        /// so a XAML binding cannot target it.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value;
                foreach (var item in value ?? new object[0])
                {
                    if (item is Element element)
                    {
                        element.Parent = this;
                    }
                }
            }
        }

        public bool ShowIndicators { get; set; }
        public bool ShowArrows { get; set; } = true;
        public IndicatorsShape IndicatorsShape { get; set; }
        public Color CurrentPageIndicatorTintColor { get; set; }
    }
}
