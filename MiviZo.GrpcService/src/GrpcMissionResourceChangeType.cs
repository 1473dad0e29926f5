/*
 * Kinds of change to a mission resource, mapped to protobuf. Values 2 to 10 have no member, so
 * PositionChanged sits at 11.
 */
using System.ComponentModel.DataAnnotations;

namespace MiviZo.GrpcService
{
    public enum GrpcMissionResourceChangeType
    {
        [Google.Protobuf.Reflection.OriginalName("UndefinedMissionResourceChangeType")]
        UndefinedMissionResourceChangeType = 0,
        [Google.Protobuf.Reflection.OriginalName("Added")]
        Added = 1,
        [Google.Protobuf.Reflection.OriginalName("PositionChanged")]
        PositionChanged = 11,
    }
}
