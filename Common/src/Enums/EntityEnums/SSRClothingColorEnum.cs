/*
 * Clothing colors, with Unknown at 1 and named colors from 2 to 11.
 */
namespace Common.Enums.EntityEnums;

public enum SSRClothingColorEnum
	{
		Unknown = 1,
		Red = 2,
		Green = 3,
		Blue =4,
		Yellow = 5,
		Orange = 6,
		Pink = 7,
		Purple = 8,
		Brown = 9,
		Black = 10,
		White = 11
	}
