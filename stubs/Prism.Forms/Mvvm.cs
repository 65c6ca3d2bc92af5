// Stand-in for Prism.Mvvm (not served on NuGet): BindableBase and the view-model locator that resolves a view's registered view model.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(this, args);
        }
    }

    public static class ViewModelLocationProvider
    {
        private static readonly Dictionary<Type, Type> ViewModels = new Dictionary<Type, Type>();

        public static void Register<TView, TViewModel>() => Register(typeof(TView), typeof(TViewModel));

        public static void Register(Type view, Type viewModel) => ViewModels[view] = viewModel;

        // The view's registered view model, built by the container with a navigation service bound
        // to the view; null when none is registered.
        internal static object Create(BindableObject view)
        {
            // When a view has no registration, Prism's locator falls back to a naming convention
            // (a ViewModels namespace and a ViewModel suffix); this stub has no such fallback.
            return ViewModels.TryGetValue(view.GetType(), out var viewModel)
                ? ActivatorUtilities.CreateInstance(PageNavigationService.Container, viewModel, new PageNavigationService(view as Page))
                : null;
        }
    }

    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool?), typeof(ViewModelLocator), null, propertyChanged: OnAutowireViewModelChanged);

        public static bool? GetAutowireViewModel(BindableObject bindable) => (bool?)bindable.GetValue(AutowireViewModelProperty);

        public static void SetAutowireViewModel(BindableObject bindable, bool? value) => bindable.SetValue(AutowireViewModelProperty, value);

        private static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool?)newValue == true && ViewModelLocationProvider.Create(bindable) is object viewModel)
                bindable.BindingContext = viewModel;
        }
    }
}
