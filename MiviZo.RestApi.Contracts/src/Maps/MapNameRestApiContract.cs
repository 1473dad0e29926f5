/*
 * Carries only an optional map name.
 */
namespace MiviZo.RestApi.Contracts.Maps;

public class MapNameRestApiContract
{
    public string? Name { get; set; }
}
