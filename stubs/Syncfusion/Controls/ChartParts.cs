// Stands in for Syncfusion.SfChart.XForms' axes, series, annotations and styles as the XAML sets them: property holders, bindable where the XAML binds.
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    /// <summary>
    /// Each enum here holds only the members listed, while the library's enums have more
    /// (EdgeLabelsDrawingMode also has Fit and Hide, for one), so XAML that names a missing member
    /// fails to parse.
    /// </summary>
    public enum EdgeLabelsDrawingMode { Center, Shift }

    public enum AxisLabelsIntersectAction { None, Hide }

    public enum ChartColorPalette { Metro, Custom }

    public enum ChartCoordinateUnit { Pixel, Axis }

    public class ChartAxisLabelStyle
    {
        public Color TextColor { get; set; }
    }

    public class ChartTitle : Element
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public Color BackgroundColor { get; set; }
        public double FontSize { get; set; }
    }

    public class ChartAxisTitle
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
    }

    public class ChartLineStyle
    {
        public Color StrokeColor { get; set; }
        public double StrokeWidth { get; set; }
    }

    public class ChartAxisTickStyle
    {
        public Color StrokeColor { get; set; }
        public double StrokeWidth { get; set; }
    }

    public abstract class ChartAxis : Element
    {
        public bool IsVisible { get; set; } = true;
        public bool ShowMajorGridLines { get; set; } = true;
        public EdgeLabelsDrawingMode EdgeLabelsDrawingMode { get; set; }
        public AxisLabelsIntersectAction LabelsIntersectAction { get; set; }
        public ChartAxisLabelStyle LabelStyle { get; set; }
        public ChartAxisTitle Title { get; set; }
        public ChartLineStyle MajorGridLineStyle { get; set; }
        public ChartAxisTickStyle MajorTickStyle { get; set; }
    }

    public class CategoryAxis : ChartAxis
    {
        public double Interval { get; set; }
        public double AutoScrollingDelta { get; set; }
    }

    public class NumericalAxis : ChartAxis
    {
        public static readonly BindableProperty MinimumProperty = BindableProperty.Create(nameof(Minimum), typeof(double), typeof(NumericalAxis), double.NaN);
        public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double), typeof(NumericalAxis), double.NaN);

        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
    }

    public class ChartColorModel : Element
    {
        public static readonly BindableProperty CustomBrushesProperty = BindableProperty.Create(nameof(CustomBrushes), typeof(IList<Color>), typeof(ChartColorModel));

        public ChartColorPalette Palette { get; set; }
        public IList<Color> CustomBrushes { get => (IList<Color>)GetValue(CustomBrushesProperty); set => SetValue(CustomBrushesProperty, value); }
    }

    /// <summary>
    /// Only ItemsSource and SelectedDataPointIndex are bindable here, whereas the library makes
    /// series properties bindable; a XAML binding on any other series property fails, and nothing
    /// is drawn from the items.
    /// </summary>
    public abstract class ChartSeries : Element
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries));
        public static readonly BindableProperty SelectedDataPointIndexProperty = BindableProperty.Create(nameof(SelectedDataPointIndex), typeof(int), typeof(ChartSeries), -1);
        private ChartColorModel _colorModel;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int SelectedDataPointIndex { get => (int)GetValue(SelectedDataPointIndexProperty); set => SetValue(SelectedDataPointIndexProperty, value); }
        public string XBindingPath { get; set; }
        public Color Color { get; set; }
        public double Opacity { get; set; } = 1;
        public bool EnableDataPointSelection { get; set; }
        public Color SelectedDataPointColor { get; set; }
        public bool ShowTrackballInfo { get; set; } = true;
        public ChartColorModel ColorModel { get => _colorModel; set => _colorModel = SfChart.Adopt(this, value); }
    }

    public abstract class XyDataSeries : ChartSeries
    {
        public string YBindingPath { get; set; }
        public Color StrokeColor { get; set; }
        public double StrokeWidth { get; set; }
    }

    public class LineSeries : XyDataSeries
    {
    }

    public class SplineSeries : XyDataSeries
    {
    }

    public class StepAreaSeries : XyDataSeries
    {
    }

    public class ScatterSeries : XyDataSeries
    {
        public double ScatterHeight { get; set; }
        public double ScatterWidth { get; set; }
    }

    public class RangeColumnSeries : ChartSeries
    {
        public string High { get; set; }
        public string Low { get; set; }
    }

    public abstract class ChartAnnotation : Element
    {
        public ChartCoordinateUnit CoordinateUnit { get; set; }
    }

    public class HorizontalLineAnnotation : ChartAnnotation
    {
        public static readonly BindableProperty Y1Property = BindableProperty.Create(nameof(Y1), typeof(double), typeof(HorizontalLineAnnotation), 0d);

        public double Y1 { get => (double)GetValue(Y1Property); set => SetValue(Y1Property, value); }
        public bool ShowAxisLabel { get; set; }
    }
}
