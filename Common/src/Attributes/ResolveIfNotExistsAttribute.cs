/*
 * Tags a property, at most once and without inheritance, with a ResolveTypeEnum kind read back
 * through ResolveType.
 */
using Enums;

namespace Attributes
{
    using System;

    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public class ResolveIfNotExistsAttribute : Attribute
    {
        public ResolveIfNotExistsAttribute(ResolveTypeEnum resolveType) => ResolveType = resolveType;

        public ResolveTypeEnum ResolveType { get; }
    }
}
