/*
 * Builds the JSON body for a tub search from stored mission resource data. GetContract
 * deserializes the stored JSON array strings for ages, clothing colours and person statuses. It
 * turns each enum value into its description string, so the service receives text rather than
 * numbers. The count, time and mission resource id are copied unchanged, and weather also becomes
 * its description.
 */
using System;
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using System.Linq;

namespace MiviZo.SmartSenseRescueClient
{
    public class TubSearchContract
    {
        public Guid MissionResourceId { get; set; }        
        public int Persons { get; set; }
        public int[] Ages { get; set; }
        public string[] ClothingColor { get; set; }
        /// <summary>
        /// Nullable, and copied directly from the stored data, so a missing time stays null in the
        /// request.
        /// </summary>
        public DateTime? DayTime { get; set; }        
        public string Weather { get; set; }
        public string[] PersonStatus { get; set; }


        /// <summary>
        /// The ages keep their numeric form, while the clothing colours and person statuses are
        /// mapped element by element to description strings.
        /// </summary>
        public static TubSearchContract GetContract(MissionResourceSSRData data)
        {
            return new TubSearchContract()
            {
                Persons = data.PersonCount,
                Ages = JsonArrayHelper<int>.Deserialize(data.PersonAges),
                ClothingColor = JsonArrayHelper<SSRClothingColorEnum>.Deserialize(data.ClothingColors).Select(x => x.GetDescription()).ToArray(),
                DayTime = data.DayTime,
                MissionResourceId = data.MissionResourceId,
                PersonStatus = JsonArrayHelper<SSRPersonStatus>.Deserialize(data.PersonStatus).Select(x => x.GetDescription()).ToArray(),
                Weather = data.Weather.GetDescription()
            };
        }
    }
}
