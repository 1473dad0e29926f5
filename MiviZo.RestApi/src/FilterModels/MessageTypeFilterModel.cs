/*
 * Carries one optional name criterion for message-type queries.
 */
namespace MiviZo.RestApi.FilterModels
{
    public class MessageTypeFilterModel()
    {
        public string? Name { get; set; }
    }
}
