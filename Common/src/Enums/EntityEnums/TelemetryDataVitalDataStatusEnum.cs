/*
 * Three telemetry vital-data status values, numbered 1 to 3.
 */
namespace Common.Enums.EntityEnums
{
	public enum TelemetryDataVitalDataStatusEnum
	{
		Status1 =1,
		Status2 =2,
		Status3 =3
	}
}
