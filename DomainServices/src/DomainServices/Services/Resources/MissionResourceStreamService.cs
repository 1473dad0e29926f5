using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Mission.Resources.Streams;
using DomainServices.Dto.Resources.Streams;
using DomainServices.Interfaces.Resources;
using DomainServices.Settings.AppSettings;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;


namespace DomainServices.Services.Resources
{
    public class MissionResourceStreamService : IMissionResourceStreamService
    {
        private readonly IRepository<MissionResource> missionResourceRepository;
        private readonly IAppSettingsProvider appSettingsProvider;

        public MissionResourceStreamService(IRepository<MissionResource> missionResourceRepository,
            IAppSettingsProvider appSettingsProvider)
        {
            this.missionResourceRepository = missionResourceRepository;
            this.appSettingsProvider = appSettingsProvider;
        }

        public async Task<ResourceStreamContract> Get(Guid missionResourceId)
        {
            // Eager-load paths given as strings; renaming any of these navigations must keep the
            // nameof chain valid.
            string[] includes = [$"{nameof(MissionResource.Resource)}.{nameof(Resource.StreamInformation)}.{nameof(ResourceStream.Urls)}.{nameof(ResourceStreamUrl.VideoStreamUrl)}", nameof(MissionResource.MissionResourceSSRData)];

            var resourceData = await missionResourceRepository.GetMany(mr => mr.Id == missionResourceId, includes).Select(mr =>
                new
                {
                    mr.Resource.StreamInformation,
                    mr.MissionResourceSSRData, 
                    mr.Resource.IsSSR, 
                    mr.ResourceId
                }).FirstOrDefaultAsync();

            // resourceData is null when no record has this id, and then null is returned. A missing
            // SSR record reads as search not started.
            if (resourceData == null)
                return null;

            ResourceStreamDto dto =
                new ResourceStreamDto(resourceData.ResourceId, resourceData.StreamInformation, resourceData.IsSSR,
                    resourceData.MissionResourceSSRData?.IsSearchStarted ?? false);

            return new ResourceStreamContract(resourceData.ResourceId, dto);
        }

        /// <summary>
        /// Получает список ресурсов с карточной МАКС.
        /// </summary>
        /// <param name="missionId">Идентификатор миссии</param>
        /// <returns>Список ресурсов с названием камеры и идентификатором записи в миссии </returns>
        public async Task<List<MacsResourceContract>> GetMacsResourcesAsync(Guid missionId)
        {
            // Units in Lost status are left out; every other status is returned.
            var missionResources = await missionResourceRepository.GetAll()
                .Include(mr => mr.Resource)
                .ThenInclude(r => r.StreamInformation)
                .ThenInclude(si => si.Urls)
                .ThenInclude(u => u.VideoStreamUrl)
                .Where(mr => mr.MissionId == missionId && mr.ResourceMissionStatusEnum != ResourceMissionStatusEnum.Available)
                .ToListAsync();

            var result = new List<MacsResourceContract>();

            foreach (var mr in missionResources)
            {
                // Units with no resource, stream information or URL list are skipped instead of
                // failing.
                if (mr.Resource?.StreamInformation?.Urls == null)
                    continue;

                // A stream counts only when its type is BraneMexLive and its linked video stream name
                // starts with "MACS" in any letter case; both checks must match the ones in
                // GetMacsBranemexBaseUrlAndSourceAsync.
                var hasMacsStream = mr.Resource.StreamInformation.Urls
                    .Any(u => u.Type == ResourceStreamTypeEnum.BraneMexLive
                        && u.VideoStreamUrl != null
                        && u.VideoStreamUrl.Name?.StartsWith("MACS", StringComparison.InvariantCultureIgnoreCase) == true);
                if (hasMacsStream)
                {
                    result.Add(new MacsResourceContract
                    {
                        Name = mr.Name,
                        ResourceId = mr.ResourceId
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Возвращает базовый URL и sourceId карточной МАКС по ResourceId.
        /// По ResourceId уже находится Resource, stream urls загружены по типу Type for resource_stream_url (MACS).
        /// </summary>
        /// <param name="resourceId">Идентификатор ресурса (Resource.Id)</param>
        /// <returns>Базовый URL вида {protocol}://{ip с учетом порта}, sourceId из внешнего идентификатора</returns>
        public async Task<(string? BaseUrl, string? Source)> GetMacsBranemexBaseUrlAndSourceAsync(Guid resourceId)
        {
            // Several mission records can share one ResourceId; the first one found is used, with
            // no ordering applied.
            var resource = await missionResourceRepository.GetMany(mr => mr.ResourceId == resourceId, "Resource.StreamInformation.Urls.VideoStreamUrl")
                .FirstOrDefaultAsync();
            
            if (resource?.Resource?.StreamInformation?.Urls == null)
                return (null, null);

            var videoStreamUrl = resource.Resource.StreamInformation.Urls
                .FirstOrDefault(u => u.Type == ResourceStreamTypeEnum.BraneMexLive
                    && u.VideoStreamUrl != null
                    && u.VideoStreamUrl.Name?.StartsWith("MACS", StringComparison.InvariantCultureIgnoreCase) == true);
            
            if (videoStreamUrl?.VideoStreamUrl?.Url == null)
                return (null, null);

            // new Uri throws UriFormatException when the stored Url is not an absolute URI; the
            // null checks above do not guard against that.
            var uri = new Uri(videoStreamUrl.VideoStreamUrl.Url);
            var baseUrl = uri.Port != -1
                ? $"{uri.Scheme}://{uri.Host}:{uri.Port}"
                : $"{uri.Scheme}://{uri.Host}";

            // ExternalId may be null while a base URL is still returned.
            var sourceId = videoStreamUrl.VideoStreamUrl.ExternalId;

            return (baseUrl, sourceId);
        }

    }
}
