/*
 * Compares and snapshots two nested dictionaries kept per site: user sessions keyed by site and
 * then by an inner Guid, and role-and-mission statuses keyed by site, then controller, then an
 * inner Guid. The Create methods build new dictionaries at every level and fill them with each
 * value's CreateCopy, so a snapshot can be held while the input goes on changing. The Compare
 * methods check such a snapshot against another state of the same shape. Both Compare methods
 * return true when the two differ and false when they match.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Synchronization.Session;

public static class SynchronizationSessionHelper
{
    /// <summary>
    /// Returns true at the first difference it finds: a different site count, a site or inner key
    /// present on only one side, or a pair of values for which CompareByValues returns false. Inner
    /// counts are never compared, which is why the second pass over final is needed.
    /// </summary>
    public static bool CompareSiteSessionsDictionaries(ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>> initial, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>> final)
    {
        // Compare outer dictionaries
        if (initial.Count != final.Count)
        {
            return true; // Dictionaries differ in count
        }

        // Compare each inner dictionary
        foreach (var outerPair in initial)
        {
            if (!final.ContainsKey(outerPair.Key))
            {
                return true; // Key not found in final dictionary
            }

            var initialInner = outerPair.Value;
            var finalInner = final[outerPair.Key];

            foreach (var innerPair in initialInner)
            {
                if (!finalInner.ContainsKey(innerPair.Key))
                {
                    return true; // Key not found in final dictionary
                }

                // Compare UserSessionData objects
                var initialData = finalInner[innerPair.Key];

                // The value taken from final calls CompareByValues with the value from initial as
                // its argument; in the second pass the two roles swap.
                if (!initialData.CompareByValues(innerPair.Value))
                {
                    return true; // Values differ
                }
            }
        }

        // Catches keys that exist only in final. For example, if initial site A holds {x} and
        // final site A holds {x, y}, the first loop passes, and this loop finds y missing from
        // initial.
        foreach (var outerPair in final)
        {
            if (!initial.ContainsKey(outerPair.Key))
            {
                return true; // Key not found in initial dictionary
            }

            var finalInner = outerPair.Value;
            var initialInner = initial[outerPair.Key];

            foreach (var innerPair in finalInner)
            {
                if (!initialInner.ContainsKey(innerPair.Key))
                {
                    return true; // Key not found in initial dictionary
                }

                // Compare UserSessionData objects
                var finalData = initialInner[innerPair.Key];
                if (!finalData.CompareByValues(innerPair.Value))
                {
                    return true; // Values differ
                }
            }
        }

        return false; // Dictionaries are identical
    }

    /// <summary>
    /// Returns true when the statuses differ, and false when they match or when any exception is
    /// thrown inside the try block. Sites whose controllers hold only empty status dictionaries are
    /// skipped by the count check and by the second pass. The first pass still requires every site
    /// and controller in initial to exist in final.
    /// </summary>
    public static bool CompareUserRolesAndMissionsStatusDictionary(ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> initial,
        ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> final)
    {
        try
        {
            // Counts the sites that have at least one controller with a non-empty status
            // dictionary. For example, site A with a controller holding 2 statuses and site B with
            // one controller holding 0 count as 1, so a final that holds only A passes this check.
            if (initial.Count(n => n.Value.Count(m => m.Value.Count > 0) > 0) !=
                final.Count(n => n.Value.Count(m => m.Value.Count > 0) > 0))
            {
                return true;
            }

            foreach (var initialSiteControllersData in initial)
            {
                if (!final.ContainsKey(initialSiteControllersData.Key))
                {
                    return true;
                }

                var initialControllers = initialSiteControllersData.Value;
                var finalControllers = final[initialSiteControllersData.Key];

                foreach (var initialControllerData in initialControllers)
                {
                    if (!finalControllers.ContainsKey(initialControllerData.Key))
                    {
                        return true;
                    }

                    var initialUserRolesAndMissionsStatus = initialControllerData.Value;
                    var finalUserRolesAndMissionsStatus = finalControllers[initialControllerData.Key];

                    foreach (var userRolesAndMissionsStatus in initialUserRolesAndMissionsStatus)
                    {
                        // A status key that is missing from final, or a status whose
                        // CompareByValues against initial's value returns false, marks a
                        // difference.
                        if (finalUserRolesAndMissionsStatus.TryGetValue(userRolesAndMissionsStatus.Key, out var finalMissionsStatus))
                        {
                            if (!finalMissionsStatus.CompareByValues(userRolesAndMissionsStatus.Value))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }

            // Second pass: it walks final against initial. Here initialControllers holds final's
            // controllers and finalControllers holds initial's controllers.
            foreach (var finalSiteControllersData in final)
            {
                if (!final.ContainsKey(finalSiteControllersData.Key))
                {
                    return true;
                }

                var initialControllers = finalSiteControllersData.Value;
                // A site in final whose controllers all have empty status dictionaries is skipped,
                // and so is a site with no controllers, because All returns true on an empty
                // sequence. This matches the count rule above.
                if (initialControllers.All(n => n.Value.Count == 0))
                {
                    continue;
                }
                var finalControllers = initial[finalSiteControllersData.Key];

                foreach (var initialControllerData in initialControllers)
                {
                    // Controllers keyed by Guid.Empty in final are not checked against initial.
                    if (initialControllerData.Key == Guid.Empty)
                    {
                        continue;
                    }
                    if (!finalControllers.ContainsKey(initialControllerData.Key))
                    {
                        return true;
                    }

                    var initialUserRolesAndMissionsStatus = initialControllerData.Value;
                    var finalUserRolesAndMissionsStatus = finalControllers[initialControllerData.Key];

                    foreach (var userRolesAndMissionsStatus in initialUserRolesAndMissionsStatus)
                    {
                        if (finalUserRolesAndMissionsStatus.TryGetValue(userRolesAndMissionsStatus.Key, out var finalMissionsStatus))
                        {
                            if (!finalMissionsStatus.CompareByValues(userRolesAndMissionsStatus.Value))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }

            return false; // Dictionaries are identical
        }
        catch (Exception)
        {
            // Any exception thrown during the walk is reported as no difference.
            return false;
        }
    }

    /// <summary>
    /// Builds a new outer dictionary and new inner dictionaries with the same keys as the input,
    /// and fills them with each value's CreateCopy. TryAdd cannot fail here because the keys come
    /// from the input's own unique keys. Enumerating a ConcurrentDictionary does not block writers,
    /// so entries changed during the copy may or may not appear in it.
    /// </summary>
    public static ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>> CreateCopySiteSessionsDictionary(ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>> input)
    {
        var copy = new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>>();
        foreach (var site in input)
        {
            var copySite = new ConcurrentDictionary<Guid, UserSessionData>();
            foreach (var userSessionData in site.Value)
            {
                copySite.TryAdd(userSessionData.Key, userSessionData.Value.CreateCopy());
            }
            copy.TryAdd(site.Key, copySite);
        }

        return copy;
    }

    /// <summary>
    /// Makes the same kind of copy with three levels, site, controller and status, replacing each
    /// status with its CreateCopy.
    /// </summary>
    public static ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> CreateCopyUserRolesAndMissionsStatusDictionary(
        ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> input)
    {
        var copy = new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>();
        foreach (var site in input)
        {
            var copySite = new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>();
            foreach (var userSessionData in site.Value)
            {
                var copyController = new ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>();
                foreach (var status in userSessionData.Value)
                {
                    copyController.TryAdd(status.Key, status.Value.CreateCopy());
                }
                copySite.TryAdd(userSessionData.Key, copyController);
            }
            copy.TryAdd(site.Key, copySite);
        }

        return copy;
    }
   
}
