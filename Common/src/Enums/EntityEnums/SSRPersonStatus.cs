/*
 * Person states, with Unknown at 1, then Walking and Unconscious.
 */
namespace Common.Enums.EntityEnums;
public enum SSRPersonStatus
{
	Unknown = 1,
	Walking = 2,
	Unconscious = 3
}
