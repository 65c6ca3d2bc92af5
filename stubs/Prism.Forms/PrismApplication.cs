// Stand-in for Prism.Forms / Prism.DryIoc.Forms (not served on NuGet): the application base, platform initializer and container registry on Microsoft.Extensions.DependencyInjection.
using System;
using Microsoft.Extensions.DependencyInjection;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Mvvm")]
[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Behaviors")]

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}

namespace Prism.DryIoc
{
    public abstract class PrismApplication : Application
    {
        // Registers the platform's and the app's types, then starts the app (OnInitialized).
        protected PrismApplication(IPlatformInitializer platformInitializer = null)
        {
            var registry = new ContainerRegistry();
            platformInitializer?.RegisterTypes(registry);
            RegisterTypes(registry);
            Container = registry.Build();
            NavigationService = new PageNavigationService(null);
            OnInitialized();
        }

        /// <summary>
        /// An IServiceProvider here, where Prism's Container is an IContainerProvider used through
        /// Resolve.
        /// </summary>
        public IServiceProvider Container { get; }

        // Not bound to a page: relative navigation starts from the page on top.
        protected INavigationService NavigationService { get; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry Register(Type from, Type to);
        IContainerRegistry RegisterSingleton(Type from, Type to);
        IContainerRegistry RegisterInstance(Type type, object instance);
        IContainerRegistry RegisterForNavigation(Type view, Type viewModel, string name);
    }

    public static class IContainerRegistryExtensions
    {
        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom
            => registry.Register(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry Register<T>(this IContainerRegistry registry)
            => registry.Register(typeof(T), typeof(T));

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom
            => registry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry)
            => registry.RegisterSingleton(typeof(T), typeof(T));

        public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry registry, T instance)
            => registry.RegisterInstance(typeof(T), instance);

        public static IContainerRegistry RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null) where TView : Page
            => registry.RegisterForNavigation(typeof(TView), null, name ?? typeof(TView).Name);

        public static IContainerRegistry RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry, string name = null) where TView : Page where TViewModel : class
            => registry.RegisterForNavigation(typeof(TView), typeof(TViewModel), name ?? typeof(TView).Name);
    }

    internal class ContainerRegistry : IContainerRegistry
    {
        private readonly ServiceCollection _services = new ServiceCollection();

        public IContainerRegistry Register(Type from, Type to)
        {
            _services.AddTransient(from, to);
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            _services.AddSingleton(from, to);
            return this;
        }

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            _services.AddSingleton(type, instance);
            return this;
        }

        public IContainerRegistry RegisterForNavigation(Type view, Type viewModel, string name)
        {
            PageNavigationService.Routes[name] = view;
            if (viewModel != null)
                ViewModelLocationProvider.Register(view, viewModel);
            return this;
        }

        public IServiceProvider Build()
        {
            // Every view model that takes INavigationService gets a service bound to no page, so
            // its relative navigation starts from the page on top. Prism instead gives each
            // auto-wired view model a service bound to its own page.
            _services.AddTransient<INavigationService>(_ => new PageNavigationService(null));
            return PageNavigationService.Container = _services.BuildServiceProvider();
        }
    }
}

// Namespaces the app names only in using directives.
namespace Prism.Common
{
    internal class CommonNamespace
    {
    }
}

namespace Prism.Services
{
    internal class ServicesNamespace
    {
    }
}

namespace Prism.AppModel
{
    internal class AppModelNamespace
    {
    }
}
