/*
 * Kinds of ELS mission, mapped to protobuf. OriginalName gives each proto spelling, for example
 * PolBao appears as "POL_BAO" in protobuf JSON.
 */
using System.ComponentModel.DataAnnotations;

namespace MiviZo.GrpcService
{
    public enum ElsMissionTypeEnum
    {
        [Google.Protobuf.Reflection.OriginalName("Default")]
        Default = 0,
        [Google.Protobuf.Reflection.OriginalName("Distribution")]
        Distribution = 1,
        [Google.Protobuf.Reflection.OriginalName("Delegation")]
        Delegation = 2,
        [Google.Protobuf.Reflection.OriginalName("POL_BAO")]
        PolBao = 3,
    }
}
