/*
 * Service kinds numbered 1 to 4, with no name assigned to 0.
 */
namespace Common.Enums.EntityEnums;

	public enum ServiceTypeEnum
	{
		EmailService = 1,
		IPRSVC = 2,
		SyncService = 3,
		Lardis = 4,
	}
