/*
 * Dispersion figure on the map: its vertex arrays, the parameters it was built from, an analysis
 * flag and an angle.
 */
namespace MiviZo.RestApi.Contracts.Maps;

public class MapDispersionRestApiContract : BaseMapElementRestApiContract
{
    public double[][][] Vertices { get; set; } = null!;

    public MapDispersionAttributesRestApiContract Arguments { get; set; } = null!;

    public bool Analysis { get; set; }

    public double Angle { get; set; }
}
