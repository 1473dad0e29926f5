/*
 * Declares database-backed session persistence. It applies one site's batches of remove, update
 * and add operations, and it loads all sessions, roles or mobile roles, or one site's sessions. It
 * writes each full dictionary back and reads one mobile role's last-active time. Sessions nest two
 * Guid levels deep, while roles and mobile roles nest three.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Models;
using MiviZo.Infrastructure.UserSession.Services;

namespace MiviZo.Infrastructure.UserSession.Synchronization.Session.Storages
{
    public interface IDbSessionManager
    {
        /// <summary>
        /// Remove operations carry only a Guid, while updates and adds carry full session data. The
        /// returned mission action event contracts have the type taken by the
        /// PublishMissionAktionEvent methods.
        /// </summary>
        Task<List<MissionAktionEventContract>>  ApplyTransactions(Guid siteId, List<UserSessionDataOperation<Guid>> removeOperationsToApply, List<UserSessionDataOperation<UserSessionData>> updateOperationsToApply, List<UserSessionDataOperation<UserSessionData>> addOperationsToApply);
        Task<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>>> GetAllSessionsAsync();
        Task<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> GetAllRolesAsync();
        Task<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> GetAllMobileRolesAsync();
        Task<ConcurrentDictionary<Guid, UserSessionData>> GetSiteSessionsAsync(Guid siteId);
        Task PersistSessionDictionaryToDb(ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>> finalSessions);
        Task PersistRolesDictionaryToDb(ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> finalRoles);
        Task PersistMobileRolesDictionaryToDb(ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> finalMobileRoles);
        /// <summary>
        /// Takes site, department and user ids, and returns a nullable DateTime, so the result may
        /// be null.
        /// </summary>
        Task<DateTime?> GetMobileRoleLastActiveFromDbAsync(Guid siteId, Guid departmentId, Guid userId);
    }
}
