/*
 * Basemap reference extended with a visibility flag.
 */
namespace MiviZo.RestApi.Contracts.Maps.Layer;

public class BasemapJsonContract : BasemapContract
{
    public bool Visible { get; set; }
}
