/*
 * Lets XAML choose a data template by each bound item's runtime type, using type-and-template
 * pairs declared as content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Base
{
    [ContentProperty("DataTemplate")]
    public class TypedDataTemplate
    {
        public Type TargetType { get; set; }
        public DataTemplate DataTemplate { get; set; }
    }

    public class GenericDataTemplateSelector : DataTemplateSelector
    {
        public IList<TypedDataTemplate> Templates { get; } = new List<TypedDataTemplate>();

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Matching uses the exact type, so an item of a subclass does not match an entry for
            // its base type.
            var type = item.GetType();
            return
                Templates.FirstOrDefault(t => t.TargetType == type).DataTemplate;
        }
    }
}
