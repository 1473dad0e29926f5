/*
 * Holds a resource's health status next to two threshold values; the constructor sets nothing.
 */
using Common.Enums.EntityEnums;
namespace DomainServices.Dto.Mission.Resources
{
    public class MissionResourceActivityStatusDto
    {
        public ResourceHealthStatusEnum? ResourceHealthStatus { get; set; }

        public double FirstTreshold { get; set; }
        public double SecondTreshold { get; set; }

        public MissionResourceActivityStatusDto()
        {
        }
    }
}
