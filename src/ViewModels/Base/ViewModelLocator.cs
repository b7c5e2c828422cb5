/*
 * Holds one static TinyIoC container for the whole app: services are registered as singletons at
 * startup and resolved by view models and the app. When a view's XAML sets AutoWireViewModel to
 * true, the change handler works out the view model type from the view's type name and sets the
 * resolved instance as the view's BindingContext.
 */
using System;
using System.Globalization;
using TinyIoC;
using Xamarin.Forms;

namespace Mobility.ViewModels.Base
{
    /// <summary>
    /// Service container, and the attached property that gives a view its view model by name
    /// (Mobility.Views.XView gets Mobility.ViewModels.XViewModel).
    /// </summary>
    public static class ViewModelLocator
    {
        /// <summary>
        /// Static, so every registration and every Resolve share this one container for the life of
        /// the process.
        /// </summary>
        private static readonly TinyIoCContainer _container = new TinyIoCContainer();

        public static readonly BindableProperty AutoWireViewModelProperty =
            BindableProperty.CreateAttached("AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), default(bool), propertyChanged: OnAutoWireViewModelChanged);

        public static bool GetAutoWireViewModel(BindableObject bindable)
        {
            return (bool)bindable.GetValue(AutoWireViewModelProperty);
        }

        public static void SetAutoWireViewModel(BindableObject bindable, bool value)
        {
            bindable.SetValue(AutoWireViewModelProperty, value);
        }

        public static void RegisterSingleton<TInterface, T>() where TInterface : class where T : class, TInterface
        {
            // AsSingleton makes every Resolve of TInterface return the same instance.
            _container.Register<TInterface, T>().AsSingleton();
        }

        public static T Resolve<T>() where T : class
        {
            return _container.Resolve<T>();
        }

        private static void OnAutoWireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as Element;
            // Acts only when the flag becomes true; setting it to false leaves the current
            // BindingContext in place.
            if (view == null || !(bool)newValue)
            {
                return;
            }

            var viewType = view.GetType();
            // For example, Mobility.Views.HomeView gives "Mobility.ViewModels.HomeViewModel, "
            // plus the view's assembly name; the assembly-qualified form lets Type.GetType look in
            // that assembly.
            var viewModelName = string.Format(CultureInfo.InvariantCulture, "{0}Model, {1}", viewType.FullName.Replace(".Views.", ".ViewModels."), viewType.Assembly.FullName);
            var viewModelType = Type.GetType(viewModelName);
            // A view with no matching type keeps its BindingContext, with no error.
            if (viewModelType == null)
            {
                return;
            }

            // Resolved through the container, so a view model registered as a singleton, such as
            // ItineraryViewModel, is the same instance in every view that wires it.
            view.BindingContext = _container.Resolve(viewModelType);
        }
    }
}
