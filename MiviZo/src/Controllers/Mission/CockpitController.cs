/*
 * Serves the mission cockpit's read endpoints: each action hands its route, query or body input to
 * one injected service and returns that service's result with 200. Resources and mission
 * information are fetched by mission GUID, report lists by a query-string name, and overview
 * messages by a filter posted in the body. Two static helpers turn a filter's property values into
 * a string and hash that string into an int that depends only on its characters.
 */
using MiviZo.Attributes.Authorization;
using Interfaces.Administration.Reports;
using Interfaces.CommonServices;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Overview;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Missions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace MiviZo.Controllers.Mission;

[Route("api/missions/cockpit")]
[Produces("application/json")]
[HasLicenseFeature("Cockpit")]
public class CockpitController : Controller
{
    private readonly IResourceQueryingService resourceQueryingService;
    private readonly IReportsService reportService;
    private readonly IMissionInformationService missionInformationService;
    private readonly IOverviewService overviewService;
    private readonly ICacheService cacheService;

    public CockpitController(
        IResourceQueryingService resourceQueryingService,
        IReportsService reportService,
        IMissionInformationService missionInformationService,
        IOverviewService overviewService,
        ICacheService cacheService)
    {
        this.resourceQueryingService = resourceQueryingService;
        this.reportService = reportService;
        this.missionInformationService = missionInformationService;
        this.overviewService = overviewService;
        this.cacheService = cacheService;
    }

    [HttpGet("{missionId:Guid}/resources")]
    public async Task<IActionResult> GetResources(Guid missionId)
    {
        var result = await resourceQueryingService.GetResourcesForCockpit(missionId);
        return Ok(result);
    }

    [HttpGet("report")]
    public IActionResult GetReports([FromQuery] string mainreport)
    {
        var allReports = reportService.GetAllFormMain(mainreport);
        return Ok(allReports);
    }

    [HttpGet("{missionId:Guid}/mission-information")]
    public async Task<IActionResult> GetMissionInformation(Guid missionId)
    {
        var result = await missionInformationService.GetEditForm(missionId);
        return Ok(result);
    }

    [HttpPost("messages")]
    public async Task<IActionResult> GetMessages([FromBody] OverviewFilterContract filter)
    {
        // The query is passed as a lambda rather than awaited here, so overviewService.GetMessages
        // runs only if cacheService invokes it.
        var result = await cacheService.FromCache(filter, () => overviewService.GetMessages(filter));
        return Ok(result);
    }

    /// <summary>
    /// Writes Name='value'; pairs for each public property of the filter's runtime type, then
    /// hashes the resulting string, so equal filter values give equal ints.
    /// </summary>
    private static int GetFilterCacheKey(OverviewFilterContract filter)
    {
        PropertyInfo[] propInfo = filter.GetType().GetProperties();
        var filterKey = "";
        foreach (PropertyInfo info in propInfo)
        {
            if (info.Name == nameof(filter.MessageCategories))
            {
                var value = info.GetValue(filter);
                if (value is IEnumerable<MessageCategoryEnum> list)
                {
                    // XOR ignores order: categories 1 and 3 give 0^1=1, then 1^3=2, in either
                    // order. An empty list gives 0, and a null list fails the type test and is
                    // left out of the key.
                    var result = list.Aggregate(0, (current, category) => current ^ (int)category);
                    filterKey += $"{info.Name}='{result}';";
                }
            }
            else if (info.Name == nameof(filter.MessageTypes))
            {
                var value = info.GetValue(filter);
                if (value is IEnumerable<Guid> list)
                {
                    var result = list.Aggregate(0, (current, type) => current ^ type.GetHashCode());
                    filterKey += $"{info.Name}='{result}';";
                }
            }
            else
            {
                // RoleId never enters the key, so filters that differ only in role produce the
                // same string.
                if (info.Name == nameof(filter.RoleId))
                    continue;

                var value = info.GetValue(filter);
                // A null value is written as 0, the same as a literal 0.
                var outputValue = value ?? 0;

                filterKey += $"{info.Name}='{outputValue}';";
            }
        }

        var cacheKey = GetDeterministicHashCode(filterKey);

        return cacheKey;
    }

    /// <summary>
    /// Mixes even-index characters into hash1 and odd-index ones into hash2, each step computing
    /// h*33 as (h &lt;&lt; 5) + h and XORing in the character. Unlike string.GetHashCode, which
    /// .NET Core randomizes per process, the result depends only on the characters.
    /// </summary>
    public static int GetDeterministicHashCode(string str)
    {
        unchecked
        {
            int hash1 = (5381 << 16) + 5381;
            int hash2 = hash1;

            for (int i = 0; i < str.Length; i += 2)
            {
                hash1 = ((hash1 << 5) + hash1) ^ str[i];
                // With "abc", i=0 mixes 'a' and 'b', then i=2 mixes 'c' into hash1 and breaks
                // before reading str[3].
                if (i == str.Length - 1)
                    break;
                hash2 = ((hash2 << 5) + hash2) ^ str[i + 1];
            }

            return hash1 + (hash2 * 1566083941);
        }
    }
}
