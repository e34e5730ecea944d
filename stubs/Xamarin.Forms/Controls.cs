// Stand-in for Xamarin.Forms controls and layouts the project's XAML and code use: property holders backed by BindableProperty (Label, Button, Entry, Image, Grid, StackLayout, ListView, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
    static class Bp
    {
        // BindableProperty.Create with the declaring type first, for the many property holders below.
        public static BindableProperty Of<TOwner, TValue>(string name, object defaultValue = null, BindingMode mode = BindingMode.OneWay,
            BindableProperty.BindingPropertyChangedDelegate changed = null)
            => BindableProperty.Create(name, typeof(TValue), typeof(TOwner), defaultValue, mode, propertyChanged: changed);
    }

    public enum TextAlignment { Start, Center, End }
    public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }
    public enum NamedSize { Default, Micro, Small, Medium, Large }
    public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }
    public enum Aspect { AspectFit, AspectFill, Fill }
    public enum StackOrientation { Vertical, Horizontal }
    public enum ScrollToPosition { MakeVisible, Start, Center, End }
    public enum GridUnitType { Absolute, Star, Auto }

    public class Label : View
    {
        public static readonly BindableProperty TextProperty = Bp.Of<Label, string>(nameof(Text));
        public static readonly BindableProperty TextColorProperty = Bp.Of<Label, Color>(nameof(TextColor), Color.Default);
        /// <summary>
        /// The default is a fixed 14 here. Xamarin.Forms takes the default FontSize from the
        /// platform's default named size for the control.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = Bp.Of<Label, double>(nameof(FontSize), 14d);
        public static readonly BindableProperty FontAttributesProperty = Bp.Of<Label, FontAttributes>(nameof(FontAttributes));
        public static readonly BindableProperty FontFamilyProperty = Bp.Of<Label, string>(nameof(FontFamily));
        public static readonly BindableProperty HorizontalTextAlignmentProperty = Bp.Of<Label, TextAlignment>(nameof(HorizontalTextAlignment));
        public static readonly BindableProperty VerticalTextAlignmentProperty = Bp.Of<Label, TextAlignment>(nameof(VerticalTextAlignment));
        public static readonly BindableProperty LineBreakModeProperty = Bp.Of<Label, LineBreakMode>(nameof(LineBreakMode), LineBreakMode.WordWrap);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty); set => SetValue(FontAttributesProperty, value); }
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public TextAlignment HorizontalTextAlignment { get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty); set => SetValue(HorizontalTextAlignmentProperty, value); }
        public TextAlignment VerticalTextAlignment { get => (TextAlignment)GetValue(VerticalTextAlignmentProperty); set => SetValue(VerticalTextAlignmentProperty, value); }
        public LineBreakMode LineBreakMode { get => (LineBreakMode)GetValue(LineBreakModeProperty); set => SetValue(LineBreakModeProperty, value); }
        /// <summary>
        /// This is a plain property here, while Xamarin.Forms makes MinimumWidthRequest a
        /// BindableProperty of VisualElement with default -1. Here it cannot be bound, styled or
        /// watched for changes.
        /// </summary>
        public double MinimumWidthRequest { get; set; } = -1;
    }

    public class Button : View
    {
        public static readonly BindableProperty TextProperty = Bp.Of<Button, string>(nameof(Text));
        public static readonly BindableProperty TextColorProperty = Bp.Of<Button, Color>(nameof(TextColor), Color.Default);
        /// <summary>
        /// As with Label, the default is a fixed 14, where Xamarin.Forms uses the platform's
        /// default named size for a Button.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = Bp.Of<Button, double>(nameof(FontSize), 14d);
        public static readonly BindableProperty CommandProperty = Bp.Of<Button, ICommand>(nameof(Command));
        public static readonly BindableProperty CommandParameterProperty = Bp.Of<Button, object>(nameof(CommandParameter));
        public static readonly BindableProperty ImageProperty = Bp.Of<Button, FileImageSource>(nameof(Image));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public FileImageSource Image { get => (FileImageSource)GetValue(ImageProperty); set => SetValue(ImageProperty, value); }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string oldTextValue, string newTextValue) { OldTextValue = oldTextValue; NewTextValue = newTextValue; }
        public string OldTextValue { get; }
        public string NewTextValue { get; }
    }

    public abstract class InputView : View
    {
        public static readonly BindableProperty TextProperty = Bp.Of<InputView, string>(nameof(Text), null, BindingMode.TwoWay,
            (b, o, n) => ((InputView)b).TextChanged?.Invoke(b, new TextChangedEventArgs((string)o, (string)n)));
        public static readonly BindableProperty KeyboardProperty = Bp.Of<InputView, Keyboard>(nameof(Keyboard), Keyboard.Default);
        public static readonly BindableProperty PlaceholderProperty = Bp.Of<InputView, string>(nameof(Placeholder));
        public static readonly BindableProperty TextColorProperty = Bp.Of<InputView, Color>(nameof(TextColor), Color.Default);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Keyboard Keyboard { get => (Keyboard)GetValue(KeyboardProperty); set => SetValue(KeyboardProperty, value); }
        public string Placeholder { get => (string)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public event EventHandler<TextChangedEventArgs> TextChanged;
    }

    public class Entry : InputView
    {
        public static readonly BindableProperty IsPasswordProperty = Bp.Of<Entry, bool>(nameof(IsPassword));
        public static readonly BindableProperty HorizontalTextAlignmentProperty = Bp.Of<Entry, TextAlignment>(nameof(HorizontalTextAlignment));
        public bool IsPassword { get => (bool)GetValue(IsPasswordProperty); set => SetValue(IsPasswordProperty, value); }
        public TextAlignment HorizontalTextAlignment { get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty); set => SetValue(HorizontalTextAlignmentProperty, value); }
    }

    public class SearchBar : InputView
    {
        public static readonly BindableProperty PlaceholderColorProperty = Bp.Of<SearchBar, Color>(nameof(PlaceholderColor), Color.Default);
        public static readonly BindableProperty CancelButtonColorProperty = Bp.Of<SearchBar, Color>(nameof(CancelButtonColor), Color.Default);
        public Color PlaceholderColor { get => (Color)GetValue(PlaceholderColorProperty); set => SetValue(PlaceholderColorProperty, value); }
        public Color CancelButtonColor { get => (Color)GetValue(CancelButtonColorProperty); set => SetValue(CancelButtonColorProperty, value); }
    }

    public class Keyboard
    {
        readonly string _name;
        Keyboard(string name) { _name = name; }
        public static Keyboard Default { get; } = new Keyboard("Default");
        public static Keyboard Numeric { get; } = new Keyboard("Numeric");
        public static Keyboard Text { get; } = new Keyboard("Text");
        public override string ToString() => _name;
        /// <summary>
        /// Only Default, Numeric and Text exist here, so any other name, such as Email or
        /// Telephone, finds no property and throws NullReferenceException. Xamarin.Forms' keyboard
        /// converter accepts those names.
        /// </summary>
        internal static Keyboard Parse(string s) => (Keyboard)typeof(Keyboard).GetProperty(s.Trim()).GetValue(null);
    }

    public class Image : View
    {
        public static readonly BindableProperty SourceProperty = Bp.Of<Image, ImageSource>(nameof(Source), null, BindingMode.OneWay,
            (b, o, n) => ((Element)b).Adopt((Element)o, (Element)n));
        public static readonly BindableProperty AspectProperty = Bp.Of<Image, Aspect>(nameof(Aspect));
        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Aspect Aspect { get => (Aspect)GetValue(AspectProperty); set => SetValue(AspectProperty, value); }
    }

    public class Switch : View
    {
        public static readonly BindableProperty IsToggledProperty = Bp.Of<Switch, bool>(nameof(IsToggled), false, BindingMode.TwoWay);
        public bool IsToggled { get => (bool)GetValue(IsToggledProperty); set => SetValue(IsToggledProperty, value); }
    }

    public class ActivityIndicator : View
    {
        public static readonly BindableProperty IsRunningProperty = Bp.Of<ActivityIndicator, bool>(nameof(IsRunning));
        public static readonly BindableProperty ColorProperty = Bp.Of<ActivityIndicator, Color>(nameof(Color), Color.Default);
        public bool IsRunning { get => (bool)GetValue(IsRunningProperty); set => SetValue(IsRunningProperty, value); }
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
    }

    public class ProgressBar : View
    {
        /// <summary>
        /// There is no coercion here, so values below 0 or above 1 are stored as given.
        /// Xamarin.Forms clamps Progress into the range 0 to 1.
        /// </summary>
        public static readonly BindableProperty ProgressProperty = Bp.Of<ProgressBar, double>(nameof(Progress));
        public double Progress { get => (double)GetValue(ProgressProperty); set => SetValue(ProgressProperty, value); }
    }

    public class Picker : View
    {
        public static readonly BindableProperty ItemsSourceProperty = Bp.Of<Picker, IList>(nameof(ItemsSource));
        public static readonly BindableProperty SelectedItemProperty = Bp.Of<Picker, object>(nameof(SelectedItem), null, BindingMode.TwoWay);
        public static readonly BindableProperty TextColorProperty = Bp.Of<Picker, Color>(nameof(TextColor), Color.Default);
        public IList ItemsSource { get => (IList)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public BindingBase ItemDisplayBinding { get; set; }
    }

    public abstract class WebViewSource : BindableObject { }

    public class HtmlWebViewSource : WebViewSource
    {
        public static readonly BindableProperty HtmlProperty = Bp.Of<HtmlWebViewSource, string>(nameof(Html));
        public string Html { get => (string)GetValue(HtmlProperty); set => SetValue(HtmlProperty, value); }
    }

    public class WebView : View
    {
        public static readonly BindableProperty SourceProperty = Bp.Of<WebView, WebViewSource>(nameof(Source));
        public WebViewSource Source { get => (WebViewSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
    }

    [ContentProperty("Content")]
    public class Frame : ContentView
    {
        public static readonly BindableProperty CornerRadiusProperty = Bp.Of<Frame, float>(nameof(CornerRadius), -1f);
        public float CornerRadius { get => (float)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }

    [ContentProperty("Content")]
    public class ScrollView : Layout
    {
        public static readonly BindableProperty ContentProperty = Bp.Of<ScrollView, View>(nameof(Content), null, BindingMode.OneWay,
            (b, o, n) => ((Element)b).Adopt((Element)o, (Element)n));
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }

    public class StackLayout : Layout<View>
    {
        public static readonly BindableProperty OrientationProperty = Bp.Of<StackLayout, StackOrientation>(nameof(Orientation));
        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
    }

    public struct GridLength
    {
        /// <summary>
        /// Negative or NaN values are accepted here, while Xamarin.Forms' GridLength constructor
        /// throws ArgumentException for them.
        /// </summary>
        public GridLength(double value, GridUnitType type = GridUnitType.Absolute) { Value = value; GridUnitType = type; }
        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);
        public static GridLength Star => new GridLength(1, GridUnitType.Star);
        public static implicit operator GridLength(double absoluteValue) => new GridLength(absoluteValue);

        internal static GridLength Parse(string s)
        {
            s = s.Trim();
            if (s.Equals("Auto", StringComparison.OrdinalIgnoreCase)) return Auto;
            if (s.EndsWith("*")) return new GridLength(s.Length == 1 ? 1 : double.Parse(s.TrimEnd('*'), System.Globalization.CultureInfo.InvariantCulture), GridUnitType.Star);
            return new GridLength(double.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public sealed class RowDefinition : BindableObject
    {
        public static readonly BindableProperty HeightProperty = Bp.Of<RowDefinition, GridLength>(nameof(Height), GridLength.Star);
        public GridLength Height { get => (GridLength)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }
    }

    public sealed class ColumnDefinition : BindableObject
    {
        public static readonly BindableProperty WidthProperty = Bp.Of<ColumnDefinition, GridLength>(nameof(Width), GridLength.Star);
        public GridLength Width { get => (GridLength)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
    }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnSpacingProperty = Bp.Of<Grid, double>(nameof(ColumnSpacing), 6d);

        public RowDefinitionCollection RowDefinitions { get; set; } = new RowDefinitionCollection();
        public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new ColumnDefinitionCollection();
        public double ColumnSpacing { get => (double)GetValue(ColumnSpacingProperty); set => SetValue(ColumnSpacingProperty, value); }

        public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);
    }

    public sealed class RowDefinitionCollection : List<RowDefinition> { }
    public sealed class ColumnDefinitionCollection : List<ColumnDefinition> { }

    [ContentProperty("Text")]
    public class ToolbarItem : Element
    {
        public static readonly BindableProperty TextProperty = Bp.Of<ToolbarItem, string>(nameof(Text));
        public static readonly BindableProperty CommandProperty = Bp.Of<ToolbarItem, ICommand>(nameof(Command));
        public static readonly BindableProperty CommandParameterProperty = Bp.Of<ToolbarItem, object>(nameof(CommandParameter));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
    }
}
