/*
 * Base for connectivity-checker strategies that holds a synchronization Rabbit provider;
 * subclasses implement CheckConnectivity and can use CheckConnectionToRabbit to ask the provider
 * whether its Rabbit connection is currently available.
 */
using DomainServices.Interfaces.Synchronization.Internal.ConnectivityCheckerStrategies;
using DomainServices.Interfaces.Synchronization.Internal;

namespace DomainServices.Services.Synchronization.Internal;

public abstract class BaseSynchronizationConnectivityCheckerStrategy : IConnectivityCheckerStrategy
{
     private readonly ISynchronizationRabbitProvider synchronizationRabbitProvider;

     protected BaseSynchronizationConnectivityCheckerStrategy(ISynchronizationRabbitProvider synchronizationRabbitProvider) =>
          this.synchronizationRabbitProvider = synchronizationRabbitProvider;

     protected bool CheckConnectionToRabbit()
     {
          return synchronizationRabbitProvider.IsRabbitConnectionAvailable();
     }
     /// <summary>
     /// Each concrete strategy defines its own check.
     /// </summary>
     public abstract Task CheckConnectivity();
}
