/*
 * Resolves setting objects from the dependency-injection container by their concrete type and
 * returns them typed as the setting interface.
 */
using System;
using DomainServices.Settings.Core.Interfaces;

namespace DomainServices.Settings.Core
{
    public class SettingsContext
    {
        private readonly IServiceProvider serviceProvider;

        public SettingsContext(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Nothing is stored: each call asks the service provider for TSetting and only casts the
        /// result. An unregistered type gives null, and that null is returned.
        /// </summary>
        internal IReadOnlySetting<TValue> AddReadOnlySetting<TValue, TSetting>()
            where TSetting : IReadOnlySetting<TValue>
        {
            return (IReadOnlySetting<TValue>)this.serviceProvider.GetService(typeof(TSetting));
        }

        /// <summary>
        /// Same lookup for modifiable settings; whether repeated calls return one instance follows
        /// the container registration.
        /// </summary>
        internal IModifiableSetting<TValue> AddModifiableSetting<TValue, TSetting>()
            where TSetting : IModifiableSetting<TValue>
        {
            return (IModifiableSetting<TValue>)this.serviceProvider.GetService(typeof(TSetting));
        }
    }
}
