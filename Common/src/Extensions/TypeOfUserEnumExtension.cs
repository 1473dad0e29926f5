/*
 * Answers user-type and administrator-subtype questions. A user counts as a given kind of
 * administrator only when the type is Administrator and the nullable subtype contains every bit of
 * the subtype being checked. A main administrator is an Administrator with no subtype at all. The
 * four-argument Is compares subtypes for exact equality instead of testing bits.
 */
using Common.Enums.EntityEnums;
// ReSharper disable ConvertIfStatementToReturnStatement

namespace Common.Extensions;

public static class TypeOfUserEnumExtension
{
    private static bool HasAdministratorSubtype(this AdministratorUserSubtypeEnum? userAdministratorSubtype, AdministratorUserSubtypeEnum administratorSubtypeToCheck)
    {
        // (value & check) == check is true when every bit of the checked subtype is also set in
        // the user's subtype; a null user subtype gives false.
        return userAdministratorSubtype.HasValue && (userAdministratorSubtype.Value & administratorSubtypeToCheck) == administratorSubtypeToCheck;
    }

    public static bool Is(this TypeOfUserEnum? userType, TypeOfUserEnum userTypeToCheck)
    {
        return userType.HasValue && userType == userTypeToCheck;
    }

    public static bool Is(this TypeOfUserEnum userType, TypeOfUserEnum userTypeToCheck)
    {
        return userType == userTypeToCheck;
    }

    public static bool IsMainAdministrator(this TypeOfUserEnum userEnum, AdministratorUserSubtypeEnum? administratorSubtype)
    {
        // Any subtype value at all, whatever its bits, rules out the main administrator.
        return userEnum.Is(TypeOfUserEnum.Administrator) && !administratorSubtype.HasValue;
    }

    public static bool IsUserAdministrator(this TypeOfUserEnum userEnum, AdministratorUserSubtypeEnum? administratorSubtype)
    {
        // Either of the two user-administration subtypes is enough.
        return userEnum.Is(TypeOfUserEnum.Administrator) && (administratorSubtype.HasAdministratorSubtype(AdministratorUserSubtypeEnum.UserAndRightsAdministrator) ||
               administratorSubtype.HasAdministratorSubtype(AdministratorUserSubtypeEnum.UserOnlyAdministrator));
    }

    public static bool IsSystemAdministrator(this TypeOfUserEnum userEnum, AdministratorUserSubtypeEnum? administratorSubtype)
    {
        return userEnum.Is(TypeOfUserEnum.Administrator) && administratorSubtype.HasAdministratorSubtype(AdministratorUserSubtypeEnum.SystemAdministrator);
    }

    public static bool IsDataAdministrator(this TypeOfUserEnum userEnum, AdministratorUserSubtypeEnum? administratorSubtype)
    {
        return userEnum.Is(TypeOfUserEnum.Administrator) && administratorSubtype.HasAdministratorSubtype(AdministratorUserSubtypeEnum.DataAdministrator);
    }

    public static bool IsSynchronizationAdministrator(this TypeOfUserEnum userEnum, AdministratorUserSubtypeEnum? administratorSubtype)
    {
        return userEnum.Is(TypeOfUserEnum.Administrator) && administratorSubtype.HasAdministratorSubtype(AdministratorUserSubtypeEnum.SynchronizationAdministrator);
    }

    public static bool Is(this TypeOfUserEnum userType, TypeOfUserEnum userTypeToCheck, AdministratorUserSubtypeEnum? userAdministratorSubtype = null, AdministratorUserSubtypeEnum? administratorSubtypeToCheck = null)
    {
        var isUserTypeToCheck = userType.Is(userTypeToCheck);

        // For administrators the subtypes must match exactly, with two nulls counting as a match,
        // so a main administrator passes only when administratorSubtypeToCheck is null. For other
        // types the subtype arguments are ignored.
        if (userTypeToCheck.Is(TypeOfUserEnum.Administrator))
        {
            isUserTypeToCheck = isUserTypeToCheck && userAdministratorSubtype == administratorSubtypeToCheck;
        }

        return isUserTypeToCheck;
    }
}
