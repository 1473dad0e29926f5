/*
 * Extends the landmark object input with a system type and exposes the inherited Status wrapped as
 * an enum contract, rebuilt on each read.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.ObjectManagement
{
    public class LandmarkObjectEditContract : LandmarkObjectInputContract
    {
        public EnumContract<LandmarkObjectStatusEnum> StatusEnumContract => new EnumContract<LandmarkObjectStatusEnum>(Status);
        public SystemLandmarkObjectTypeEnum? SystemType { get; set; }
    }
}
