/*
 * User kinds numbered 1 to 50, with 2 to 4 unassigned. Values 1 and 5 to 12 carry translation
 * keys; 13 onward carry none. The enum is marked GenerateClientEnum.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum TypeOfUserEnum
	{
		[TranslationKey("TypeOfUser_MainAdministrator")]
		Administrator = 1,
		[TranslationKey("TypeOfUser_BranemexApiUser")]
		BranemexApiUser = 5,
		[TranslationKey("TypeOfUser_MainUser")]
		MainUser = 6,
		[TranslationKey("TypeOfUser_User")]
		User = 7,
		[TranslationKey("TypeOfUser_SystemMonitoring")]
		SystemMonitoring = 8,
		[TranslationKey("TypeOfUser_OnlyImportFromCommandx")]
		OnlyImportFromCommandx = 9,
		[TranslationKey("TypeOfUser_SiteAdministrator")]
		SiteAdministrator = 10,
		[TranslationKey("TypeOfUser_HostedServiceExecutor")]
		HostedServiceExecutor = 11,
		[TranslationKey("TypeOfUser_BranemexConfigurationUser")]
		BranemexConfigurationUser = 12,
		/// <summary>
		/// From here on, members carry no translation key, so a translated-label lookup finds no
		/// key for values 13 to 50.
		/// </summary>
		LastLoginDateServiceExecutor = 13,
		SynchronizationUser = 14,
		Mobile = 15,  //is used as TypeOfUserEnum in webservice requests or else where

		/// <summary>
		/// The user kind of a shared station cockpit token (web host StationCockpitPublicController); it is
		/// never stored on a user.
		/// </summary>
		StationCockpitShare = 16,

		/// <summary>
		/// Codes 17 to 50 follow without gaps, so 2 to 4 are the only unassigned numbers below 50.
		/// </summary>
		SystemAdministrator = 17,
		IntegrationUser = 18,
		EndUserAdministrator = 19,
		SystemUser = 20,
		ExternalUser = 21,
		SmartSenseUser = 22,
		Viewer = 23,
		ObjectManager = 24,
		Superuser = 25,
		OperationCenterUser = 26,
		FederalGovernmentOperationsCenter = 27,
		OperationCenterAdministrator = 28,
		CentralUser = 29,
		Department = 30,
		InformationManagementSystemUser = 31,
		FederalGovernmentFacility = 32,
		/// <summary>
		/// Unset is an ordinary member at 33, not the zero value. A default-initialised field of
		/// this type therefore holds 0, which matches no member.
		/// </summary>
		Unset = 33,
		Administration = 34,
		DepartmentUser = 35,
		SecurityDepartment = 36,
		HQ = 37,
		PD = 38,
		PublicReadOnlyMissionUser = 39,
		CrisisManagementSystemUser = 40,
		SystemOwner = 41,
		HotlineUser = 42,
		MissionExercisePlayerServiceUser = 43,
		DeviceSimulator = 44,
		PlaceOperator = 45,
		Technical = 46,
		Cq5BridgeExecutor = 47,
		ExtendedSystem = 48,
		DisponentGboLeitung = 49,
		SKGBOFuehrungKomponenten = 50,
	}
}
