/*
 * Latitude and longitude point whose ranges are checked by data-annotation validation.
 */
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapPositionRestApiContract
{
    [Range(-90, 90)]
    public double Latitude { get; set; }

    [Range(-180, 180)]
    public double Longitude { get; set; }
}
