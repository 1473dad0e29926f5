/*
 * Builds resource telemetry contracts either from values already extracted or from a raw telemetry
 * JSON string. The JSON-only overload deserialises the string into telemetry data rows and asks
 * the alarm, roll, pitch and yaw extractors for their values. It then delegates to the full
 * overload. That overload derives HasTelemetryData from whether the JSON string is non-empty, and
 * it reports an alarm only when telemetry data is present.
 */
using Common;
using DomainServices.Services.Telemetry.TelemetryDataExtension;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Interfaces.Resources;
using MiviZo.RestApi.Contracts.Resource;

namespace DomainServices.Services.Resources
{
    public class ResourceTelemetryContractCreator : IResourceTelemetryContractCreator
    {
        private readonly ITelemetryDataAlarm telemetryDataAlarm;
        private readonly ITelemetryDataRoll telemetryDataRoll;
        private readonly ITelemetryDataPitch telemetryDataPitch;
        private readonly ITelemetryDataYaw telemetryDataYaw;

        public ResourceTelemetryContractCreator(
            ITelemetryDataAlarm telemetryDataAlarm,
            ITelemetryDataRoll telemetryDataRoll,
            ITelemetryDataPitch telemetryDataPitch,
            ITelemetryDataYaw telemetryDataYaw)
        {
            this.telemetryDataAlarm = telemetryDataAlarm;
            this.telemetryDataRoll = telemetryDataRoll;
            this.telemetryDataPitch = telemetryDataPitch;
            this.telemetryDataYaw = telemetryDataYaw;
        }

        public ResourceTelemetryContract Create(
            string telemetryId,
            bool hasAlarmState,
            double? roll,
            double? pitch,
            double? yaw,
            string telemetryDataJson)
        {
            // A null or empty JSON string counts as having no telemetry data.
            var hasTelemetryData = GetHasTelemetryData(telemetryDataJson);

            // For example, hasAlarmState true with a null JSON string yields HasTelemetryData
            // false and HasAlarmState false. Roll, pitch and yaw are copied as given either way.
            return new ResourceTelemetryContract
            {
                TelemetryId = telemetryId,
                HasTelemetryData = hasTelemetryData,
                HasAlarmState = hasTelemetryData && hasAlarmState,
                Roll = roll,
                Pitch = pitch,
                Yaw = yaw
            };
        }

        public ResourceTelemetryContract Create(string telemetryId, string? telemetryDataJson)
        {
            var hasTelemetryData = GetHasTelemetryData(telemetryDataJson);

            // The extractors run only when the JSON is non-empty. The string is deserialised
            // separately for each of the four extractors.
            var alarmStateEvent = hasTelemetryData
                ? telemetryDataAlarm.GetValue(telemetryDataJson.ToObject<MiviZo.RestApi.Contracts.Resource.TelemetryDataRowRestApiContract[]>())
                : false;

            var roll = hasTelemetryData ? telemetryDataRoll.GetValue(telemetryDataJson.ToObject<MiviZo.RestApi.Contracts.Resource.TelemetryDataRowRestApiContract[]>()) : null;
            var pitch = hasTelemetryData ? telemetryDataPitch.GetValue(telemetryDataJson.ToObject<MiviZo.RestApi.Contracts.Resource.TelemetryDataRowRestApiContract[]>()) : null;
            var yaw = hasTelemetryData ? telemetryDataYaw.GetValue(telemetryDataJson.ToObject<MiviZo.RestApi.Contracts.Resource.TelemetryDataRowRestApiContract[]>()) : null;

            // A null alarm result becomes false. The JSON is passed on again, so the full overload
            // recomputes the presence flag from it.
            return Create(telemetryId, alarmStateEvent ?? false, roll, pitch, yaw, telemetryDataJson);
        }

        /// <summary>
        /// True for any non-empty string, including whitespace. Such input still reaches ToObject
        /// in the JSON-only overload.
        /// </summary>
        private bool GetHasTelemetryData(string telemetryDataJson)
        {
            return !string.IsNullOrEmpty(telemetryDataJson);
        }
    }
}
