namespace Common.Attributes.Dependency
{
    /// <summary>
    /// The lifetime of a registration named by ServiceDependencyAttribute.
    /// </summary>
    public enum Lifetime
    {
        Singleton = 1,
    }
}
