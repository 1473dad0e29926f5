/*
 * API agent licence entry: the base agent fields plus read and write permissions.
 */
namespace MiviZo.RestApi.Contracts.License
{
    public class BranemexApiAgentRestApiContract : BranemexAgentRestApiContract
    {
        public bool CanRead { get; set; }
        public bool CanWrite { get; set; }
    }
}
