/*
 * A single checklist entry carrying only an optional name.
 */
namespace MiviZo.RestApi.Contracts.Dictionary;

public class CheckListItemRestApiContract
{
    public string? Name { get; set; }
}
