/*
 * Maps a display colour for each FMS status to and from the ResourcesFmsColors entity. A
 * status-only constructor gives defaults of white (#FFFFFF) and inactive.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Resources
{
    public class ResourcesFmsColorsContract
    {
        public EnumContract<FMSResourceStatusEnum> FmsStatus { get; set; }

        public string? ColorHex { get; set; } = null;

        public bool IsActive { get; set; }

        /// <summary>
        /// Reads FmsStatus.Value, so FmsStatus must be set first. The parameterless constructor
        /// leaves it null, and this call would then throw.
        /// </summary>
        public ResourcesFmsColors GetEntity()
        {
            return new ResourcesFmsColors
            {
                FmsStatus = FmsStatus.Value,
                ColorHex = ColorHex,
                IsActive = IsActive,
            };
        }

        public ResourcesFmsColorsContract(ResourcesFmsColors color)
        {
            FmsStatus = new EnumContract<FMSResourceStatusEnum>(color.FmsStatus);
            ColorHex = color.ColorHex;
            IsActive = color.IsActive;
        }

        public ResourcesFmsColorsContract(FMSResourceStatusEnum fmsStatus)
        {
            FmsStatus = new EnumContract<FMSResourceStatusEnum>(fmsStatus);
            ColorHex = "#FFFFFF";
            IsActive = false;
        }

        public ResourcesFmsColorsContract() { }
    }
}
