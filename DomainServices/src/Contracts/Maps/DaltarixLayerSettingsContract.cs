/*
 * Converts Daltarix layer settings between the entity and this contract: implicitly from the
 * entity, and only explicitly back to it.
 */
using DomainModel.Entitites.Maps;
using System;

namespace Contracts.Maps
{
    public class DaltarixLayerSettingsContract
    {
        public int RemainingLicenseCount { get; set; }
        public int Radius { get; set; }
        public bool LastConnectionAttemptSucceeded { get; set; }
        public bool ShowRadiusOnMap { get; set; }
        public DateTime? DateUpdated { get; set; }

        /// <summary>
        /// The entity's DateModified becomes DateUpdated. ShowRadiusOnMap is not set here, so it
        /// stays false.
        /// </summary>
        public static implicit operator DaltarixLayerSettingsContract(DaltarixLayerSettings settings)
        {
            return new DaltarixLayerSettingsContract()
            {
                RemainingLicenseCount = settings.RemainingLicenseCount,
                Radius = settings.Radius,
                LastConnectionAttemptSucceeded = settings.LastConnectionAttemptSucceeded,
                DateUpdated = settings.DateModified,
            };
        }

        /// <summary>
        /// Only the license count, radius and last connection result are written back. DateUpdated
        /// and ShowRadiusOnMap do not reach the entity.
        /// </summary>
        public static explicit operator DaltarixLayerSettings(DaltarixLayerSettingsContract settings)
        {
            return new DaltarixLayerSettings()
            {
                RemainingLicenseCount = settings.RemainingLicenseCount,
                Radius = settings.Radius,
                LastConnectionAttemptSucceeded = settings.LastConnectionAttemptSucceeded
            };
        }
    }
}
