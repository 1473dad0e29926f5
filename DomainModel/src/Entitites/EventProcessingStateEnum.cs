/*
 * Processing states of an event; here zero, the default, is Processing, not Pending as in the
 * dispatch enum.
 */
using Common.Attributes;

namespace DomainModel.Entitites
{
    public enum EventProcessingStateEnum
    {
        Processing = 0,
        Pending = 1
    }
}
