/*
 * Holds either a map id or an error message key. Each constructor sets one of them and clears the
 * other, so a caller can test MapId for a value.
 */
using System;

namespace DomainServices.Contracts.Maps
{
    public class FirstAvailableMapContract
    {
        public Guid? MapId { get; set; }

        public string ErrorMessageKey { get; set; }

        public FirstAvailableMapContract(Guid mapId)
        {
            MapId = mapId;
            ErrorMessageKey = null;
        }

        public FirstAvailableMapContract(string errorMessageKey)
        {
            ErrorMessageKey = errorMessageKey;
            MapId = null;
        }
    }
}
