/*
 * Reads groups and users of an Active Directory domain and turns them into DTOs that refer to
 * groups by SID instead of by directory path. Each query opens a context from the injected
 * provider and disposes it when the query is done. Failed lookups inside the per-path loops and
 * the top-level queries are logged twice, as an error and as Active Directory info, and then
 * skipped or replaced by an empty list. Groups carry their direct parents' SIDs, found in a second
 * lookup pass. Users carry the SIDs of every group they belong to directly or through ancestors,
 * found by a breadth-first walk up the hierarchy that is then flattened recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Common;
using Common.Extensions;
using Common.Logging;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Dto.Security.ActiveDirectory;
using DomainServices.Interfaces.Security.ActiveDirectory;
using DomainServices.Interfaces.Security.ActiveDirectory.DomainContext;
using DomainServices.Services.Security.ActiveDirectory.DomainContext;
using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.Services.Security.ActiveDirectory
{
    internal class ActiveDirectoryContextSubservice : IActiveDirectoryContextSubservice
    {
        /// <summary>
        /// Matches an asterisk not preceded by a backslash. PrepareFilterText swaps it for
        /// anyStringRegex, so an escaped \* stays a literal asterisk in the final pattern.
        /// </summary>
        private const string anyStringFilter = "(?<!\\\\)\\*";
        private const string anyStringRegex = ".*";
        /// <summary>
        /// Matches an unescaped question mark, which becomes anySingleCharacterRegex. Because that
        /// is ".?", it matches zero or one character, so the filter a?c accepts both abc and ac.
        /// </summary>
        private const string anySingleCharacterFilter = "(?<!\\\\)\\?";
        private const string anySingleCharacterRegex = ".?";
        private readonly IActiveDirectoryContextProvider activeDirectoryContextProvider;
        private readonly ILogger logger;

        public ActiveDirectoryContextSubservice(
            IActiveDirectoryContextProvider activeDirectoryContextProvider,
            ILogger logger)
        {
            this.activeDirectoryContextProvider = activeDirectoryContextProvider;
            this.logger = logger;
        }

        /// <summary>
        /// Walks up the group hierarchy breadth-first from the given paths and maps every group
        /// reached, including ancestors, to its entity with ParentPaths and Sid loaded. Paths whose
        /// lookup throws get no entry, so ReadGroupsHierachy treats them as unknown.
        /// </summary>
        private Dictionary<string, ActiveDirectoryGroupEntity> ReadGroupsEntities(string domainName, List<string> groupPaths)
        {
            var entityMappings = new Dictionary<string, ActiveDirectoryGroupEntity>();

            logger.ActiveDirectoryInfo("Users: getting parents for group paths: " + string.Join(";", groupPaths));

            // Each round queries the current frontier. The loop ends once a round discovers no
            // parent that has not already been mapped, so cycles in the hierarchy cannot keep it
            // running.
            while (groupPaths.Any())
            {
                // A fresh context is opened per round and disposed at the end of that iteration.
                using var context = activeDirectoryContextProvider.GetContext(domainName);

                var groupSet = context.Groups.WithIsRecursive(true)
                    .IncludeProperty(x => x.ParentPaths)
                    .IncludeProperty(x => x.Sid);

                var newParentPaths = new List<string>();

                foreach (var groupPath in groupPaths)
                {
                    try
                    {
                        logger.ActiveDirectoryInfo("Users: getting parent for group path: " + groupPath.EscapeSlash());

                        var group = groupSet.WithPath(groupPath).QuerySingle();
                        // The first round gets distinct paths from ReadGroupsHierachy, and later
                        // rounds exclude keys already present, so Add does not meet a duplicate
                        // key.
                        entityMappings.Add(groupPath, group);
                        newParentPaths.AddRange(group.ParentPaths);
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "AD: getting parent and sid for group path: " + groupPath + ", domainName: " + domainName);
                        logger.ActiveDirectoryInfo("AD: getting parent and sid for group path: " + groupPath + ", domainName: " + domainName, e);
                    }
                }

                // The next frontier keeps only non-empty parent paths that have not been mapped
                // yet, de-duplicated. For example, if groups A and B both have parent C, C is
                // queried once in the next round.
                groupPaths = newParentPaths
                    .Where(x => !x.IsNullOrEmpty() && !entityMappings.ContainsKey(x))
                    .Distinct()
                    .ToList();


                logger.ActiveDirectoryInfo("Users: getting next iteration parents for group paths: " + string.Join(";", groupPaths));
            }

            return entityMappings;
        }

        /// <summary>
        /// Returns, for each distinct non-empty path, the SID of that group followed by the SIDs of
        /// all its ancestors. A path that could not be read maps to an empty list.
        /// </summary>
        private Dictionary<string, List<string>> ReadGroupsHierachy(
            string domainName,
            List<string> groupPaths)
        {
            var nonEmptyPaths = groupPaths.Where(x => !x.IsNullOrEmpty()).Distinct().ToList();

            var entityMappings = ReadGroupsEntities(domainName, nonEmptyPaths);

            return nonEmptyPaths.ToDictionary(
                x => x,
                x => GetParentSid(
                    x,
                    entityMappings,
                    new List<string>()));
        }

        /// <summary>
        /// Depth-first flattening over the mappings built by ReadGroupsEntities. The result can
        /// contain repeated SIDs, which GetUsers removes with Distinct.
        /// </summary>
        private List<string> GetParentSid(
            string path,
            Dictionary<string, ActiveDirectoryGroupEntity> groupMappings,
            List<string> visitedGroups)
        {
            var sids = new List<string>();
            if (groupMappings.TryGetValue(path, out var group))
            {
                sids.Add(group.Sid);

                // Parents already on visitedGroups are skipped. Each child call receives its
                // siblings plus the visited list, which stops cycles. Trace for A whose parent is
                // B and B whose parent is A: A, then B with visited [B], then A with visited [A,
                // B], which finds nothing new. The result is [A, B, A].
                var parentPathsForChecking = group.ParentPaths?.Except(visitedGroups).ToList();

                if (!parentPathsForChecking.IsNullOrEmpty())
                {
                    foreach (var parentPath in parentPathsForChecking)
                    {
                        sids.AddRange(GetParentSid(
                            parentPath,
                            groupMappings,
                            parentPathsForChecking.Concat(visitedGroups).ToList()));
                    }
                }
            }

            return sids;
        }

        /// <summary>
        /// Looks up each distinct non-empty path in one context and maps the path to the loaded
        /// group's Sid. The property expression decides what is loaded and is named in the logs.
        /// Paths that fail are left out of the result.
        /// </summary>
        private Dictionary<string, string> LoadGroupsSingleProperty<TProp>(
            string domainName,
            List<string> paths,
            Expression<Func<ActiveDirectoryGroupEntity, TProp>> property)
        {
            var filteredPaths = paths.Where(x => !x.IsNullOrEmpty()).Distinct().ToList();

            // Used only to make the log lines readable.
            var adPropertyName = AdSet<ActiveDirectoryGroupEntity>.GetAdPropertyName(property);

            logger.ActiveDirectoryInfo("Groups: getting property info: " + adPropertyName + " for group paths: " + string.Join(";", filteredPaths));

            var groupMappings = new Dictionary<string, string>();

            if (filteredPaths.Any())
            {
                using var context = activeDirectoryContextProvider.GetContext(domainName);

                var groupSet = context.Groups.WithIsRecursive(true).IncludeProperty(property);

                foreach (var groupPath in filteredPaths)
                {
                    logger.ActiveDirectoryInfo("Groups: getting property info: " + adPropertyName + " for group path: " + groupPath);

                    try
                    {
                        var group = groupSet.WithPath(groupPath).QuerySingle();
                        groupMappings.Add(groupPath, group.Sid);
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "AD: getting " + adPropertyName + " for group path: " + groupPath + ", domainName: " + domainName);
                        logger.ActiveDirectoryInfo("AD: getting " + adPropertyName + " for group path: " + groupPath + ", domainName: " + domainName, e);
                    }
                }
            }
            return groupMappings;
        }

        /// <summary>
        /// Lists groups under groupsPath, or the whole domain when the path is empty. It then
        /// resolves each group's parent paths to SIDs with a second lookup. Any exception yields an
        /// empty list.
        /// </summary>
        private List<ActiveDirectoryGroupInfoDto> GetGroups(string domainName, string groupsPath, bool isRecursive)
        {
            try
            {
                logger.ActiveDirectoryInfo($"Groups: getting for path: {groupsPath.EscapeSlash()}, isRecursive: {isRecursive}");

                using var activeDirectoryContext = activeDirectoryContextProvider.GetContext(domainName);

                var groupSet = activeDirectoryContext.Groups.WithIsRecursive(isRecursive);

                if (!groupsPath.IsNullOrEmpty())
                    groupSet = groupSet.WithPath(groupsPath);

                var groupEntities = groupSet.Query();

                logger.ActiveDirectoryInfo($"Groups: getting for path: {groupsPath.EscapeSlash()}, isRecursive: {isRecursive}, count: {groupEntities?.Count}");

                // The parent paths of all returned groups are resolved in one batch.
                // LoadGroupsSingleProperty de-duplicates them, so a parent shared by many groups
                // is queried once.
                var parentPathToSid = this.LoadGroupsSingleProperty(
                    domainName,
                    groupEntities.SelectMany(x => x.ParentPaths).ToList(),
                    x => x.Sid);

                // ParentSids drops parents whose SID lookup failed or returned an empty value, so
                // it can be shorter than ParentPaths.
                return groupEntities.Select(x => new ActiveDirectoryGroupInfoDto
                {
                    Sid = x.Sid,
                    Name = x.Name,
                    ParentSids = x.ParentPaths.Select(p => parentPathToSid.TryGetValue(p, out var sid) ? sid : null)
                        .Where(p => !p.IsNullOrEmpty()).ToList()
                }).ToList();
            }
            catch (Exception e)
            {
                logger.Error(e, $"AD: getting groups for domain: {domainName}, groupsPath: {groupsPath}, isRecursive: {isRecursive}");
                logger.ActiveDirectoryInfo($"AD: getting groups for domain: {domainName}, groupsPath: {groupsPath}, isRecursive: {isRecursive}", e);
                return new List<ActiveDirectoryGroupInfoDto>();
            }
        }

        /// <summary>
        /// Merges groups from every configured path. With no paths configured, it returns every
        /// group in the domain, recursively and unfiltered.
        /// </summary>
        public IList<ActiveDirectoryGroupInfoDto> GetGroups(
            string domainName,
            List<ActiveDirectoryPathContract> groupsPaths)
        {
            if (!groupsPaths.Any())
            {
                return this.GetGroups(domainName, null, true);
            }

            var groupForResult = new List<ActiveDirectoryGroupInfoDto>();

            foreach (var activeDirectoryGroupsPath in groupsPaths)
            {
                var groups = GetGroups(
                    domainName,
                    activeDirectoryGroupsPath.Path,
                    activeDirectoryGroupsPath.IsRecursive);

                if (activeDirectoryGroupsPath.IsFilterEnabled)
                {
                    // The filter applies only to groups found through this path, before merging.
                    // Groups are matched by Name against an anchored pattern.
                    var filter = PrepareFilterText(activeDirectoryGroupsPath.FilterText);

                    groups = groups
                        .Where(x => x.Name.IsRegexMatch(filter)).ToList();
                }

                groupForResult = groupForResult.Concat(groups).ToList();
            }

            // Groups reached through several paths are kept once, by SID. The first occurrence in
            // path order wins.
            return groupForResult
                .GroupBy(x => x.Sid)
                .Select(x => x.First())
                .ToList();
        }

        /// <summary>
        /// Treats userGroupPath as a group and returns its members as user entities. The group
        /// query runs recursively. If it returns several groups, only the members of the
        /// alphabetically first group by Name are used.
        /// </summary>
        private List<ActiveDirectoryUserEntity> GetUsersFromGroup(string domainName, string userGroupPath)
        {
            logger.ActiveDirectoryInfo("Users: getting for group path: " + userGroupPath.EscapeSlash());

            using var context = activeDirectoryContextProvider.GetContext(domainName);

            // Name and MemberPaths are requested explicitly, because both are read below.
            var usersFromGroup = context.Groups.IncludeProperty(x => x.Name).IncludeProperty(x => x.MemberPaths).WithPath(userGroupPath).WithIsRecursive(true).Query();

            if (!usersFromGroup.Any())
            {
                logger.Error("AD: No groups when getting users for domain: " + domainName + ", groupsPath: " + userGroupPath);
                return new List<ActiveDirectoryUserEntity>();
            }

            var adGroupEntity = usersFromGroup.OrderBy(x => x.Name).First();

            logger.ActiveDirectoryInfo($"Users: getting for group: {adGroupEntity.Name}, all members count: {adGroupEntity.MemberPaths?.Count}");

            var resultUsers = new List<ActiveDirectoryUserEntity>();

            // The same context is reused for every member lookup, so it stays open until all
            // members are read.
            foreach (var userPath in adGroupEntity.MemberPaths)
            {
                logger.ActiveDirectoryInfo("Users: getting group user member from path: " + userPath.EscapeSlash());

                try
                {
                    // A member whose lookup throws is logged and skipped. A null result is also
                    // skipped, so the list holds only members that resolved.
                    var users = context.Users.WithPath(userPath).WithIsRecursive(true).QuerySingle();

                    if (users != null)
                    {
                        resultUsers.Add(users);
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e, "AD: getting user for path: " + userPath + ", domainName: " + domainName);
                    logger.ActiveDirectoryInfo("AD: getting user for path: " + userPath + ", domainName: " + domainName, e);
                }
            }

            return resultUsers;
        }

        /// <summary>
        /// Exceptions from both modes, including the group-member mode, end in the catch below and
        /// yield an empty list.
        /// </summary>
        private List<ActiveDirectoryUserEntity> GetUsersFromPath(string domainName, string usersPath, bool isRecursive, bool usersFromGroup = false)
        {
            try
            {
                // Group-member mode needs a path. In that mode isRecursive is ignored, and an
                // empty path falls through to a plain user query.
                if (usersFromGroup && !usersPath.IsNullOrEmpty())
                    return this.GetUsersFromGroup(domainName, usersPath);

                logger.ActiveDirectoryInfo($"Users: getting for path: {usersPath.EscapeSlash()}, isRecursive: {isRecursive}");

                using var activeDirectoryContext = activeDirectoryContextProvider.GetContext(domainName);

                var userSet = activeDirectoryContext.Users.WithIsRecursive(isRecursive);

                if (!usersPath.IsNullOrEmpty())
                    userSet = userSet.WithPath(usersPath);

                var users = userSet.Query();

                logger.ActiveDirectoryInfo($"Users: getting for path: {usersPath.EscapeSlash()}, isRecursive: {isRecursive}, user count: {users?.Count}");

                return users;
            }
            catch (Exception e)
            {
                logger.Error(e, $"AD: getting users for domain: {domainName}, userPath: {usersPath}, isRecursive:{isRecursive}, usersFromGroup: {usersFromGroup}");
                logger.ActiveDirectoryInfo($"AD: getting users for domain: {domainName}, userPath: {usersPath}, isRecursive:{isRecursive}, usersFromGroup: {usersFromGroup}", e);
                return new List<ActiveDirectoryUserEntity>();
            }
        }

        /// <summary>
        /// Turns a wildcard filter into an anchored regular expression. An empty filter becomes
        /// ".*", which matches any name. Characters other than unescaped * and ? pass through
        /// unchanged and keep their regex meaning. For example, Adm* becomes ^Adm.*$.
        /// </summary>
        private string PrepareFilterText(string filterText)
        {
            if (filterText.IsNullOrEmpty())
                return anyStringRegex;

            filterText = filterText.RegexReplace(anyStringFilter, anyStringRegex)
                .RegexReplace(anySingleCharacterFilter, anySingleCharacterRegex);

            return "^" + filterText + "$";
        }

        /// <summary>
        /// With no paths, this returns all users in the domain recursively and ignores
        /// usersFromGroup, because the default false is passed. Otherwise it concatenates each
        /// path's users.
        /// </summary>
        private List<ActiveDirectoryUserEntity> GetUsersInternal(
            string domainName,
            List<ActiveDirectoryPathContract> userPaths,
            bool usersFromGroup = false)
        {
            List<ActiveDirectoryUserEntity> users;

            if (!userPaths.Any())
            {
                users = GetUsersFromPath(domainName, null, true);
            }
            else
            {
                var usersForResult = new List<ActiveDirectoryUserEntity>();
                foreach (var activeDirectoryUsersPath in userPaths)
                {
                    var adUsers = GetUsersFromPath(
                        domainName,
                        activeDirectoryUsersPath.Path,
                        activeDirectoryUsersPath.IsRecursive,
                        usersFromGroup);

                    usersForResult = usersForResult.Concat(adUsers).ToList();
                }

                // Users found under several paths are kept once, by SID, first occurrence first.
                // The no-path branch above skips this step.
                users = usersForResult
                    .GroupBy(x => x.Sid)
                    .Select(x => x.First())
                    .ToList();
            }

            return users;
        }

        /// <summary>
        /// Builds user DTOs in which Name comes from Login and Groups holds the distinct SIDs of
        /// every group the user is directly in, plus all of those groups' ancestors. Each distinct
        /// MemberOf path across all users is resolved once, in a single hierarchy read.
        /// </summary>
        public IList<ActiveDirectoryUserInfoDto> GetUsers(string domainName, List<ActiveDirectoryPathContract> usersPaths, bool usersFromGroup = false)
        {
            var users = GetUsersInternal(domainName, usersPaths, usersFromGroup);

            // Returning early avoids the hierarchy read when no users were found.
            if (!users.Any())
            {
                return new List<ActiveDirectoryUserInfoDto>();
            }

            //query user parents
            var userParentSids = ReadGroupsHierachy(domainName, users.SelectMany(x => x.MemberOf).ToList());

            // request user additional info
            return users.Select(x => new ActiveDirectoryUserInfoDto
            {
                Name = x.Login,
                Sid = x.Sid,
                DisplayName = x.DisplayName,
                Groups = x.MemberOf.Where(m => !m.IsNullOrEmpty()).SelectMany(m => userParentSids.TryGetValue(m, out var sids) ? sids : new List<string>()).Distinct().ToList()
            }).ToList();
        }
    }
}
