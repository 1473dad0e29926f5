/*
 * Describes a named video stream URL with an external ID and a camera-switch flag, and defines
 * equality over its content.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
    [Table("VideoStreamUrl")]
    public class VideoStreamUrl : DictionaryItem, IExternalIdEntity, IEquatable<VideoStreamUrl>
    {
        public string Url { get; set; }
        [StringLength(250)]
        public string ExternalId { get; set; }

        /// <summary>
        /// Může jít automaticky měnit kameru?
        /// </summary>
        public bool CanSwitchCamera { get; set; }

        public bool Equals(VideoStreamUrl? other)
        {
            if (other == null)
            {
                return false;
            }

            // Only Url, Name and CanSwitchCamera are compared, so two entries with different Id or
            // ExternalId but the same content count as equal.
            return other.Url == Url && other.Name == Name && other.CanSwitchCamera == CanSwitchCamera;
        }
    }
}
