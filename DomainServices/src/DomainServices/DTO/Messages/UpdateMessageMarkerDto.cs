/*
 * Carries a marker update for a message; unlike MessageMarkerDto, the address and coordinates may
 * be null.
 */
using DomainServices.Interfaces.Dto;

namespace DomainServices.Dto.Messages
{
    public class UpdateMessageMarkerDto : IUpdateMapObjectMarkerDto
    {
        public Guid Id { get; set; }

        public string? MapAddress { get; set; }

        public double? MapLongitude { get; set; }

        public double? MapLatitude { get; set; }

        public double MarkerRotationAngle { get; set; }

        public string? Links { get; set; }
    }
}
