/*
 * Role capabilities as a long-based Flags enum with one bit per capability, so a role's set is one
 * 64-bit number combined with bitwise OR; QualityManager | Assistant | Leader, for example, is
 * 0x10003. Several members are marked Obsolete but keep their bits. Most members carry a
 * translation key, but AvailableWithoutMission and the bit-only members after
 * FilterOwnDepartmentsActiveInResources do not.
 */
using System;
using Common.Attributes;

namespace Common.Roles
{
	/// <summary>
	/// The long base gives 64 bits, so masks of these values must be held in a long, since values
	/// from 0x80000000 up do not fit an int.
	/// </summary>
	[Flags]
	public enum RoleFunctionEnum : long
	{
		/// <summary>
		/// None is 0, the empty set: HasFlag(None) is true for any value, and it is the default of
		/// an uninitialised field.
		/// </summary>
		[Obsolete("obsolete to be hidden in CX5.")]
		[TranslationKey("Enum_RoleFunctionEnum_None")]
		None = 0x0,

		[TranslationKey("Enum_RoleFunctionEnum_QualityManger")]
		QualityManager = 0x1,

		[TranslationKey("Enum_RoleFunctionEnum_Assistant")]
		Assistant = 0x2,

		[TranslationKey("Enum_RoleFunctionEnum_MultipleLogin")]
		MultipleLogin = 0x4,

		[TranslationKey("Enum_RoleFunctionEnum_AutomaticCopy")]
		AutomaticCopy = 0x8,

		/// <summary>
		/// Obsolete. Not used yet.
		/// </summary>
		[Obsolete("'Operation' - not used in CX5.")]
		[TranslationKey("Enum_RoleFunctionEnum_AutomaticCopyFromResourcesMsg")]
		AutomaticCopyFromResourcesMsg = 0x10,

		[TranslationKey("Enum_RoleFunctionEnum_DefaultVictimsReportReceiver")]
		DefaultVictimsReportReceiver = 0x20,

		[TranslationKey("Enum_RoleFunctionEnum_NotByPassQualityManager")]
		NotByPassQualityManager = 0x40,

		/// <summary>
		/// Obsolete. Only use for migration.
		/// </summary>
		[Obsolete("'IncomingMailMonitoring' in MessageTasksRights should be used instead (CXW-3905 Processing external messages in the reporting system), use this only in migration.")]
		[TranslationKey("Enum_RoleFunctionEnum_IncomingMailMonitoring")]
		IncomingMailMonitoring = 0x80,

		[TranslationKey("Enum_RoleFunctionEnum_SetFilterStatusPressRelease")]
		SetFilterStatusPressRelease = 0x100,

		[TranslationKey("Enum_RoleFunctionEnum_SetFilterStatusSituationReport")]
		SetFilterStatusSituationReport = 0x200,

		/// <summary>
		/// Radio jumps to 0x1000, so the bits 0x400 and 0x800 are not used by any member here.
		/// </summary>
		[TranslationKey("Enum_RoleFunctionEnum_Radio")]
		Radio = 0x1000,

		/// <summary>
		///  Not used in CX5.
		/// </summary>
		[Obsolete("Not used in CX5.")]
		[TranslationKey("Enum_RoleFunctionEnum_Mobile")]
		Mobile = 0x2000,

		[TranslationKey("Enum_RoleFunctionEnum_ExternalRole")]
		ExternalRole = 0x4000,

		[TranslationKey("Enum_RoleFunctionEnum_InternalRole")]
		InternalRole = 0x8000,

		[TranslationKey("Enum_RoleFunctionEnum_Leader")]
		Leader = 0x10000,

		[TranslationKey("Enum_RoleFunctionEnum_ExternalUserViaEmailRole")]
		ExternalUserViaEmailRole = 0x20000,

		/// <summary>
		///  Not used in CX5.
		/// </summary>
		[Obsolete("Not used in CX5.")]
		[TranslationKey("Enum_RoleFunctionEnum_IsTemplate")]
		IsTemplate = 0x40000,

		/// <summary>
		/// AvailableWithoutMission has no translation key, unlike its neighbours.
		/// </summary>
		AvailableWithoutMission = 0x80000,

		[TranslationKey("Enum_RoleFunctionEnum_StartInDiaryMode")]
		StartInDiaryMode = 0x100000,

		[TranslationKey("Enum_RoleFunctionEnum_ResourceRole")]
		ResourceRole = 0x200000,

		[TranslationKey("Enum_RoleFunctionEnum_DorbevexRole")]
		DorbevexRole = 0x400000,

		[TranslationKey("Enum_RoleFunctionEnum_ObjectManagementManager")]
		ObjectManagementManager = 0x800000,

		/// <summary>
		/// A new flag needs an unused bit, and must not reuse bits kept for obsolete members. The
		/// int bits ran out at 0x40000000, so the enum is a long and later flags go above it.
		/// </summary>
		[TranslationKey("Enum_RoleFunctionEnum_FilterOwnDepartmentsActiveInResources")]
		FilterOwnDepartmentsActiveInResources = 0x1000000,

		/// <summary>
		/// From here on the members carry no translation key.
		/// </summary>
		CreatingMissions = 0x2000000,

		MobileAppSupport = 0x4000000,

		ReceiveMessagesInActionCapsule = 0x8000000,

		ProcessTopics = 0x10000000,

		NewsFeaturesEditingNews = 0x20000000,

		ReceiveStructureChangeMessages = 0x40000000,

		/// <summary>
		/// 0x80000000 is bit 31, one past int.MaxValue (0x7FFFFFFF).
		/// </summary>
		Can_sign_files_with_signing_user_even_if_not_loggedin = 0x80000000,

		ELW = 0x100000000,

		FEZ = 0x200000000,

		/// <summary>
		/// 0x400000000 is bit 34, the highest bit in use, so bits 35 to 63 are unassigned.
		/// </summary>
		EL_Rettungsdienst = 0x400000000
	}
}
