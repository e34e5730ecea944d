// Stand-in for Prism.Mvvm.ViewModelLocator and ViewModelLocationProvider (Prism.Forms/Prism.Core): AutowireViewModel finds
// the view's view model (explicit registration, else …Views.X → …ViewModels.XViewModel), creates it and makes it the
// BindingContext.
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty = BindableProperty.CreateAttached("AutowireViewModel",
            typeof(bool?), typeof(ViewModelLocator), null, propertyChanged: OnAutowireViewModelChanged);

        private static readonly ConcurrentDictionary<Type, Type> Registered = new ConcurrentDictionary<Type, Type>();
        private static readonly ConditionalWeakTable<BindableObject, object> Wired = new ConditionalWeakTable<BindableObject, object>();

        // Creates a view model of the given type for the given view; set by the application to resolve through its container.
        internal static Func<BindableObject, Type, object> ViewModelFactory = (view, type) => Activator.CreateInstance(type);

        public static bool? GetAutowireViewModel(BindableObject bindable) => (bool?)bindable.GetValue(AutowireViewModelProperty);

        public static void SetAutowireViewModel(BindableObject bindable, bool? value) => bindable.SetValue(AutowireViewModelProperty, value);

        internal static void Register(Type view, Type viewModel) => Registered[view] = viewModel;

        // The view model that autowiring gave this view (not one inherited from a parent), or null.
        internal static object ViewModelOf(BindableObject view) =>
            Wired.TryGetValue(view, out var vm) && ReferenceEquals(vm, view.BindingContext) ? vm : null;

        private static void OnAutowireViewModelChanged(BindableObject view, object oldValue, object newValue)
        {
            if (!(newValue is bool wire) || !wire || Wired.TryGetValue(view, out _)) return;
            var type = Registered.TryGetValue(view.GetType(), out var registered) ? registered : ByConvention(view.GetType());
            if (type == null) return;
            var vm = ViewModelFactory(view, type);
            Wired.Add(view, vm);
            view.BindingContext = vm;
        }

        private static Type ByConvention(Type viewType)
        {
            var name = viewType.FullName.Replace(".Views.", ".ViewModels.");
            return viewType.Assembly.GetType(name + (name.EndsWith("View") ? "Model" : "ViewModel"));
        }
    }
}
