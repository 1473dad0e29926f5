/*
 * Converts in-memory session state and role/mission status to database entities and back, with a
 * separate mobile role-status table. Each ToEntity or ToMobileEntity call sets DateModified to the
 * current UTC time. It reuses a caller-supplied Id or generates a new one, so the caller must pass
 * the existing Id to update a stored row. Enums are stored as integers, and collections become
 * JSON strings through the private DTO classes. The ToModel overloads parse those strings and cast
 * the integers back to enums.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using Newtonsoft.Json;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Synchronization.Session.Storages;

public static class SessionEntityMapper
{
    /// <summary>
    /// SiteId comes from the siteId argument, not from the model, so the caller decides which site
    /// owns the row. A null AllowedRoleIds is written as an empty JSON array "[]" rather than the
    /// JSON literal "null".
    /// </summary>
    public static UserSessionDataEntity ToEntity(UserSessionData model, Guid siteId, Guid? existingEntityId = null)
    {
        return new UserSessionDataEntity
        {
            Id = existingEntityId ?? Guid.NewGuid(),
            SiteId = siteId,
            UserId = model.UserId,
            AccessTokenHash = model.AccessTokenHash,
            LastActivityDate = model.LastActivityDate,
            StartDate = model.StartDate,
            DepartmentStationId = model.DepartmentStationId,
            ResourceId = model.ResourceId,
            UserType = model.UserType.HasValue ? (int)model.UserType.Value : null,
            AdministratorUserSubtype = model.AdministratorUserSubtype.HasValue ? (int)model.AdministratorUserSubtype.Value : null,
            AllowedRoleIdsJson = JsonConvert.SerializeObject(model.AllowedRoleIds ?? Enumerable.Empty<Guid>()),
            SynchronizationClientName = model.SynchronizationClientName,
            ShouldBeLoggedOut = model.ShouldBeLoggedOut,
            IsMobileSession = model.IsMobileSession,
            LastUsedModule = model.LastUsedModule.HasValue ? (int)model.LastUsedModule.Value : null,
            ConnectedServerName = model.ConnectedServerName,
            DateModified = DateTime.UtcNow
        };
    }

    /// <summary>
    /// DateModified and the entity Id are not carried into the model; only the stored session
    /// fields are copied.
    /// </summary>
    public static UserSessionData ToModel(UserSessionDataEntity entity)
    {
        // A null or empty AllowedRoleIdsJson yields an empty list, but a stored "null" literal
        // deserializes to null, so AllowedRoleIds can still come back null. The enum casts are
        // unchecked: an integer with no matching member still produces an enum value.
        var model = new UserSessionData
        {
            UserId = entity.UserId,
            AccessTokenHash = entity.AccessTokenHash,
            LastActivityDate = entity.LastActivityDate,
            StartDate = entity.StartDate,
            SiteId = entity.SiteId,
            DepartmentStationId = entity.DepartmentStationId,
            ResourceId = entity.ResourceId,
            UserType = entity.UserType.HasValue ? (TypeOfUserEnum)entity.UserType.Value : null,
            AdministratorUserSubtype = entity.AdministratorUserSubtype.HasValue
                ? (AdministratorUserSubtypeEnum)entity.AdministratorUserSubtype.Value
                : null,
            AllowedRoleIds = string.IsNullOrEmpty(entity.AllowedRoleIdsJson)
                ? []
                : JsonConvert.DeserializeObject<List<Guid>>(entity.AllowedRoleIdsJson),
            SynchronizationClientName = entity.SynchronizationClientName,
            IsMobileSession = entity.IsMobileSession,
            LastUsedModule = entity.LastUsedModule.HasValue
                ? (Common.Enums.ApplicationModuleEnum)entity.LastUsedModule.Value
                : null,
            ConnectedServerName = entity.ConnectedServerName
        };

        // ShouldBeLoggedOut is applied through SetUserShouldBeLoggedOut after construction and
        // only when true; a false flag leaves the model as the initializer built it.
        if (entity.ShouldBeLoggedOut)
        {
            model.SetUserShouldBeLoggedOut();
        }

        return model;
    }

    /// <summary>
    /// ActiveRoles keys are Guids turned into strings with ToString, because JSON object keys must
    /// be strings; ToModel reverses this with Guid.Parse. If ActiveRoles or OpenMissions is null,
    /// SerializeObject writes the text "null", which the readers treat as absent.
    /// </summary>
    public static UserRolesAndMissionsStatusEntity ToEntity(
        UserRolesAndMissionsStatus model, Guid siteId, Guid departmentId, Guid? existingEntityId = null)
    {
        return new UserRolesAndMissionsStatusEntity
        {
            Id = existingEntityId ?? Guid.NewGuid(),
            SiteId = siteId,
            DepartmentId = departmentId,
            UserId = model.UserId,
            IsMobileSession = model.IsMobileSession,
            SynchronizationClientName = model.SynchronizationClientName,
            LastActive = model.LastActive,
            StartDate = model.StartDate,
            ActiveRolesJson = JsonConvert.SerializeObject(
                model.ActiveRoles?.ToDictionary(kvp => kvp.Key.ToString(), kvp => new ActiveRoleDto
                {
                    UserId = kvp.Value.UserId,
                    DepartmentId = kvp.Value.DepartmentId,
                    RoleId = kvp.Value.RoleId,
                    Readiness = (int)kvp.Value.Readiness,
                    IsPresent = kvp.Value.IsPresent,
                    SubstitutionRoleId = kvp.Value.SubstitutionRoleId,
                    ExpectedReturnDate = kvp.Value.ExpectedReturnDate,
                    ResourceId = kvp.Value.ResourceId
                })),
            OpenMissionsJson = JsonConvert.SerializeObject(
                model.OpenMissions?.Select(m => new OpenMissionDto
                {
                    MissionId = m.MissionId,
                    IsReadonly = m.IsReadonly
                })),
            DateModified = DateTime.UtcNow
        };
    }

    /// <summary>
    /// For example, an ActiveRolesJson of "null" deserializes to a null dictionary. The roles !=
    /// null check then skips it, so ActiveRoles keeps whatever the constructor gave it.
    /// OpenMissionsJson is handled the same way.
    /// </summary>
    public static UserRolesAndMissionsStatus ToModel(UserRolesAndMissionsStatusEntity entity)
    {
        var model = new UserRolesAndMissionsStatus(
            entity.UserId, entity.IsMobileSession, entity.LastActive, entity.SynchronizationClientName)
        {
            StartDate = entity.StartDate
        };

        if (!string.IsNullOrEmpty(entity.ActiveRolesJson))
        {
            var roles = JsonConvert.DeserializeObject<Dictionary<string, ActiveRoleDto>>(entity.ActiveRolesJson);
            if (roles != null)
            {
                // A key that is not a valid Guid string makes Guid.Parse throw FormatException,
                // and the whole mapping fails. Two keys that parse to the same Guid, such as
                // upper- and lower-case spellings, make ToDictionary throw ArgumentException.
                model.ActiveRoles = roles.ToDictionary(
                    kvp => Guid.Parse(kvp.Key),
                    kvp => new UserActiveRoleStatus(
                        kvp.Value.UserId,
                        kvp.Value.DepartmentId,
                        kvp.Value.RoleId,
                        (ReadinessTypeEnum)kvp.Value.Readiness,
                        kvp.Value.IsPresent,
                        kvp.Value.SubstitutionRoleId,
                        kvp.Value.ExpectedReturnDate,
                        kvp.Value.ResourceId));
            }
        }

        if (!string.IsNullOrEmpty(entity.OpenMissionsJson))
        {
            var missions = JsonConvert.DeserializeObject<List<OpenMissionDto>>(entity.OpenMissionsJson);
            if (missions != null)
            {
                // Missions go into a HashSet, so entries that OpenedMission's equality treats as
                // equal collapse into one.
                model.OpenMissions = missions
                    .Select(m => new OpenedMission(m.MissionId, m.IsReadonly))
                    .ToHashSet();
            }
        }

        return model;
    }

    /// <summary>
    /// Mirrors the roles ToEntity, except that the mobile entity has no IsMobileSession column. The
    /// flag is implied by the table and is restored as true when read back.
    /// </summary>
    public static MobileUserRolesAndMissionsStatusEntity ToMobileEntity(
        UserRolesAndMissionsStatus model, Guid siteId, Guid departmentId, Guid? existingEntityId = null)
    {
        return new MobileUserRolesAndMissionsStatusEntity
        {
            Id = existingEntityId ?? Guid.NewGuid(),
            SiteId = siteId,
            DepartmentId = departmentId,
            UserId = model.UserId,
            SynchronizationClientName = model.SynchronizationClientName,
            LastActive = model.LastActive,
            StartDate = model.StartDate,
            ActiveRolesJson = JsonConvert.SerializeObject(
                model.ActiveRoles?.ToDictionary(kvp => kvp.Key.ToString(), kvp => new ActiveRoleDto
                {
                    UserId = kvp.Value.UserId,
                    DepartmentId = kvp.Value.DepartmentId,
                    RoleId = kvp.Value.RoleId,
                    Readiness = (int)kvp.Value.Readiness,
                    IsPresent = kvp.Value.IsPresent,
                    SubstitutionRoleId = kvp.Value.SubstitutionRoleId,
                    ExpectedReturnDate = kvp.Value.ExpectedReturnDate,
                    ResourceId = kvp.Value.ResourceId
                })),
            OpenMissionsJson = JsonConvert.SerializeObject(
                model.OpenMissions?.Select(m => new OpenMissionDto
                {
                    MissionId = m.MissionId,
                    IsReadonly = m.IsReadonly
                })),
            DateModified = DateTime.UtcNow
        };
    }

    public static UserRolesAndMissionsStatus ToModel(MobileUserRolesAndMissionsStatusEntity entity)
    {
        // IsMobileSession is passed as the constant true, since the mobile entity does not store
        // it.
        var model = new UserRolesAndMissionsStatus(
            entity.UserId, true, entity.LastActive, entity.SynchronizationClientName)
        {
            StartDate = entity.StartDate
        };

        // Parsing mirrors the non-mobile ToModel step for step, including the empty-string and
        // "null" handling. A change to the JSON layout has to be made in both readers and both
        // writers, or stored rows will stop round-tripping.
        if (!string.IsNullOrEmpty(entity.ActiveRolesJson))
        {
            var roles = JsonConvert.DeserializeObject<Dictionary<string, ActiveRoleDto>>(entity.ActiveRolesJson);
            if (roles != null)
            {
                model.ActiveRoles = roles.ToDictionary(
                    kvp => Guid.Parse(kvp.Key),
                    kvp => new UserActiveRoleStatus(
                        kvp.Value.UserId,
                        kvp.Value.DepartmentId,
                        kvp.Value.RoleId,
                        (ReadinessTypeEnum)kvp.Value.Readiness,
                        kvp.Value.IsPresent,
                        kvp.Value.SubstitutionRoleId,
                        kvp.Value.ExpectedReturnDate,
                        kvp.Value.ResourceId));
            }
        }

        if (!string.IsNullOrEmpty(entity.OpenMissionsJson))
        {
            var missions = JsonConvert.DeserializeObject<List<OpenMissionDto>>(entity.OpenMissionsJson);
            if (missions != null)
            {
                model.OpenMissions = missions
                    .Select(m => new OpenedMission(m.MissionId, m.IsReadonly))
                    .ToHashSet();
            }
        }

        return model;
    }

    /// <summary>
    /// Describes one value of the ActiveRolesJson object, keyed by the role-map Guid string.
    /// Property names become the JSON keys in stored rows. Renaming one means Newtonsoft skips the
    /// old key when reading saved data, leaving that property at its default.
    /// </summary>
    private class ActiveRoleDto
    {
        public Guid UserId { get; set; }
        public Guid? DepartmentId { get; set; }
        public Guid RoleId { get; set; }
        /// <summary>
        /// Holds the ReadinessTypeEnum as its integer value; no range check is made when it is cast
        /// back.
        /// </summary>
        public int Readiness { get; set; }
        public bool IsPresent { get; set; }
        public Guid? SubstitutionRoleId { get; set; }
        /// <summary>
        /// Kept nullable so a missing return date round-trips as null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? ExpectedReturnDate { get; set; }
        public Guid? ResourceId { get; set; }
    }

    /// <summary>
    /// Describes one element of the OpenMissionsJson array written from OpenMissions. Renaming a
    /// property has the same effect on stored rows as in ActiveRoleDto.
    /// </summary>
    private class OpenMissionDto
    {
        public Guid MissionId { get; set; }
        public bool IsReadonly { get; set; }
    }
}
