/*
 * States a mission can be in, mapped to protobuf. Values run from 0 to 12 with no gaps, and each
 * OriginalName is the same as its C# name. The integers are the values on the wire, so reordering
 * or renumbering members changes how missions that are already encoded, and other peers, read
 * their state.
 */
using System.ComponentModel.DataAnnotations;

namespace MiviZo.GrpcService
{
    public enum MissionStateEnum
    {
        /// <summary>
        /// Zero is the protobuf default, so a mission whose state was never set arrives as
        /// UndefinedMissionState and not as Active.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("UndefinedMissionState")]
        UndefinedMissionState = 0,
        [Google.Protobuf.Reflection.OriginalName("Active")]
        Active = 1,
        [Google.Protobuf.Reflection.OriginalName("Alarmed")]
        Alarmed = 2,
        [Google.Protobuf.Reflection.OriginalName("Dispatched")]
        Dispatched = 3,
        [Google.Protobuf.Reflection.OriginalName("Planned")]
        Planned = 4,
        [Google.Protobuf.Reflection.OriginalName("Inspected")]
        Inspected = 5,
        [Google.Protobuf.Reflection.OriginalName("Finished")]
        Finished = 6,
        [Google.Protobuf.Reflection.OriginalName("Cancelled")]
        Cancelled = 7,
        [Google.Protobuf.Reflection.OriginalName("Accepted")]
        Accepted = 8,
        [Google.Protobuf.Reflection.OriginalName("Declined")]
        Declined = 9,
        [Google.Protobuf.Reflection.OriginalName("Shared")]
        Shared = 10,
        [Google.Protobuf.Reflection.OriginalName("InProgress")]
        InProgress = 11,
        [Google.Protobuf.Reflection.OriginalName("Provisional")]
        Provisional = 12,
    }
}
