using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Base
{
    public class AutomationBinding
    {
        /// <summary>
        /// Attached property with an empty-string default; every change goes through
        /// OnAutomationIdChanged, which copies the value to the element.
        /// </summary>
        public static readonly BindableProperty AutomationIdProperty =
            BindableProperty.CreateAttached("AutomationIdProperty", typeof(string), typeof(AutomationBinding), string.Empty, BindingMode.OneWay, null, OnAutomationIdChanged);

        public static string GetAutomationId(BindableObject target)
        {
            return (string)target.GetValue(AutomationIdProperty);
        }

        public static void SetAutomationId(BindableObject target, string value)
        {
            target.SetValue(AutomationIdProperty, value);
        }

        /// <summary>
        /// Only an element whose AutomationId is still null and a non-empty new value lead to a
        /// write. After that, later changes to the attached value never reach the element.
        /// </summary>
        private static void OnAutomationIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var element = bindable as Element;
            // Use the "new" properties to set the automation id instead of hastily reusing the oldValue

            var automationId = newValue == null ? "" : newValue.ToString();
            // only assign automation id if it's null, because some Xamarin's VisualElement have built-in simillar API  
            // and you should not dublicate it
            if (element != null && element.AutomationId == null && !string.IsNullOrEmpty(automationId))
            {
                element.AutomationId = automationId;
            }
        }
    }
}
