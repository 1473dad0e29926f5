/*
 * Copies public property values from one entity to another by reflection, leaving out properties
 * marked with a chosen ignore attribute. The clone-type overload maps CloneTypeEnum values to
 * TemplateIgnoreCloneAttribute or TakeoverIgnoreCloneAttribute, then calls the attribute-based
 * overload. That overload collects the properties, creates the target when none is given and
 * assigns each writable property. Copies are shallow: reference-typed values such as collections
 * are assigned, not duplicated, so source and result share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Common.Attributes;
using Common.Enums;
using Framework.DataAccess.Entities;

namespace Common
{
    public static class EntityCloningHelper
    {
        public static TEntity Clone<TEntity, TAttribute>(TEntity source, TEntity target = null, Expression<Func<TAttribute, bool>> expression = null)
            where TEntity : class, IEntity
            where TAttribute : Attribute
        {
            ValidateSourceObject(source);

            // Creating a new target needs a public parameterless constructor, because
            // Activator.CreateInstance<TEntity> throws otherwise.
            var result = target == null ? Activator.CreateInstance<TEntity>() : target;

            // Properties come from the runtime type of source, not from TEntity.
            Type sourceType = source.GetType();

            IList<PropertyInfo> properties = expression != null ? GetObjectProperties<TAttribute>(sourceType, expression) : GetObjectProperties<TAttribute>(sourceType);

            foreach (var pi in properties)
            {
                // Read-only properties are skipped, so the target keeps its own values for them.
                if (!pi.CanWrite)
                {
                    continue;
                }
                var value = pi.GetValue(source);
                pi.SetValue(result, value);
            }

            return result;
        }

        public static TEntity Clone<TEntity>(CloneTypeEnum cloneType, TEntity source, TEntity target = null)
            where TEntity : class, IEntity
        {
            // Copies into new rows (a template, a mission or simulation from one, their items) skip
            // what a template skips; Copy onto an existing row keeps its identity as a takeover does.
            // Unknown clone types return null rather than throwing.
            return cloneType switch
            {
                CloneTypeEnum.Template or CloneTypeEnum.Total or CloneTypeEnum.Mission or CloneTypeEnum.Simulation or CloneTypeEnum.Deep => Clone<TEntity, TemplateIgnoreCloneAttribute>(source, target),
                CloneTypeEnum.Takeover or CloneTypeEnum.Copy => Clone<TEntity, TakeoverIgnoreCloneAttribute>(source, target),
                _ => null
            };
        }

        private static void ValidateSourceObject(object source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
        }

        private static IList<PropertyInfo> GetObjectProperties<TAttribute>(Type sourceType, Expression<Func<TAttribute, bool>> expression)
            where TAttribute : Attribute
        {
            // Unmarked properties are always copied. A marked property is copied only when the
            // predicate returns true for its attribute instance, which lets the predicate bring
            // back some marked properties.
            var result = new List<PropertyInfo>();

            var properties = sourceType.GetProperties();

            foreach (var property in properties)
            {
                var attribute = property.GetCustomAttribute<TAttribute>();

                if (attribute == null)
                {
                    result.Add(property);
                    continue;
                }

                // The expression is compiled again for each marked property.
                if (expression.Compile().Invoke(attribute))
                {
                    result.Add(property);
                }
            }

            return result;
        }

        private static IList<PropertyInfo> GetObjectProperties<TAttribute>(Type sourceType)
            where TAttribute : Attribute
        {
            // Without a predicate, every property carrying the attribute is left out.
            return sourceType.GetProperties()
                .Where(x => x.GetCustomAttribute<TAttribute>() == null)
                .ToList();
        }
    }
}
