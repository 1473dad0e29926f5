/*
 * Lists resource service kinds with fixed values 1 to 6.
 */
namespace MiviZo.RestApi.Contracts.Resource
{
    public enum RestApiResourceServicesEnum
    {
        Fire = 1, 
        Usar = 2, 
        EMS = 3, 
        Police = 4, 
        Army = 5, 
        Other = 6
    }
}
