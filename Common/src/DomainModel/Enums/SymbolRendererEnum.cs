/*
 * Codes 0 to 8 for symbol renderers; Default is 0, the value an uninitialised field of this type
 * holds.
 */
using Common.Attributes;

namespace DomainModel.Enums
{
	[GenerateClientEnum]
	public enum SymbolRendererEnum
	{
		Default = 0,

		DiamondSymbol = 1,

		HazardSymbol = 2,

		PersonSymbol = 3,

		PoliceSymbol = 4,

		RadioactiveSymbol = 5,

		SectorSymbol = 6,

		MarkerSymbol = 7,
		Rfc2525 = 8
	}
}
