/*
 * Returns the database name of the SecurityEntitiesContext, asking the injected provider for the
 * context on each Get call.
 */
using Common.Interfaces;

using DomainModel;
using Framework.DataAccess.DataContext;

namespace Services.CommonServices;

public class CurrentDatabaseNameProviderService : ICurrentDatabaseNameProviderService
{
    private readonly IDataContextProvider<SecurityEntitiesContext> dataContextProvider;
    public CurrentDatabaseNameProviderService
    (
        IDataContextProvider<SecurityEntitiesContext> dataContextProvider
    )
    {
        this.dataContextProvider = dataContextProvider;
    }

    public string Get()
    {
        return dataContextProvider.Get().GetDatabaseName();
    }
}
