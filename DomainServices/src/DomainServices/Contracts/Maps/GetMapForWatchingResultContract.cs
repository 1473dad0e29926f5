/*
 * Pairs the stream access status of a watch request with a map state.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Maps.State;

namespace DomainServices.Contracts.Maps
{
    public class GetMapForWatchingResultContract
    {
        public MapStreamAccessStatus Result { get; set; }

        public GetMapStateContract MapState { get; set; }
    }
}
