// Stands in for Syncfusion.SfChart.XForms' SfChart: a property holder for axes, series and annotations (which take its BindingContext); no renderer, so an image of it is blank.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    [ContentProperty(nameof(Series))]
    public class SfChart : View
    {
        private ChartAxis _primaryAxis;
        private ChartAxis _secondaryAxis;
        private ChartTitle _title;

        public SfChart()
        {
            Series = Children<ChartSeries>(this);
            ChartAnnotations = Children<ChartAnnotation>(this);
        }

        /// <summary>
        /// Never raised in this stub, which has no rendering or touch input, whereas the library
        /// raises it before a selection changes.
        /// </summary>
        public event EventHandler<ChartSelectionChangingEventArgs> SelectionChanging;

        public ChartAxis PrimaryAxis { get => _primaryAxis; set => _primaryAxis = Adopt(this, value); }
        public ChartAxis SecondaryAxis { get => _secondaryAxis; set => _secondaryAxis = Adopt(this, value); }
        public ChartTitle Title { get => _title; set => _title = Adopt(this, value); }
        public ObservableCollection<ChartSeries> Series { get; }
        public ObservableCollection<ChartAnnotation> ChartAnnotations { get; }
        public List<ChartBehavior> ChartBehaviors { get; } = new List<ChartBehavior>();
        public bool SideBySideSeriesPlacement { get; set; } = true;

        // The chart as a PNG of its requested size; with nothing to draw it is blank.
        public Stream GetStream()
        {
            var stream = new MemoryStream();
            // With no WidthRequest or HeightRequest set (Xamarin.Forms keeps -1 for an unset
            // request), Math.Max makes the image 1×1 pixel.
            using (var image = new Image<Rgba32>(Math.Max(1, (int)WidthRequest), Math.Max(1, (int)HeightRequest), new Rgba32(255, 255, 255)))
            {
                image.SaveAsPng(stream);
            }
            stream.Position = 0;
            return stream;
        }

        internal static T Adopt<T>(Element parent, T child) where T : Element
        {
            if (child != null)
            {
                child.Parent = parent;
            }
            return child;
        }

        internal static ObservableCollection<T> Children<T>(Element parent) where T : Element
        {
            var items = new ObservableCollection<T>();
            items.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                {
                    foreach (T child in e.NewItems)
                    {
                        Adopt(parent, child);
                    }
                }
            };
            return items;
        }
    }

    public class ChartSelectionChangingEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class ChartDataPoint
    {
        public ChartDataPoint(object xValue, double high, double low)
        {
            XValue = xValue;
            High = high;
            Low = low;
        }

        public object XValue { get; set; }
        public double High { get; set; }
        public double Low { get; set; }
    }

    public enum TrackballLabelDisplayMode { FloatAllPoints }

    public enum ZoomMode { X, XY }

    public abstract class ChartBehavior
    {
    }

    public class ChartTrackballBehavior : ChartBehavior
    {
        public bool ShowLabel { get; set; } = true;
        public bool ShowLine { get; set; } = true;
        public TrackballLabelDisplayMode LabelDisplayMode { get; set; }

        // Shows the trackball at a point of the chart; nothing is drawn here.
        public void Show(float pointX, float pointY)
        {
        }

        protected virtual void OnTouchDown(float pointX, float pointY)
        {
        }
    }

    public class ChartZoomPanBehavior : ChartBehavior
    {
        public ZoomMode ZoomMode { get; set; } = ZoomMode.XY;
        public bool EnablePanning { get; set; } = true;

        /// <summary>
        /// Empty here, as are OnTouchDown and Show, so no zoom or pan happens, and an override that
        /// calls the base gets none of the library's handling.
        /// </summary>
        protected virtual void OnScroll(float pointX, float pointY, float distanceX, float distanceY)
        {
        }
    }
}
