/*
 * Defines two enums: five tree kinds and seventeen tree object kinds, each numbered from 1 without
 * gaps.
 */
namespace Common.Enums.EntityEnums
{
	public enum TreeType
	{
		Objects=1,
		Web=2,
		Gis=3,
		User=4,
		ShapeFiles=5
	}
	public enum TreeObjectType
	{
		Area=1,
		Drawing=2,
		Highlight=3,
		Text=4,
		Pictures=5,
		Symbols=6,
		MSG=7,
		Organogram=8,
		Resource=9,
		GPSResource=10,
		Victim=11,
		Hospital=12,
		AvailableResource=13,
		StagingResource=14,
		MissionResource=15,
		Missions=16,
		Telematics = 17
	}
}
