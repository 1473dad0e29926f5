/*
 * Optional text attributes for an active map symbol, grouped as identifying numbers, free text,
 * colour-keyed numbers and options, and a label. Every field is a nullable string, so numeric
 * values also travel as text and any of them may be absent.
 */
namespace MiviZo.RestApi.Contracts.Maps;

public class MapActiveSymbolAdditionalDataRestApiContract
{
    public string? HazardNo { get; set; }

    public string? SubstanceNo { get; set; }

    public string? FreeText { get; set; }

    public string? GreenNumber { get; set; }

    public string? RedNumber { get; set; }

    public string? YellowNumber { get; set; }

    public string? Activity { get; set; }

    public string? Contents { get; set; }

    public string? TransportIndex { get; set; }

    public string? Label { get; set; }

    public string? BlueOption { get; set; }

    public string? RedOption { get; set; }

    public string? WhiteOption { get; set; }

    public string? YellowOption { get; set; }
}
