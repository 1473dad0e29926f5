/*
 * Carries the editable subset of a message's fields. The three flags are nullable here, so a
 * request can leave any of them unset rather than sending false.
 */
using MiviZo.RestApi.Contracts.Base;
using System;

namespace MiviZo.RestApi.Contracts.Message
{
    public class MessageUpdateRestApiContract : BaseRestApiContract
    {
        public bool? IsPressRelease { get; set; }
        public bool? IsSituationReport { get; set; }
        public bool? IsNewsMessage { get; set; }
        public double? MapLatitude { get; set; }
        public double? MapLongitude { get; set; }
        public string MapAddress { get; set; }
        public Guid[] FavouriteForRoleIds { get; set; }
    }
}
