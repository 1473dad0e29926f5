using MiviZo.Services.Mail.Exchange.Services;
using Microsoft.Extensions.DependencyInjection;

namespace MiviZo.Services.Mail.Exchange;

public static class ExchangeServiceConfiguration
{
    /// <summary>
    /// Registers the Exchange mail services. All are scoped, so within one request or job run the
    /// connection, the service and the controllers share one IExchangeAppAuth with its settings.
    /// </summary>
    public static void AddExchangeServices(this IServiceCollection services)
    {
        services.AddScoped<CxTokenCacheFactory>();
        services.AddScoped<IExchangeAppAuth, ExchangeAppAuth>();
        services.AddScoped<IEwsConnection, EwsConnection>();
        services.AddScoped<ICxExchangeService, CxExchangeService>();
    }
}
