/*
 * Keeps one rescue-search data record per mission resource and drives the remote search and video
 * processing through the rescue client. StartSSR loads the record with its mission resource and
 * resource, sends the search parameters, and requests video processing. When processing starts, it
 * replaces the resource's stream URLs with the ones returned and publishes a map notification. It
 * saves the IsSearchStarted flag whether or not the start succeeded. That flag is the shared
 * state: the stop methods rewrite it, SaveSSRResult refuses results while it is false, and
 * HideMultipleSSRPersonFoundMarkers refuses while it is true. Every save or hide of a found-person
 * result is followed by a marker notification through the subservice.
 */
using MiviZo.SmartSenseRescueClient;
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Resources;
using DomainServices.Contracts.Resources.Form;
using DomainServices.Dto.Resources.Streams;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Resources;
using DomainServices.Notifications.Markers;
using DomainServices.Settings.AppSettings;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MissionResourceSSRDataFormContract = DomainServices.Contracts.Resources.Form.MissionResourceSSRDataFormContract;
using MissionResourceSSRDataContract = DomainServices.Contracts.Resources.MissionResourceSSRDataContract;
using SSRSearchResultContract = DomainServices.Contracts.Resources.ResourceSSRSearchResponseContract;
#nullable enable

namespace DomainServices.Services.Resources;

public class ResourceSSRDataService : IResourceSSRDataService
{
    /// <summary>
    /// Search-data records, looked up by MissionResourceId; the read paths here take only the first
    /// match per mission resource.
    /// </summary>
    private readonly IRepository<MissionResourceSSRData> ssrDataRepository;
    private readonly ISmartSenseRescueClient smartSenseRescueClient;
    private readonly IRepository<MissionResourceSSRResult> ssrResultRepository;
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IRepository<ResourceStreamUrl> resourceStreamUrlRepository;
    private readonly ISSRPersonFoundMarkerSubservice ssrPersonFoundMarkerSubservice;
    private readonly IAppSettingsProvider appSettingsProvider;
    private readonly IMediator mediator;

    public ResourceSSRDataService(
        IRepository<MissionResourceSSRData> ssrDataRepository,
        ISmartSenseRescueClient smartSenseRescueClient,
        IRepository<MissionResourceSSRResult> ssrResultRepository,
        IRepository<MissionResource> missionResourceRepository,
        IRepository<ResourceStreamUrl> resourceStreamUrlRepository,
        ISSRPersonFoundMarkerSubservice ssrPersonFoundMarkerSubservice,
        IAppSettingsProvider appSettingsProvider,
        IMediator mediator
    ) {
        this.ssrDataRepository = ssrDataRepository;
        this.smartSenseRescueClient = smartSenseRescueClient;
        this.ssrDataRepository = ssrDataRepository;
        this.ssrResultRepository = ssrResultRepository;
        this.missionResourceRepository = missionResourceRepository;
        this.resourceStreamUrlRepository = resourceStreamUrlRepository;
        this.ssrPersonFoundMarkerSubservice = ssrPersonFoundMarkerSubservice;
        this.appSettingsProvider = appSettingsProvider;
        this.mediator = mediator;
    }

    /// <summary>
    /// Always returns the three enum option lists, so a form can be built before any data exists.
    /// Data is null when the mission resource has no record yet.
    /// </summary>
    public async Task<MissionResourceSSRDataFormContract> GetData(System.Guid missionResourceId)
    {
        MissionResourceSSRData? ssrData = await this.ssrDataRepository
            .GetMany(x => x.MissionResourceId == missionResourceId)
            .FirstOrDefaultAsync();

        return new MissionResourceSSRDataFormContract {
            ClothingColors = EnumHelper.GetEnumContractList<SSRClothingColorEnum>(),
            PersonStatuses = EnumHelper.GetEnumContractList<SSRPersonStatus>(),
            Weather = EnumHelper.GetEnumContractList<SSRWeatherEnum>(),
            Data = ssrData == null
                ? null
                : new MissionResourceSSRDataContract()
                {
                    PersonCount = ssrData.PersonCount,
                    DayTime = ssrData.DayTime,
                    ClothingColors = JsonArrayHelper<SSRClothingColorEnum>.Deserialize(ssrData.ClothingColors),
                    PersonAges = JsonArrayHelper<int>.Deserialize(ssrData.PersonAges),
                    PersonStatus = JsonArrayHelper<SSRPersonStatus>.Deserialize(ssrData.PersonStatus),
                    Weather = ssrData.Weather,
                    Id = ssrData.Id,
                    MissionResourceId = ssrData.MissionResourceId,
                    IsSearchStarted = ssrData.IsSearchStarted
                }
        };
    }

    /// <summary>
    /// Inserts a new record built from the contract and returns the id the repository assigns.
    /// </summary>
    public async Task<AddOperationResultContract> Add(MissionResourceSSRDataAddEditContract contract)
    {
        Guid id = await this.ssrDataRepository.AddAsync(contract.GetEntity());
        return new AddOperationResultContract(id);
    }

    /// <summary>
    /// Looks up the record by the contract's MissionResourceId: it inserts when none exists,
    /// otherwise it copies the contract onto the loaded entity and updates it. The result is a
    /// plain success in both branches.
    /// </summary>
    public async Task<OperationResultContract> UpsertSSRData(MissionResourceSSRDataAddEditContract contract) 
    {
        MissionResourceSSRData? entity = await this.GetEntity(contract.MissionResourceId);
        if (entity == null)
            await this.Add(contract);
        else
        {
            contract.FillEntity(entity);
            await this.ssrDataRepository.UpdateAsync(entity); 
        }

        return new OperationResultContract();
    }

    /// <summary>
    /// Expects a search-data record to exist for missionResourceId, since the loaded entity and its
    /// MissionResource are dereferenced directly.
    /// </summary>
    public async Task<ResourceSSRStartResponseContract> StartSSR(Guid missionResourceId)
    {
        MissionResourceSSRData entity = await this.GetEntityWithMissionResource(missionResourceId);
        string telemetryId = entity.MissionResource.Resource.TelemetryId;
        
        // Search parameters built from the stored entity go out first; the processing request
        // comes after.
        await this.smartSenseRescueClient.StartSearch(TubSearchContract.GetContract(entity));

        StartProcessingResult videoProcessingResponse = await this.smartSenseRescueClient.Start(
            new ProcessingRequestContract()
            {
                MissionResourceId = entity.MissionResourceId,
                MissionId = entity.MissionResource.MissionId,
                TelemetryId = telemetryId
            }
        );
        // The started flag mirrors processing success, so Success and VideoProcessingResult in the
        // response always carry the same value.
        entity.IsSearchStarted = videoProcessingResponse.Success;

        List<ResourceStreamUrlDto> urlsDtos = new();

        // Stream URLs are replaced and the map notified only on success. On failure urlsDtos stays
        // the empty list, so the response carries no URLs.
        if (videoProcessingResponse.Success == true)
        {
            urlsDtos = await this.SaveAndGetStreamUrls(missionResourceId, videoProcessingResponse);
            // Runs after IsSearchStarted is set, so the notification reports the new state.
            await this.SendMapNotification(entity);
        }

        // Saved in both outcomes, so a failed start stores IsSearchStarted as false.
        await this.ssrDataRepository.UpdateAsync(entity);

        List<Contracts.Mission.Resources.Streams.ResourceStreamUrlContract> urlsContracts = urlsDtos.Select(u => 
            new Contracts.Mission.Resources.Streams.ResourceStreamUrlContract(u.Type, u.Url, u.VideoStreamUrl)).ToList();

        return new ResourceSSRStartResponseContract
        {
            Success = entity.IsSearchStarted,
            VideoProcessingResult = videoProcessingResponse.Success,
            Urls = urlsContracts
        };
    }

    /// <summary>
    /// Asks the client to stop processing, then stores only the IsSearchStarted column.
    /// </summary>
    public async Task<OperationResultContract> StopSSR(Guid missionResourceId)
    {
        MissionResourceSSRData entity = await this.GetEntityWithMissionResource(missionResourceId);
        bool videoProcesssing = await this.smartSenseRescueClient.Stop(
            new ProcessingRequestContract()
            {
                MissionResourceId = entity.MissionResourceId,
                MissionId = entity.MissionResource.MissionId,
                TelemetryId = entity.MissionResource.Resource.TelemetryId
            }
        );

        // The flag is the inverse of the stop result. If Stop returns true, the flag becomes
        // false; if Stop returns false, the flag becomes true even if it was false before.
        entity.IsSearchStarted = !videoProcesssing;

        await this.ssrDataRepository.UpdateSinglePropertyAsync(entity, x => x.IsSearchStarted);

        // The map is notified only when the client reports a successful stop. The stop result is
        // also the operation's success value.
        if (videoProcesssing)
        {
            await this.SendMapNotification(entity);
        }

        return new OperationResultContract(videoProcesssing);
    }

    /// <summary>
    /// Clears the flag without contacting the client and always notifies the map, for when the
    /// remote side cannot confirm a stop.
    /// </summary>
    public async Task<OperationResultContract> ForceStopSSR(Guid missionResourceId)
    {
        MissionResourceSSRData entity = await this.GetEntityWithMissionResource(missionResourceId);
        entity.IsSearchStarted = false;

        await this.ssrDataRepository.UpdateSinglePropertyAsync(entity, x => x.IsSearchStarted);
        await this.SendMapNotification(entity);

        return new OperationResultContract();
    }

    public async Task<OperationResultContract> SaveSSRResult(SSRSearchResultContract contract)
    {
        // Results are only accepted while a search is started; a missing record or a false flag
        // throws InvalidOperationException.
        MissionResourceSSRData? ssrSearchData = await this.GetEntityWithMissionResource(contract.MissionResourceId);
        if (ssrSearchData is null || ssrSearchData.IsSearchStarted == false)
        {
            throw new InvalidOperationException("Start search before save result.");
        }
        
        // One result per mission resource, search-data record and person index. MissionResource is
        // included for the marker notification.
        var ssrResultData = await this.ssrResultRepository.GetFirstOrDefaultAsync(
            s =>
                s.MissionResourceId == contract.MissionResourceId &&
                s.MissionResourceSSRDataId == ssrSearchData!.Id &&
                s.PersonIndex == contract.PersonIndex,
            "MissionResource"
        );
        
        // If there is no such result then creating new
        if (ssrResultData == null)
        {
            // A new result starts visible on the map.
            ssrResultData = new()
            {
                MissionResourceId = contract.MissionResourceId,
                Latitude = contract.Latitude,
                Longitude = contract.Longitude,
                DetectionDateTime = contract.DetectionDateTime,
                MissionResourceSSRDataId = ssrSearchData!.Id,
                PersonIndex = contract.PersonIndex,
                IsVisibleOnMap = true,
            };
            
            var addedEntityId = await this.ssrResultRepository.AddAsync(ssrResultData);
            // Reloaded by id with MissionResource included, so the notification gets the same
            // shape as in the update branch.
            ssrResultData = await this.ssrResultRepository.GetSingleByIdAsync(addedEntityId, "MissionResource");
        }
        else //If there is such then updating the latitude, longitude, detection datetime and person index even if it's unchanged
        {
            // The existing result is overwritten and made visible again, so a marker hidden
            // earlier reappears when the same person index is reported again.
            ssrResultData.Latitude = contract.Latitude;
            ssrResultData.Longitude = contract.Longitude;
            ssrResultData.DetectionDateTime = contract.DetectionDateTime;
            ssrResultData.PersonIndex = contract.PersonIndex;
            ssrResultData.IsVisibleOnMap = true;

            await this.ssrResultRepository.UpdateAsync(ssrResultData);
        }

        // Sent for both new and updated results.
        await this.ssrPersonFoundMarkerSubservice.SendMarkerUpdatedNotification(ssrResultData);

        return new OperationResultContract();
    }

    /// <summary>
    /// Matches on both the result id and the person index.
    /// </summary>
    public async Task<OperationResultContract> HideSSRPersonFoundMarker(Guid ssrSearchResultId, int personIndex)
    {
        var ssrResult = await this.ssrResultRepository.GetFirstOrDefaultAsync(
            ssrResultData => ssrResultData.Id == ssrSearchResultId && ssrResultData.PersonIndex == personIndex,
            "MissionResource"
        );

        // A missing result counts as success, so repeated hide calls for the same marker all
        // succeed.
        if (ssrResult == null)
        {
            return new OperationResultContract(true);
        }

        ssrResult.IsVisibleOnMap = false;

        await this.ssrResultRepository.UpdateAsync(ssrResult);

        // The delete notification is sent after the visibility change is stored.
        await this.ssrPersonFoundMarkerSubservice.SendMarkerDeletedNotification(ssrResult);

        return new OperationResultContract(true);
    }
    
        /// <summary>
        /// Hides every result of a mission resource at once; with no results the call succeeds
        /// without doing anything.
        /// </summary>
        public async Task<OperationResultContract> HideMultipleSSRPersonFoundMarkers(Guid missionResourceId)
    {
        var ssrResults = await this.ssrResultRepository
            .GetMany(
                ssrRes => ssrRes.MissionResourceId == missionResourceId,
                "MissionResource",
                "MissionResourceSSRData"
            )
            .ToListAsync();

        if (ssrResults.Count <= 0)
        {
            return new OperationResultContract(true);
        }

        // The started check reads the search data of the first loaded result only;
        // MissionResourceSSRData is included for this check.
        var firstSSR = ssrResults.First();
        
        // A started search blocks the bulk hide and returns a failure with a message instead of
        // throwing.
        if (firstSSR.MissionResourceSSRData.IsSearchStarted)
        {
            return new OperationResultContract(false, "To hide multiple markers search has to be stopped");
        }
        
        foreach (var srrRes in ssrResults)
        {
            srrRes.IsVisibleOnMap = false;
        }

        // All results are written in one range update, then one delete notification covers the
        // whole list.
        await this.ssrResultRepository.UpdateRangeAsync(ssrResults);

        await this.ssrPersonFoundMarkerSubservice.SendMarkerDeletedNotification(ssrResults);

        return new OperationResultContract(true);
    }

    /// <summary>
    /// Reaches the resource's stream information through the mission resource. SingleAsync throws
    /// unless exactly one mission resource matches the id.
    /// </summary>
    private async Task<List<ResourceStreamUrlDto>?> SaveAndGetStreamUrls(Guid missionResourceId, StartProcessingResult videoProcesssingResponse)
    {
        // Getting all urls for resource from db
        ResourceStream resourceStream = await this.missionResourceRepository.GetMany(x => x.Id == missionResourceId)
            .Include(x => x.Resource.StreamInformation)
            .ThenInclude(x => x.Urls)
            .ThenInclude(rsu => rsu.VideoStreamUrl)
            .Select(x => x.Resource.StreamInformation)
            .SingleAsync();

        // Removing all resource stream urls from db
        await this.resourceStreamUrlRepository.DeleteRangeAsync(resourceStream.Urls);
        // Clearing the loaded collection keeps the deleted URLs from being added again with the
        // new ones.
        resourceStream.Urls.Clear();

        // Creating resource stream urls objects with received from ssr urls and adding them to db
        if (!string.IsNullOrEmpty(videoProcesssingResponse.RgbStream))
        {
            resourceStream.Urls.Add(new ResourceStreamUrl
            {
                Url = videoProcesssingResponse.RgbStream,
                Type = ResourceStreamTypeEnum.RGB,
                ResourceStreamId = resourceStream.Id
            });
        }

        if (!string.IsNullOrEmpty(videoProcesssingResponse.ThermalStream))
        {
            resourceStream.Urls.Add(new ResourceStreamUrl
            {
                Url = videoProcesssingResponse.ThermalStream,
                Type = ResourceStreamTypeEnum.IR,
                ResourceStreamId = resourceStream.Id
            });
        }

        // With both streams empty the collection is empty and nothing is added, so the resource
        // ends with no stream URLs.
        await this.resourceStreamUrlRepository.AddRangeAsync(resourceStream.Urls);

        // Entries built here set no VideoStreamUrl, so that part of each DTO comes out null unless
        // the entity has one after adding.
        var contractList = resourceStream.Urls?.Select(x =>
            new ResourceStreamUrlDto
            {
                Type = x.Type,
                Url = x.Url,
                VideoStreamUrl = x.VideoStreamUrl == null
                    ? null
                    : new VideoStreamUrlDto
                    {
                        Url = x.VideoStreamUrl.Url,
                        ExternalId = x.VideoStreamUrl.ExternalId,
                        CanSwitchCamera = x.VideoStreamUrl.CanSwitchCamera
                    }
            }).ToList();

        return contractList;
    }

    /// <summary>
    /// Loads the record without related data; only the upsert path uses it.
    /// </summary>
    private async Task<MissionResourceSSRData?> GetEntity(Guid missionResourceId)
    {
        MissionResourceSSRData? ssrData = await this.ssrDataRepository
            .GetFirstOrDefaultAsync(x => x.MissionResourceId == missionResourceId);

        return ssrData;
    }

    /// <summary>
    /// Loads the record with MissionResource, Resource and the resource's type and device
    /// collections, so callers can read MissionId, ResourceId, SiteId and TelemetryId. The result
    /// is null when no record matches, despite the non-nullable return type.
    /// </summary>
    private async Task<MissionResourceSSRData> GetEntityWithMissionResource(Guid missionResourceId)
    {
        MissionResourceSSRData? ssrData = await this.ssrDataRepository
            .GetMany(x => x.MissionResourceId == missionResourceId)
            .Include(x => x.MissionResource)
            .ThenInclude(x => x.Resource)
            .ThenInclude(x => x.ResourceType)
            .Include(x => x.MissionResource)
            .ThenInclude(x => x.Resource)
            .ThenInclude(x => x.ResourceDevices)
            .Include(x => x.MissionResource)
            .ThenInclude(x => x.Resource)
            .ThenInclude(x => x.SingleMissionResourceDevices)
            .FirstOrDefaultAsync();

        return ssrData!;
    }

    /// <summary>
    /// Publishes to every MediatR handler of this notification type. IsStarted is read at call
    /// time, so callers set the flag before calling.
    /// </summary>
    private async Task SendMapNotification(MissionResourceSSRData missionResourceSSRData)
    {
        var notification = new MissionResourceStreamInformationUpdated
        {
            AppliesToAllMapTypes = true,
            MissionId = missionResourceSSRData.MissionResource.MissionId,
            ResourceId = missionResourceSSRData.MissionResource.ResourceId,
            SiteId = missionResourceSSRData.MissionResource.SiteId,
            IsStarted = missionResourceSSRData.IsSearchStarted
        };

        await mediator.Publish(notification);
    }
}
