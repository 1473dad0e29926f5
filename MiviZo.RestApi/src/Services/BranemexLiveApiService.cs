using Common.Logging;
using Contracts.Resources.BranemexLive;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.VideoStreamUrls;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Resources.BranemexLive;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using MiviZo.RestApi.Interfaces;
using DomainServices.Interfaces.Administration.AppSettings;
using DomainServices.Interfaces.Administration.BranemexLive;
using DomainServices.Interfaces.Administration.VideoStreamUrls;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.Configuration;
using System.Collections.Concurrent;
using MiviZo.RestApi.Contracts.Base;

namespace MiviZo.RestApi.Services
{
    public class BranemexLiveApiService : IBranemexLiveApiService
    {
        private readonly IRepository<BraneMexLiveApiUser> _branemexLiveApiUserRepository;
        private readonly IRepository<VideoStreamUrl> _videoStreamUrlRepository;
        private readonly IAppSettingsService _appSettingsService;
        private readonly ILogger _logger;
        private readonly IConfiguration _configuration;
        private readonly IMissionResourceStreamService _missionResourceStreamService;
        private readonly IBraneMexLiveApiUserService _braneMexLiveApiUserService;
        private readonly IBraneMexLiveApiUserSynchronizationSubservice _braneMexLiveApiUserSynchronizationSubservice;
        private readonly IVideoStreamUrlService _videoStreamUrlService;

        private readonly ConcurrentDictionary<string, IBranemexLiveApiClient> _branemexLiveApiClients = new(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// One-slot semaphore that serializes client creation and credential updates. Concurrent
        /// first calls for a host therefore do not each build and log in a separate client, and a
        /// credential update cannot interleave with a creation.
        /// </summary>
        private readonly SemaphoreSlim _semaphoreSlim = new(1, 1);

        public BranemexLiveApiService(
            IRepository<BraneMexLiveApiUser> branemexLiveApiUserRepository,
            IRepository<VideoStreamUrl> videoStreamUrlRepository,
            IAppSettingsService appSettingsService,
            ILogger logger,
            IConfiguration configuration,
            IMissionResourceStreamService missionResourceStreamService,
            IBraneMexLiveApiUserService braneMexLiveApiUserService,
            IBraneMexLiveApiUserSynchronizationSubservice braneMexLiveApiUserSynchronizationSubservice,
            IVideoStreamUrlService videoStreamUrlService)
        {
            _branemexLiveApiUserRepository = branemexLiveApiUserRepository;
            _videoStreamUrlRepository = videoStreamUrlRepository;
            _appSettingsService = appSettingsService;
            _logger = logger;
            _configuration = configuration;
            _missionResourceStreamService = missionResourceStreamService;
            _braneMexLiveApiUserService = braneMexLiveApiUserService;
            _braneMexLiveApiUserSynchronizationSubservice = braneMexLiveApiUserSynchronizationSubservice;
            _videoStreamUrlService = videoStreamUrlService;
        }

        /// <summary>
        /// Each video source id may live on a different host, so ids are handled one at a time. For
        /// each id the code looks up its stream URL, fetches the matching client and sends a
        /// request holding only that id. Non-empty results are appended in input order. An unknown
        /// id throws from the stream URL lookup, so the ids after it are not processed.
        /// </summary>
        public async Task<(List<BranemexLiveVodsContract> Response, bool Success)> GetVodByStreamIds(BranemexLiveVodsRequest streamIds)
        {
            List<BranemexLiveVodsContract> vods = new();

            foreach (string videoSourceId in streamIds?.VideoSourceId)
            {
                var client = await GetOrAddClient(GetHostAndPortByVideoSourceId(videoSourceId));
                var (vod, success) = await client.GetVodByStreamIds(new BranemexLiveVodsRequest { VideoSourceId = new() { videoSourceId } });
                if (vod?.Any() == true)
                {
                    vods.AddRange(vod);
                }
            }

            return (vods, true);
        }

        public async Task<(string Response, bool Success)> GetOneTimeDownloadLink(string videoSourceId, string vodId)
        {
            var client = await GetOrAddClient(GetHostAndPortByVideoSourceId(videoSourceId));
            return await client.GetOneTimeDownloadLink(vodId);
        }

        public async Task<(string Response, bool Success)> GetOneTimeStreamLink(string videoSourceId, string vodId)
        {
            var client = await GetOrAddClient(GetHostAndPortByVideoSourceId(videoSourceId));
            return await client.GetOneTimeStreamLink(vodId);
        }

        /// <summary>
        /// The host key comes from the contract's own URL rather than a stored stream. Unless a
        /// client for that key is already cached, a user must be stored under that host key or
        /// client creation throws.
        /// </summary>
        public async Task<BranemexLiveStreamTokenContract> GetToken(GetBranemexLiveStreamTokenContract contract)
        {
            var client = await GetOrAddClient(GetHostAndPort(contract.Url));
            return await client.GetToken(contract);
        }

        /// <summary>
        /// The steps run in this order. The old cached client is evicted. The cached client for the
        /// new host, if any, is re-authenticated. The user is persisted, and stream URLs still
        /// pointing to the old host are rewritten. Only then is the synchronization event published
        /// with the saved values.
        /// </summary>
        public async Task<AddOperationResultContract> AddOrUpdateBranemexApiUser(BranemexLiveApiUserContract contract)
        {
            string hostname = GetHostAndPort(contract.Url);
            contract.HostName = hostname;

            // Check if user already exists (by id or hostname) and get old hostname before changes
            var existingUser = contract.Id.HasValue
                ? _branemexLiveApiUserRepository.GetFirstOrDefault(x => x.Id.Equals(contract.Id))
                : _branemexLiveApiUserRepository.GetFirstOrDefault(x => x.HostName.Equals(hostname)) ;

            string? oldHostname = existingUser?.HostName;
            // A change is detected only when an existing user was found and its host key differs
            // ignoring case. A new user, or a difference in case only, leaves the cache and stream
            // URLs untouched.
            bool hostnameChanged = oldHostname != null && !oldHostname.Equals(hostname, StringComparison.OrdinalIgnoreCase);

            // If hostname changed, remove old client from cache
            if (hostnameChanged)
            {
                // Drops the client logged in against the old host, so later calls for that key
                // cannot reuse it.
                _branemexLiveApiClients.TryRemove(oldHostname!, out _);
            }

            // Only touches a client already cached under the new key. If none is cached,
            // GetOrAddClient later reads the credentials that AddOrUpdate persists below.
            await UpdateClientCredentials(hostname, contract.Username, contract.Password);

            var user = await _braneMexLiveApiUserService.AddOrUpdate(contract);

            if (hostnameChanged)
            {
                await UpdateVideoStreamUrlsForHostnameChange(oldHostname!, hostname);
            }

            // The event is built from the persisted user rather than from the incoming contract,
            // so it carries the generated Id and the normalized HostName.
            await _braneMexLiveApiUserSynchronizationSubservice.PublishCreateOrUpdateEvent(
                 new BranemexLiveApiUserContract
                 {
                     Id = user.Id,
                     HostName = user.HostName,
                     Username = user.Username,
                     Password = user.Password
                 }, user.Id, user.DateCreated);

            return new AddOperationResultContract(user.Id, true);
        }

        // --- MACS Methods ---

        public async Task<DataResultContract<MacsMapsResponseContract>> GetMacsMaps(Guid resourceId)
        {
            var (baseUrl, source) = await _missionResourceStreamService.GetMacsBranemexBaseUrlAndSourceAsync(resourceId);
            
            // The base URL returned for the resource is used unchanged as both the cache key and
            // the credential lookup key, so it must match a stored user's HostName.
            var client = await GetOrAddClient(baseUrl);
            var (maps, success, error) = await client.GetMacsMaps();

            // Relative map URLs are made absolute against MapBaseUrl: MapBaseUrl "base/" and Url
            // "/a.png" become "base/a.png". URLs starting with "http", which includes https, are
            // kept as they are. ResourceId is set only inside this branch, so a failed call or an
            // empty MapBaseUrl returns maps without it.
            if (success && maps.Maps != null && !string.IsNullOrEmpty(maps.MapBaseUrl))
            {
                foreach (var map in maps.Maps)
                {
                    if (!string.IsNullOrEmpty(map.Url) && !map.Url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                    {
                        map.Url = maps.MapBaseUrl.TrimEnd('/') + "/" + map.Url.TrimStart('/');
                    }
                    map.ResourceId = resourceId;
                }
            }

            return new DataResultContract<MacsMapsResponseContract> { Data = maps, Success = success, Message = error };
        }

        public async Task<OperationResultContract> SetMacsMap(MacsMapContract contract)
        {
            var (baseUrl, source) = await _missionResourceStreamService.GetMacsBranemexBaseUrlAndSourceAsync(contract.ResourceId);
            
            var client = await GetOrAddClient(baseUrl);
            
            // The device-side contract states activity the other way round: an active map is sent
            // with Frozen false, an inactive one with Frozen true.
            var mapContract = new MacsBranemexMapContract
            {
                Source = source,
                Url = contract.Url,
                Frozen = !contract.IsActive,
                Tonemappinglist = contract.Tonemappinglist
            };

            bool success = await client.SetMacsMap(mapContract);
            return new OperationResultContract(success);
        }

        public async Task<OperationResultContract> DeleteMacsMap(Guid resourceId, string url)
        {
            var (baseUrl, source) = await _missionResourceStreamService.GetMacsBranemexBaseUrlAndSourceAsync(resourceId);
            
            var client = await GetOrAddClient(baseUrl);
            bool success = await client.DeleteMacsMap(url);
            return new OperationResultContract(success);
        }

        public async Task<OperationResultContract> ClearMacsMap(Guid resourceId, string url)
        {
            var (baseUrl, source) = await _missionResourceStreamService.GetMacsBranemexBaseUrlAndSourceAsync(resourceId);
            
            var client = await GetOrAddClient(baseUrl);
            var (success, msg) = await client.ClearMacsMap(url);
            return new OperationResultContract(success, msg);
        }

        public async Task<DataResultContract<MacsDroneSensorsResponseContract>> GetDroneSensors(Guid resourceId)
        {
            var (baseUrl, source) = await _missionResourceStreamService.GetMacsBranemexBaseUrlAndSourceAsync(resourceId);
            
            var client = await GetOrAddClient(baseUrl);
            // Unlike the map calls, the sensor request is scoped to the source returned alongside
            // the base URL.
            var (contract, success, error) = await client.GetDroneSensors(source);
            return new DataResultContract<MacsDroneSensorsResponseContract> { Data = contract, Success = success, Message = error };
        }

        public async Task<DataResultContract<MacsBranemexMapContract>> GetMacsSensorSettings(Guid resourceId, string mapName)
        {
            var (baseUrl, _) = await _missionResourceStreamService.GetMacsBranemexBaseUrlAndSourceAsync(resourceId);
            var client = await GetOrAddClient(baseUrl);
            var (tonemappings, success, error) = await client.GetMacsMap(mapName);
            return new DataResultContract<MacsBranemexMapContract> { Data = tonemappings, Success = success, Message = error };
        }

        /// <summary>
        /// Returns the cached client for the key, or builds one and logs it in with the stored
        /// credentials. A client whose login fails is still returned for this call but is not
        /// cached, so the next call retries creation and login. A missing user throws from
        /// GetCredentials while the semaphore is held, and the finally block still releases it.
        /// </summary>
        private async Task<IBranemexLiveApiClient> GetOrAddClient(string url)
        {
            await _semaphoreSlim.WaitAsync();
            try
            {
                if (_branemexLiveApiClients.TryGetValue(url, out IBranemexLiveApiClient client))
                {
                    return client;
                }

                var newClient = new BranemexLiveApiClient(url, _appSettingsService, _configuration, _logger);

                var (username, password) = GetCredentials(url);

                if (await newClient.SetCredentials(username, password))
                {
                    _branemexLiveApiClients.TryAdd(url, newClient);
                }

                return newClient;
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

        private (string username, string password) GetCredentials(string hostname)
        {
            var user = (_branemexLiveApiUserRepository.GetFirstOrDefault(x =>
                  x.HostName.Equals(hostname)) ?? throw new Exception("User not found"));

            return (user.Username, user.Password);
        }

        private async Task UpdateClientCredentials(string url, string username, string password)
        {
            await _semaphoreSlim.WaitAsync();
            try
            {
                if (_branemexLiveApiClients.TryGetValue(url, out IBranemexLiveApiClient client))
                {
                    await client.SetCredentials(username, password);
                }
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Resolves a video source's host key through the VideoStreamUrl whose ExternalId equals
        /// the given id. A missing record throws, and a malformed stored URL makes the Uri
        /// constructor throw.
        /// </summary>
        private string GetHostAndPortByVideoSourceId(string videoSourceId)
        {
            var videoUrl = (_videoStreamUrlRepository.GetFirstOrDefault(x => x.ExternalId == videoSourceId) ?? throw new Exception("Video stream url not found"));

            return GetHostAndPort(videoUrl.Url);
        }

        private string GetHostAndPort(string urlString)
        {
            Uri url = new(urlString);
            return url.Port != -1 ? $"{url.Scheme}://{url.Host}:{url.Port}" : url.Scheme + "://" + url.Host;
        }

        /// <summary>
        /// Updates all VideoStreamUrl records that contain the old hostname,
        /// replacing it with the new hostname.
        /// </summary>
        private async Task UpdateVideoStreamUrlsForHostnameChange(string oldHostname, string newHostname)
        {
            // Rows are loaded into memory with AsEnumerable because GetHostAndPort cannot be
            // translated into a query. TryCreate filters out values that are not absolute URLs, so
            // GetHostAndPort never sees them.
            var affectedStreamUrls = _videoStreamUrlRepository.GetAll().AsEnumerable()
        .Where(v => Uri.TryCreate(v.Url, UriKind.Absolute, out _)
            && GetHostAndPort(v.Url).Equals(oldHostname, StringComparison.OrdinalIgnoreCase)).ToList();

            foreach (var videoStreamUrl in affectedStreamUrls)
            {
                var updatedContract = new VideoStreamUrlContract(videoStreamUrl)
                {
                    Url = newHostname + new Uri(videoStreamUrl.Url).GetComponents(UriComponents.PathAndQuery | UriComponents.Fragment, UriFormat.UriEscaped)
                };

                await _videoStreamUrlService.Edit(updatedContract);
            }
        }
    }
}
