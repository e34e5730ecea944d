// Stand-in for Xamarin.Forms templates and cells: DataTemplate (type, factory or XAML content), DataTemplateSelector, Cell, ViewCell, TextCell.
using System;

namespace Xamarin.Forms
{
    [ContentProperty("LoadTemplate")]
    public class DataTemplate
    {
        public DataTemplate() { }
        public DataTemplate(Type type) { LoadTemplate = () => Activator.CreateInstance(type); }
        public DataTemplate(Func<object> loadTemplate) { LoadTemplate = loadTemplate; }

        public Func<object> LoadTemplate { get; set; }

        /// <summary>
        /// With no LoadTemplate this returns null, whereas Xamarin.Forms throws
        /// InvalidOperationException.
        /// </summary>
        public object CreateContent() => LoadTemplate?.Invoke();
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            var template = OnSelectTemplate(item, container);
            // A nested selector is followed here, whereas Xamarin.Forms throws when
            // OnSelectTemplate returns another selector.
            return template is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : template;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    public abstract class Cell : Element
    {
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
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TextCell), Color.Default);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
    }
}
