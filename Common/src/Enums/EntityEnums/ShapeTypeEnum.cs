using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Defines the geometric shape types available for map annotations.
	/// </summary>
	[GenerateClientEnumAttribute]
	public enum ShapeTypeEnum
	{
		/// <summary>
		/// Generated for clients. Values start at 1.
		/// </summary>
		Square = 1,
		FreePolygon = 2,
		Ellipse = 3
	}
}
