/*
 * Categories of mission, mapped to protobuf. The value 2 has no member, so Simulation follows
 * Mission at 3, and the three template kinds take 5 to 7.
 */
using System.ComponentModel.DataAnnotations;

namespace MiviZo.GrpcService
{
    public enum MissionCategoryEnum
    {
        /// <summary>
        /// Zero is the protobuf default, so a mission whose category was never set reads as
        /// UndefinedMissionCategory.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("UndefinedMissionCategory")]
        UndefinedMissionCategory = 0,
        [Google.Protobuf.Reflection.OriginalName("Mission")]
        Mission = 1,
        [Google.Protobuf.Reflection.OriginalName("Simulation")]
        Simulation = 3,
        [Google.Protobuf.Reflection.OriginalName("Els")]
        Els = 4,
        [Google.Protobuf.Reflection.OriginalName("MissionTemplate")]
        MissionTemplate = 5,
        [Google.Protobuf.Reflection.OriginalName("OrganogramTemplate")]
        OrganogramTemplate = 6,
        [Google.Protobuf.Reflection.OriginalName("SimulationTemplate")]
        SimulationTemplate = 7,
    }
}
