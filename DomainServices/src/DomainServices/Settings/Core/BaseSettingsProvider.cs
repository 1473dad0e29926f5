/*
 * Resolves a setting object from a settings configuration through a lambda such as c =>
 * c.ArcgisAccount, then reads or writes its value. The selected property's name is passed on to
 * that object as the setting name. Read paths compile the selector once and keep the delegate in a
 * dictionary keyed by provider type, interface kind and member name; write paths compile on every
 * call. The configuration instance is fixed at construction, and every call evaluates the selector
 * against it, so the property getter runs again on each call.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using DomainServices.Settings.Core.Interfaces;

namespace DomainServices.Settings.Core
{
    public abstract class BaseSettingsProvider<TSettings> : ISettingsProvider<TSettings>
    {
        /// <summary>
        /// Static in a generic class, so each closed BaseSettingsProvider&lt;TSettings&gt; has its
        /// own dictionary, shared by all subclasses and instances for that TSettings. The provider
        /// type name inside the key keeps subclasses apart. Values are compiled delegates stored as
        /// object.
        /// </summary>
        private static readonly ConcurrentDictionary<string, object> _cache = new ConcurrentDictionary<string, object>();
        private readonly TSettings settingsConfiguration;

        public BaseSettingsProvider(TSettings settingsConfiguration)
        {
            this.settingsConfiguration = settingsConfiguration;
        }

        public async Task<TValue> GetValueAsync<TValue>(System.Linq.Expressions.Expression<Func<TSettings, IReadableSetting<TValue>>> settingSelector)
        {
            if (settingSelector == null)
                throw new ArgumentNullException(nameof(settingSelector));

            // Only a plain member access body such as c => c.ArcgisAccount is accepted; a method
            // call or any other body falls through to the InvalidOperationException below.
            if (settingSelector.Body is System.Linq.Expressions.MemberExpression memberSelectorExpression)
            {
                var property = memberSelectorExpression.Member as System.Reflection.PropertyInfo;
                var propertyName = property.Name;
                var expressionKey = GetCacheKeyName(settingSelector);
                // Check-then-store rather than an atomic add: concurrent first calls may each
                // compile, and the later write replaces the earlier delegate, which does the same
                // work.
                if (!_cache.TryGetValue(expressionKey, out var cachedExpression))
                {
                    cachedExpression = settingSelector.Compile();
                    _cache[expressionKey] = cachedExpression;
                }
                var compiledExpression = (Func<TSettings, IReadableSetting<TValue>>) cachedExpression;
                // Evaluates the selector against the configuration, which runs the property
                // getter; for DepartmentSettings that is a fresh service lookup.
                IReadableSetting<TValue> settingInstance = compiledExpression(settingsConfiguration);
                // The property name, e.g. "ArcgisAccount", is the name the setting instance reads
                // under; DatabaseDepartmentSetting uses it as the row Key.
                return await settingInstance.GetValueAsync(propertyName);
            }

            throw new InvalidOperationException("Selected element is not a setting property.");
        }

        /// <summary>
        /// Reads for an explicit id instead of the one the setting instance would take from its own
        /// context. GetPropertyName runs the null and shape checks before the cache key is built
        /// from the body.
        /// </summary>
        public async Task<TValue> GetValueAsync<TValue>(Guid id, System.Linq.Expressions.Expression<Func<TSettings, IModifiableSetting<TValue>>> settingSelector)
        {
	        string propertyName = GetPropertyName(settingSelector);
			var expressionKey = GetCacheKeyName(settingSelector);
            if (!_cache.TryGetValue(expressionKey, out var cachedExpression))
            {
                cachedExpression = settingSelector.Compile();
                _cache[expressionKey] = cachedExpression;
            }
            var compiledExpression = (Func<TSettings, IModifiableSetting<TValue>>)cachedExpression;
            IModifiableSetting<TValue> settingInstance = compiledExpression(settingsConfiguration);
            return await settingInstance.GetValueAsync(id, propertyName);
        }

		/// <summary>
		/// Shared validation for the IModifiableSetting overloads: a null selector throws
		/// ArgumentNullException, and a non-member body throws InvalidOperationException.
		/// </summary>
		private static string GetPropertyName<TValue>(System.Linq.Expressions.Expression<Func<TSettings, IModifiableSetting<TValue>>> settingSelector)
		{
			if (settingSelector == null)
				throw new ArgumentNullException(nameof(settingSelector));

			if (settingSelector.Body is System.Linq.Expressions.MemberExpression memberSelectorExpression)
			{
				var property = memberSelectorExpression.Member as System.Reflection.PropertyInfo;
				return property.Name;
			}

			throw new InvalidOperationException("Selected element is not a setting property.");
		}

		/// <summary>
		/// Unlike the read paths, this compiles the selector on every call and never touches the
		/// delegate cache.
		/// </summary>
		public async Task SetValueAsync<TValue>(Guid id, System.Linq.Expressions.Expression<Func<TSettings, IModifiableSetting<TValue>>> settingSelector, TValue value)
        {
	        var propertyName = GetPropertyName(settingSelector);
            Func<TSettings, IModifiableSetting<TValue>> compiledExpression = settingSelector.Compile();
            IModifiableSetting<TValue> settingInstance = compiledExpression(settingsConfiguration);
            await settingInstance.SetValueAsync(id, propertyName, value);
        }

        /// <summary>
        /// Writes through an IWriteableSetting without an id, so the setting instance itself
        /// chooses which record it targets.
        /// </summary>
        public async Task SetValueAsync<TValue>(System.Linq.Expressions.Expression<Func<TSettings, IWriteableSetting<TValue>>> settingSelector, TValue value)
        {
            if (settingSelector == null)
                throw new ArgumentNullException(nameof(settingSelector));

            if (settingSelector.Body is System.Linq.Expressions.MemberExpression memberSelectorExpression)
            {
                var property = memberSelectorExpression.Member as System.Reflection.PropertyInfo;
                var propertyName = property.Name;
                Func<TSettings, IWriteableSetting<TValue>> compiledExpression = settingSelector.Compile();
                IWriteableSetting<TValue> settingInstance = compiledExpression(settingsConfiguration);
                await settingInstance.SetValueAsync(propertyName, value);
                return;
            }

            throw new InvalidOperationException("Selected element is not a setting property.");
        }

        /// <summary>
        /// Builds the delegate cache key from the concrete provider type name, further type text,
        /// the fixed tag IModifiableSetting and the selected member name. The tag keeps this key
        /// apart from the readable key for the same member.
        /// </summary>
        private string GetCacheKeyName<TValue>(System.Linq.Expressions.Expression<Func<TSettings, IModifiableSetting<TValue>>> expr)
        {
            var me = expr.Body as System.Linq.Expressions.MemberExpression; 
            return this.GetType().Name + ":" + typeof(TValue).GetType().FullName + ":" + typeof(TSettings).GetType().FullName + ":IModifiableSetting:" + me.Member.Name;
        }

        /// <summary>
        /// Same layout with the tag IReadableSetting, so the two overloads never share a cache
        /// entry for one member.
        /// </summary>
        private string GetCacheKeyName<TValue>(System.Linq.Expressions.Expression<Func<TSettings, IReadableSetting<TValue>>> expr)
        {
            var me = expr.Body as System.Linq.Expressions.MemberExpression;
            return this.GetType().Name + ":" + typeof(TValue).GetType().FullName + ":" + typeof(TSettings).GetType().FullName + ":IReadableSetting:" + me.Member.Name;
        }
    }
}
