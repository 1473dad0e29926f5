using System;

namespace Common.Attributes.Dependency
{
    /// <summary>
    /// Names the interface a class is registered under and the lifetime of that registration.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ServiceDependencyAttribute : Attribute
    {
        public Type InterfaceType { get; }

        public Lifetime LifeTime { get; }

        public ServiceDependencyAttribute(Type interfaceType, Lifetime lifeTime)
        {
            InterfaceType = interfaceType;
            LifeTime = lifeTime;
        }
    }
}
