/*
 * Serializable picture record pairing a numeric id and a Guid with a name and raw image bytes.
 */
using System;

namespace DomainServices.DTO.Missions
{
    [Serializable]
    public class PictureDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public Guid Guid { get; set; }
        public byte[] Image { get; set; }
    }
}
