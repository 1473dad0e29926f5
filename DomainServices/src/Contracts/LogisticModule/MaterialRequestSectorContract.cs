/*
 * Holds a sector's name, optional map coordinates and address, and the receiver's name and phone
 * number.
 */
using System;

namespace Contracts.LogisticModule
{
    public class MaterialRequestSectorContract
    {
        public Guid Id { get; set; }
        public string SectorName { get; set; }

        public double? MapLongitude { get; set; }
        public double? MapLatitude { get; set; }
        public string MapAddress { get; set; }

        public string ReceiverName { get; set; }
        public string ReceiverPhoneNumber { get; set; }
    }
}
