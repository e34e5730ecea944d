// Stand-in for Xamarin.Forms templates and cells: DataTemplate (type, factory or XAML content), DataTemplateSelector, Cell, ViewCell, TextCell.
using System;
using System.Windows.Input;

namespace Xamarin.Forms
{
    [ContentProperty("LoadTemplate")]
    public class DataTemplate
    {
        public DataTemplate() { }
        public DataTemplate(Type type) { LoadTemplate = () => Activator.CreateInstance(type); }
        public DataTemplate(Func<object> loadTemplate) { LoadTemplate = loadTemplate; }

        public Func<object> LoadTemplate { get; set; }

        public object CreateContent() => LoadTemplate?.Invoke();
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            var template = OnSelectTemplate(item, container);
            return template is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : template;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    public abstract class Cell : Element
    {
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(Cell), true);
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public double Height { get; set; } = -1;
        public event EventHandler Tapped;
        public void OnTapped() => Tapped?.Invoke(this, EventArgs.Empty);
    }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        View _view;
        public View View { get => _view; set { Adopt(_view, value); _view = value; } }
    }

    public class TextCell : Cell
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextCell), null);
        public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string), typeof(TextCell), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TextCell), Color.Default);
        public static readonly BindableProperty DetailColorProperty = BindableProperty.Create(nameof(DetailColor), typeof(Color), typeof(TextCell), Color.Default);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TextCell), null);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string Detail { get => (string)GetValue(DetailProperty); set => SetValue(DetailProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color DetailColor { get => (Color)GetValue(DetailColorProperty); set => SetValue(DetailColorProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    }
}
