using System;
using Xamarin.Forms;

namespace JaldeTor.ViewModels
{
    /// <summary>
    /// With AutoWireViewModel set, a view gets the view model named after it (Views.XPage gets
    /// ViewModels.XViewModel, made with the page when it takes one), unless it already has one.
    /// </summary>
    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutoWireViewModelProperty = BindableProperty.CreateAttached(
            "AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), false, propertyChanged: OnAutoWireViewModelChanged);

        public static bool GetAutoWireViewModel(BindableObject bindable) => (bool)bindable.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(BindableObject bindable, bool value) => bindable.SetValue(AutoWireViewModelProperty, value);

        private static void OnAutoWireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var viewType = bindable.GetType();
            var viewModelName = viewType.FullName.Replace(".Views.", ".ViewModels.").Replace("Page", "ViewModel");
            var viewModelType = viewType.Assembly.GetType(viewModelName);
            if (!(bool)newValue || viewModelType == null || viewModelType.IsInstanceOfType(bindable.BindingContext))
            {
                return;
            }
            bindable.BindingContext = viewModelType.GetConstructor(new[] { typeof(Page) }) != null
                ? Activator.CreateInstance(viewModelType, bindable)
                : Activator.CreateInstance(viewModelType);
        }
    }
}
