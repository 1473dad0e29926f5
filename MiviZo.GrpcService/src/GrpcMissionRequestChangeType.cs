/*
 * Kinds of change carried by a mission request over gRPC. Each OriginalName matches its C# name,
 * so JSON output uses the same words.
 */
using System.ComponentModel.DataAnnotations;

namespace MiviZo.GrpcService
{
    public enum GrpcMissionRequestChangeType
    {
        /// <summary>
        /// Zero is the protobuf default, so a request whose change type was never set reads as
        /// Unknown instead of as a real change.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("Unknown")]
        Unknown = 0,
        [Google.Protobuf.Reflection.OriginalName("Created")]
        Created = 1,
        [Google.Protobuf.Reflection.OriginalName("Updated")]
        Updated = 2,
        [Google.Protobuf.Reflection.OriginalName("Deleted")]
        Deleted = 3,
        [Google.Protobuf.Reflection.OriginalName("TakenOver")]
        TakenOver = 4,
        [Google.Protobuf.Reflection.OriginalName("Locked")]
        Locked = 5,
        [Google.Protobuf.Reflection.OriginalName("UnLocked")]
        UnLocked = 6,
        [Google.Protobuf.Reflection.OriginalName("DeclineEls")]
        DeclineEls = 7,
    }
}
