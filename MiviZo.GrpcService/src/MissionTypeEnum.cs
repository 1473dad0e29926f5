/*
 * Types of mission, mapped to protobuf, with values from 0 to 9 and no gaps. OriginalName keeps
 * the proto spelling wherever it differs from the C# name.
 */
using System.ComponentModel.DataAnnotations;

namespace MiviZo.GrpcService
{
    public enum MissionTypeEnum
    {
        /// <summary>
        /// Zero is what an unset protobuf field reads as, so a missing type becomes
        /// UndefinedMissionType.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("UndefinedMissionType")]
        UndefinedMissionType = 0,
        [Google.Protobuf.Reflection.OriginalName("Standard")]
        Standard = 1,
        [Google.Protobuf.Reflection.OriginalName("SpecialOperation")]
        SpecialOperation = 2,
        [Google.Protobuf.Reflection.OriginalName("Fire")]
        Fire = 3,
        [Google.Protobuf.Reflection.OriginalName("Technical")]
        Technical = 4,
        [Google.Protobuf.Reflection.OriginalName("Hazmat")]
        Hazmat = 5,
        /// <summary>
        /// The C# name Ems differs from the proto spelling only in casing, and JSON carries "EMS".
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("EMS")]
        Ems = 6,
        [Google.Protobuf.Reflection.OriginalName("Other")]
        Other = 7,
        [Google.Protobuf.Reflection.OriginalName("Training")]
        Training = 8,
        [Google.Protobuf.Reflection.OriginalName("Import")]
        Import = 9,
    }
}
