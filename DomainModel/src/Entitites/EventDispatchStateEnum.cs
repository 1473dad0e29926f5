/*
 * Event dispatch states; zero, the default for an unset value, is Pending.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;

namespace DomainModel.Entitites
{
    public enum EventDispatchStateEnum
    {
        Pending = 0,
        Dispatched = 1
    }
}
