/*
 * Carries rescue capacity figures for a landmark object: temporary capacity changes at three
 * levels plus an involved level, counts for sitting, lying and wheelchair, and an optional care
 * level.
 */
using Common.Enums.EntityEnums;
using System;

namespace MiviZo.RestApi.Contracts.ObjectManagement
{
    public class LandmarkObjectRescueRestApiContract
    {
        public Guid? LandmarkObjectId { get; set; }
        public string LandmarkObjectExternalId { get; set; }
        public Guid? Id { get; set; }
        /// <summary>
        /// The counts are plain ints with no Range attribute, so negative values pass.
        /// </summary>
        public int TemporaryCapacityChangeFirstLevel { get; set; }
        public int TemporaryCapacityChangeSecondLevel { get; set; }
        public int TemporaryCapacityChangeThirdLevel { get; set; }
        public int TemporaryCapacityChangeInvolvedLevel { get; set; }
        public int Sitting { get; set; }
        public int Lying { get; set; }
        public int Wheelchair { get; set; }
        public LandmarkObjectRescueCareLevelEnum? CareLevel { get; set; }
    }
}
