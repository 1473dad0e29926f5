using Autofac;
using Autofac.Builder;
using Autofac.Core;

namespace Common.Extensions;

/// <summary>
/// Extension metódy pre ContainerBuilder
/// </summary>
public static class ContainerBuilderExtensions
{
    /// <summary>
    /// Registrácia scoped factory pre službu rozlišovanú kľúčom
    /// </summary>
    /// <typeparam name="TService">Typ služby</typeparam>
    /// <typeparam name="TKey">Typ kľúča</typeparam>
    /// <param name="builder">Container builder</param>
    /// <returns>Builder pre fluent syntax</returns>
    public static ScopedKeyedFactoryBuilder<TService, TKey> RegisterScopedServiceFactory<TService, TKey>(this ContainerBuilder builder)
    {
        // The builder keeps a reference to the container builder. Keys added later through
        // WithConcrete still reach the registered factory.
        var factoryBuilder = new ScopedKeyedFactoryBuilder<TService, TKey>(builder);
        // TService resolves through Factory on every request. The concrete implementations
        // themselves are scoped per lifetime, so each key yields its own instance within a scope.
        builder.Register<TService>(factoryBuilder.Factory)
            .As<TService>()
            .InstancePerDependency();
        return factoryBuilder;
    }
}

/// <summary>
/// Base kľúčové factory builder
/// </summary>
/// <typeparam name="TService">Typ služby</typeparam>
/// <typeparam name="TKey">Typ kľúča</typeparam>
public abstract class KeyedFactoryBuilder<TService, TKey>
{
    /// <summary>
    /// Container builder
    /// </summary>
    protected ContainerBuilder builder;

    /// <summary>
    /// Dictionary, kde kľúčom je typ kľúča a hodnotou je typ služby
    /// </summary>
    private Dictionary<TKey, Type> dictionary = new Dictionary<TKey, Type>();

    /// <summary>
    /// Typ pre nenašlu key registráciu
    /// </summary>
    private Type notFoundType = null!;

    /// <summary>
    /// Konštruktor použite na vytvorenie nového KeyedFactoryBuilder
    /// </summary>
    /// <param name="builder">Container builder pre zaregistrovanie podriadností</param>
    public KeyedFactoryBuilder(ContainerBuilder builder)
    {
        this.builder = builder;
    }

    /// <summary>
    /// Registrácia služby s kľúčom
    /// </summary>
    /// <typeparam name="TImpl">Konkrétný typ služby odvodený od <typeparamref name="TService"/></typeparam>
    /// <param name="key">Kľúč služby</param>
    /// <returns>Builder pre fluent syntax</returns>
    public KeyedFactoryBuilder<TService, TKey> WithConcrete<TImpl>(TKey key) where TImpl : TService
    {
        // Dictionary.Add throws ArgumentException on a duplicate key. Each key can therefore be
        // registered once only.
        dictionary.Add(key, typeof(TImpl));
        // The implementation is also registered as itself, so Factory can resolve it by its
        // concrete type.
        RegisterType<TImpl>();
        return this;
    }

    /// <summary>
    /// Nastavuje defaultnú službu ktorá sa vráti pre nezaregistrované kľúče
    /// </summary>
    /// <typeparam name="TImpl">Typ default služby</typeparam>
    /// <returns>Builder pre fluent syntax</returns>
    public KeyedFactoryBuilder<TService, TKey> WithDefaultNotFound<TImpl>() where TImpl : TService
    {
        // Calling this again replaces the earlier fallback type. The earlier registration stays in
        // the container.
        notFoundType = typeof(TImpl);
        RegisterType<TImpl>();
        return this;
    }

    /// <summary>
    /// Factory metóda
    /// </summary>
    /// <param name="ctx">Autofac component context</param>
    /// <param name="parameters">Parametre, očakáva prvý parameter s service kľúčom</param>
    /// <returns>Instancia služby</returns>
    /// <exception cref="DependencyResolutionException">Ak sa nenašiel typ so zadaným kľúčom a nebol nastavený default typ</exception>
    public TService Factory(IComponentContext ctx, IEnumerable<Parameter> parameters)
    {
        //First parameter indicates the servicekey; default notfound service.
        TKey key = parameters.TypedAs<TKey>();

        // The key must arrive as a typed parameter of type TKey.
        if (dictionary.TryGetValue(key, out Type configurationType))
        {
            return (TService)ctx.Resolve(configurationType);
        }
        // Unknown keys fall back to the default type when one was set.
        if (notFoundType != null)
        {
            return (TService)ctx.Resolve(notFoundType);
        }
        // Reached only when the key is unknown and no default type was set.
        throw new DependencyResolutionException($"Cannot resolve type: {key}");
    }

    /// <summary>
    /// Registrácia typu v buildri
    /// </summary>
    /// <typeparam name="TImpl">Typ pre registráciu</typeparam>
    public abstract void RegisterType<TImpl>() where TImpl : TService;
}

/// <summary>
/// Scoped kľúčový factory builder
/// </summary>
/// <typeparam name="TService">Typ služby</typeparam>
/// <typeparam name="TKey">Typ kľúča</typeparam>
public class ScopedKeyedFactoryBuilder<TService, TKey> : KeyedFactoryBuilder<TService, TKey>
{
    /// <summary>
    /// Konštruktor použite na vytvorenie novej ScopedKeyedFactoryBuilder
    /// </summary>
    /// <param name="builder">Container builder pre zaregistrovanie podriadností</param>
    public ScopedKeyedFactoryBuilder(ContainerBuilder builder) : base(builder)
    {
    }

    /// <summary>
    /// Registrácia typu v buildri
    /// </summary>
    /// <typeparam name="TImpl">Typ pre registráciu</typeparam>
    public override void RegisterType<TImpl>()
    {
        // Implementations are registered as themselves with one instance per lifetime scope.
        builder.RegisterType<TImpl>()
            .AsSelf()
            .InstancePerLifetimeScope();
    }
}
