/*
 * Share access levels None, Read and Full, backed by int and marked GenerateClientEnum; zero is
 * None.
 */
using Common.Attributes;
using Common.Enums;

namespace DomainModel.Entitites
{
    [GenerateClientEnum]
    public enum EShareAccessType : int
    {
        None = 0,
        Read = 1,
        Full = 2
    }
}
