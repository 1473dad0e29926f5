/*
 * Video stream link with a required name and a required URL, plus a camera-switching flag, on top
 * of the inherited Id.
 */
using MiviZo.RestApi.Contracts.Base;
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.Dictionary;

public class VideoStreamUrlRestApiContract : BaseRestApiContract
{
    [Required]
    public string Name { get; set; } = null!;

    [Required]
    public string Url { get; set; } = null!;

    /// <summary>
    /// Camera switching capability
    /// </summary>
    public bool CanSwitchCamera { get; set; }
}
