using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;

namespace BrariNor.Xamarin.Core.DependencyInjection
{
    /// <summary>
    /// The framework's service container. Registrations go into ServiceCollection; BuildServiceProvider
    /// must run after them (and again after a registration changes) before anything is resolved.
    /// </summary>
    public static class IocHelper
    {
        static IServiceProvider serviceProvider;

        public static IServiceCollection ServiceCollection { get; } = new ServiceCollection();

        public static void RegisterSingleton<TInterface, TImplementation>()
            where TInterface : class
            where TImplementation : class, TInterface
        {
            ServiceCollection.AddSingleton<TInterface, TImplementation>();
        }

        public static void BuildServiceProvider()
        {
            serviceProvider = ServiceCollection.BuildServiceProvider();
        }

        /// <summary>
        /// The last registration of T, or null when T is not registered.
        /// </summary>
        public static T Resolve<T>() where T : class
        {
            return serviceProvider?.GetService<T>();
        }

        public static IEnumerable<T> GetAllInstance<T>()
        {
            return serviceProvider?.GetServices<T>() ?? new T[0];
        }
    }
}
