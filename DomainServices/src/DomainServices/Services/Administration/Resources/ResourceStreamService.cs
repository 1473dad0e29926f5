/*
 * Manages a resource's stream settings: its login, its encrypted password and its list of stream
 * URLs, held as a ResourceStream with ResourceStreamUrl children. UpsertResourceStream replaces
 * the whole set in one transaction. It drops stored URLs the caller no longer lists and merges the
 * rest through UpsertUrls. The add, update and delete methods act on a single URL and publish a
 * matching event through the synchronization subservice. Overloads that take an external resource
 * id resolve it to the internal Guid first, then delegate to the Guid-based versions. RGB entries
 * point at a VideoStreamUrl record instead of holding a URL string of their own.
 */
using Common.Enums.EntityEnums;
using Common.Security;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Administration.Resources
{
    /// <summary>
    /// Holds no state beyond the injected dependencies; every method reads the rows it needs
    /// itself.
    /// </summary>
    public class ResourceStreamService : IResourceStreamService
    {
        private readonly IRepository<ResourceStream> resourceStreamRepository;
        private readonly IRepository<ResourceStreamUrl> resourceStreamUrlRepository;
        private readonly IRepository<Resource> resourceRepository;
        private readonly IResourceStreamSynchronizationSubservice resourceStreamSynchronizationSubservice;
        /// <summary>
        /// Supplies the transaction scopes used by UpsertResourceStream and AddStreamUrl; the
        /// update and delete methods run without one.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        /// <summary>
        /// Used only by UpsertUrls, to check that an RGB entry's referenced video stream URL exists
        /// or to find it by its URL text.
        /// </summary>
        private readonly IRepository<VideoStreamUrl> videoStreamUrlRepository;

        public ResourceStreamService(
            IRepository<ResourceStream> resourceStreamRepository,
            IRepository<ResourceStreamUrl> resourceStreamUrlRepository,
            IRepository<Resource> resourceRepository,
            IResourceStreamSynchronizationSubservice resourceStreamSynchronizationSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IRepository<VideoStreamUrl> videoStreamUrlRepository)
        {
            this.resourceStreamRepository = resourceStreamRepository;
            this.resourceStreamUrlRepository = resourceStreamUrlRepository;
            this.resourceRepository = resourceRepository;
            this.resourceStreamSynchronizationSubservice = resourceStreamSynchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
            this.videoStreamUrlRepository = videoStreamUrlRepository;
        }
        public async Task UpsertResourceStream(Guid resourceId, ResourceStreamAddEditContract streamAddEditContract)
        {
            try
            {
                // CommitAsync is reached only at the end of the non-null branch. A null contract,
                // or an exception at any step, leaves the scope uncommitted when it is disposed.
                using var scope = dataContextProvider.CreateTransactionScope();

                // Returns the stored stream with its Urls loaded, or an unsaved one for this
                // resource. An Id of Guid.Empty is what selects the insert branch below.
                var stream = await GetStream(resourceId);

                if (streamAddEditContract != null)
                {
                    stream.Login = streamAddEditContract.Login;
                    // An empty or null password clears the stored password and salt instead of
                    // keeping the old ones, so the password must be sent again on every edit to
                    // stay set.
                    if (!string.IsNullOrEmpty(streamAddEditContract.Password))
                    {
                        // The helper returns the ciphertext together with its salt, and both are
                        // stored on the stream.
                        EncryptResult encryptResult = global::Common.Encryption.RijndaelManagedEncryption.EncryptRijndael(streamAddEditContract.Password);
                        stream.EncryptedPassword = encryptResult.EncryptedValue;
                        stream.PasswordSalt = encryptResult.Salt;
                    }
                    else
                    {
                        stream.EncryptedPassword = null;
                        stream.PasswordSalt = null;
                    }
                    // A new stream has no stored URLs to prune, so it is added and the contract
                    // URLs are merged into its list before a single save.
                    if (stream.Id == Guid.Empty)
                    {
                        await resourceStreamRepository.AddAsync(stream);
                        await UpsertUrls(streamAddEditContract, stream);
                        await resourceStreamRepository.SaveChangesAsync();
                    }
                    else
                    {
                        //detect deleted urls
                        if (stream.Urls != null && stream.Urls.Count > 0)
                        {
                            // A null Urls list in the contract leaves the stored URLs alone:
                            // nothing is pruned here and UpsertUrls returns at once. An empty list
                            // matches nothing, so every stored URL is pruned.
                            if (streamAddEditContract.Urls != null)
                            {
                                //not deleted urls
                                var notDelted = stream.Urls.Where(x => streamAddEditContract.Urls.Any(u =>
                                {
                                    //matches by contract contains urlId or videoStreamUrlId or part of url
                                    return (u.Id != default && x.Id == u.Id) ||
                                    (x.VideoStreamUrlId != null && x.VideoStreamUrlId == u.VideoStreamUrlId) ||
                                    (!string.IsNullOrEmpty(x.Url) && x.Url == u.Url);
                                }));
                                // A stored URL survives if some contract entry has its non-default
                                // Id, the same non-null VideoStreamUrlId, or exactly the same
                                // non-empty Url string (case-sensitive, type not compared). ToList
                                // materializes the result before the loop below removes items from
                                // stream.Urls, which the lazy notDelted query reads.
                                var delted = stream.Urls.Where(x => !notDelted.Contains(x)).ToList();
                                if (delted.Any())
                                {
                                    // Removed rows are also taken out of the loaded collection, so
                                    // UpsertUrls cannot match a contract entry to a deleted URL
                                    // and update it.
                                    await resourceStreamUrlRepository.DeleteRangeAsync(delted);                                    
                                    foreach (var d in delted)
                                    {
                                        stream.Urls.Remove(d);
                                    }
                                }
                            }                           
                        }

                        // UpsertUrls matches and merges the remaining contract entries, including
                        // resolving RGB references. The save then writes the deletions, updates
                        // and inserts together before the scope commits.
                        await UpsertUrls(streamAddEditContract, stream);
                        await resourceStreamRepository.SaveChangesAsync();
                    }

                    await scope.CommitAsync();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Throws, through GetResourceId, when the external id matches no resource or more than
        /// one.
        /// </summary>
        public async Task<List<MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlRestApiContract>> GetStreamUrls(string externalResourceId)
        {
            var resourceId = await GetResourceId(externalResourceId);
            return await GetStreamUrls(resourceId);
        }
        public async Task<List<MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlRestApiContract>> GetStreamUrls(Guid resourceId)
        {
            // The projection runs inside the database query. A resource without a stream or URLs
            // yields an empty list, not null.
            var dbResult = await resourceStreamUrlRepository.GetMany(x => x.ResourceStream.ResourceId == resourceId).Select(x => new MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlRestApiContract()
            {
                Id = x.Id,
                ExternalId = x.ExternalId,
                Type = x.Type,
                Url = x.Url
            }).ToListAsync();
            return dbResult;
        }

        public async Task<MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlRestApiContract> GetStreamUrl(Guid resourceId, Guid id)
        {
            // Filtering by resourceId as well means an id from another resource's stream returns
            // null instead of that URL.
            var urlEntity = await resourceStreamUrlRepository.GetFirstOrDefaultAsync(x => x.ResourceStream.ResourceId == resourceId && x.Id == id);

            if (urlEntity == null)
            {
                return null;
            }
            return new MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlRestApiContract()
            {
                ExternalId = urlEntity.ExternalId,
                Id = urlEntity.Id,
                Type = urlEntity.Type,
                Url = urlEntity.Url
            };
        }
        public async Task<MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlRestApiContract> GetStreamUrl(Guid resourceId, string externalId)
        {
            // The externalId != null term makes a null argument match nothing, so it cannot select
            // a URL whose ExternalId is unset.
            var urlEntity = await resourceStreamUrlRepository.GetFirstOrDefaultAsync(x => x.ResourceStream.ResourceId == resourceId && externalId != null && x.ExternalId == externalId);

            if (urlEntity == null)
            {
                return null;
            }
            return new MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlRestApiContract()
            {
                ExternalId = urlEntity.ExternalId,
                Id = urlEntity.Id,
                Type = urlEntity.Type,
                Url = urlEntity.Url
            };
        }
        public async Task<AddOperationResultContract> AddStreamUrl(MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlAddEditRestApiContract contract, DateTime? dateCreated = null)
        {
            // The stream insert, the URL insert and the event publication all happen before
            // CommitAsync. An exception among them leaves the scope uncommitted.
            using var scope = dataContextProvider.CreateTransactionScope();
            // A stream is created lazily: the first URL added for a resource creates its
            // ResourceStream with no login or password.
            var stream = await resourceStreamRepository.GetFirstOrDefaultAsync(x => x.ResourceId == contract.ResourceId);
            if (stream == null)
            {
                stream = new ResourceStream { ResourceId = contract.ResourceId };
                await resourceStreamRepository.AddAsync(stream);
            }
            // The contract's Id is used as given. DateCreated falls back to the current UTC time,
            // and the same value is passed to the event.
            var urlEntity = new ResourceStreamUrl
            {
                Id = contract.Id,
                Url = contract.Url,
                ResourceStreamId = stream.Id,
                Type = contract.Type,
                ExternalId = contract.ExternalId,
                DateCreated = dateCreated ?? DateTime.UtcNow
            };
            // The event and the result report the id returned by the repository.
            var id = await resourceStreamUrlRepository.AddAsync(urlEntity);
            await resourceStreamSynchronizationSubservice.PublishAddResourceStreamUrlEvent(contract, id, urlEntity.DateCreated, urlEntity.SiteId);
            await scope.CommitAsync();
            return new AddOperationResultContract(id, true, "");
        }
        public async Task<OperationResultContract> UpdateStreamUrl(MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlAddEditRestApiContract contract, DateTime? dateModified = null)
        {
            // Runs without a transaction scope, unlike AddStreamUrl.
            var stream = await resourceStreamRepository.GetSingleAsync(x => x.ResourceId == contract.ResourceId);
            // With no Id in the contract, the URL is found by ExternalId within this resource's
            // stream. Otherwise it is looked up by Id alone.
            var resourceStreamUrl = contract.Id == Guid.Empty ? await resourceStreamUrlRepository.GetSingleAsync(x => x.ResourceStreamId == stream.Id && x.ExternalId == contract.ExternalId) : await
           resourceStreamUrlRepository.GetSingleByIdAsync(contract.Id);
            var urlEntity = resourceStreamUrl;
            // Only Url and Type change here; ExternalId, VideoStreamUrlId and the favourite flag
            // keep their stored values.
            urlEntity.Url = contract.Url;
            urlEntity.Type = contract.Type;
            // Without a dateModified argument, the stored DateModified stays as it is, and that
            // earlier value is what the event carries.
            if (dateModified.HasValue)
            {
                urlEntity.DateModified = dateModified.Value;
            }
            await resourceStreamUrlRepository.UpdateAsync(urlEntity);
            await resourceStreamSynchronizationSubservice.PublishEditResourceStreamUrlEvent(contract, urlEntity.Id, urlEntity.DateModified, urlEntity.SiteId);
            return new OperationResultContract();
        }

        /// <summary>
        /// Wraps the REST contract with the resource id, so DateCreated defaults to the current UTC
        /// time in the add-edit overload.
        /// </summary>
        public Task<AddOperationResultContract> AddStreamUrl(Guid resourceId, MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlRestApiContract contract)
        {
            return this.AddStreamUrl(new MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlAddEditRestApiContract(resourceId, contract));
        }
        /// <summary>
        /// Resolves the external id first; GetResourceId throws unless exactly one resource carries
        /// it.
        /// </summary>
        public async Task<AddOperationResultContract> AddStreamUrl(string externalResourceId, MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlRestApiContract contract)
        {
            var resourceId = await GetResourceId(externalResourceId);
            return await AddStreamUrl(new MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlAddEditRestApiContract(resourceId, contract));
        }
        public Task<OperationResultContract> UpdateStreamUrl(Guid resourceId, MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlRestApiContract contract)
        {
            return this.UpdateStreamUrl(new MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlAddEditRestApiContract(resourceId, contract));
        }
        public async Task<OperationResultContract> UpdateStreamUrl(string externalResourceId, MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlRestApiContract contract)
        {
            var resourceId = await GetResourceId(externalResourceId);
            return await UpdateStreamUrl(new MiviZo.RestApi.Contracts.Resource.ResourceStreamUrlAddEditRestApiContract(resourceId, contract));
        }
        public async Task<OperationResultContract> DeleteStreamUrl(Guid resourceId, Guid resourceStreamUrlId)
        {
            // Loads the resource with its stream and URLs in one query; GetResourceWithUrls throws
            // if the resource does not exist.
            var resource = await GetResourceWithUrls(resourceId);
            // Matching runs in memory on this resource's loaded URLs only. A miss returns a
            // failure result with an empty message.
            var urlEntity = resource.StreamInformation.Urls.SingleOrDefault(x => x.Id == resourceStreamUrlId);
            if (urlEntity != null)
            {
                await resourceStreamUrlRepository.DeleteAsync(urlEntity);
                // The event is stamped with the current UTC time, not with any date stored on the
                // URL.
                await resourceStreamSynchronizationSubservice.PublishDeleteResourceStreamUrlEvent(urlEntity.Id, resourceId, DateTime.UtcNow, urlEntity.SiteId);
                return new OperationResultContract();
            }
            else
            {
                return new OperationResultContract(false, "");
            }
        }
        public async Task<OperationResultContract> DeleteStreamUrl(Guid resourceId, string externalId)
        {
            var resource = await GetResourceWithUrls(resourceId);
            // The comparison runs in memory, so a null externalId matches a URL whose ExternalId
            // is null. SingleOrDefault throws if more than one URL shares the value.
            var urlEntity = resource.StreamInformation.Urls.SingleOrDefault(x => x.ExternalId == externalId);
            if (urlEntity != null)
            {
                await resourceStreamUrlRepository.DeleteAsync(urlEntity);
                await resourceStreamSynchronizationSubservice.PublishDeleteResourceStreamUrlEvent(urlEntity.Id, resourceId, DateTime.UtcNow, urlEntity.SiteId);
                return new OperationResultContract();
            }
            else
            {
                return new OperationResultContract(false, "");
            }
        }


        private async Task<Resource> GetResourceWithUrls(Guid resourceId)
        {
            // Eagerly loads StreamInformation and its Urls, which both delete methods search in
            // memory; SingleAsync throws when no resource has this id.
            return await resourceRepository.GetMany(x => x.Id == resourceId).Include(x => x.StreamInformation).ThenInclude(x => x.Urls).SingleAsync();
        }

        private async Task<ResourceStream> GetStream(Guid resourceId)
        {
            // The string include loads Urls so UpsertResourceStream can prune and update them on
            // the returned entity.
            var stream = await resourceStreamRepository.GetFirstOrDefaultAsync(r => r.ResourceId == resourceId, "Urls");
            if (stream == null)
                stream = new ResourceStream { ResourceId = resourceId };
            return stream;
        }
        /// <summary>
        /// Merges each contract entry into stream.Urls, adding or updating but never removing;
        /// pruning is done beforehand by the caller. Entries that cannot be resolved are skipped
        /// silently.
        /// </summary>
        private async Task UpsertUrls(ResourceStreamAddEditContract addEditContract, ResourceStream stream)
        {
            if (addEditContract.Urls == null)
            {
                return;
            }
            // A stream without loaded URLs, such as a new one, gets an empty list first.
            stream.Urls ??= new List<ResourceStreamUrl>();
            foreach (var url in addEditContract.Urls)
            {
                // An RGB entry must point to an existing VideoStreamUrl, given directly by id or
                // found by exact URL text; otherwise it is skipped.
                if (url.Type == ResourceStreamTypeEnum.RGB)
                {
                    if (url.VideoStreamUrlId != null && url.VideoStreamUrlId != Guid.Empty)
                    {
                        var vidUrl = await videoStreamUrlRepository.GetFirstOrDefaultAsync(n => n.Id == url.VideoStreamUrlId);
                        if (vidUrl == null)
                        {
                            continue;
                        }
                    }
                    else if (!string.IsNullOrEmpty(url.Url))
                    {
                        var vidUrl = await videoStreamUrlRepository.GetFirstOrDefaultAsync(n => n.Url == url.Url);
                        if (vidUrl == null)
                        {
                            continue;
                        }
                        // Writes the resolved id back onto the contract item, so the matching
                        // below and the stored entity both use the reference.
                        url.VideoStreamUrlId = vidUrl.Id;
                    }
                    else
                    {
                        continue;
                    }
                    // RGB entries store only the reference, so their Url is blanked. Apart from an
                    // explicit Id, they are then matched by VideoStreamUrlId and type.
                    url.Url = string.Empty;
                }
                else if (string.IsNullOrEmpty(url.Url))
                {
                    continue;
                }
                ResourceStreamUrl existingUrl = null;
                // An explicit Id is tried first. When it is default or not found, matching falls
                // back to the same VideoStreamUrlId and type, then to a case-insensitive Url and
                // the same type. Example: a stored non-RGB entry with Url "Cam1" and a contract
                // entry "CAM1" of the same type with no Id match, so the stored Url becomes
                // "CAM1".
                if (url.Id != default)
                {
                    existingUrl = stream.Urls.FirstOrDefault(x => x.Id == url.Id);
                }

                existingUrl ??= stream.Urls.FirstOrDefault(x =>
                {
                    if (x.VideoStreamUrlId != null && x.VideoStreamUrlId == url.VideoStreamUrlId && x.Type == url.Type)
                    {
                        return true;
                    }
                    else if (!string.IsNullOrEmpty(x.Url) && x.Url.Equals(url.Url, StringComparison.InvariantCultureIgnoreCase) && x.Type == url.Type)
                    {
                        return true;
                    }
                    return false;
                });

                // An unmatched entry becomes a new child linked through the ResourceStream
                // navigation. Its favourite flag is kept only for RGB entries and set to null for
                // other types.
                if (existingUrl == null)
                {
                    var resStreamUrl = new ResourceStreamUrl
                    {
                        ResourceStream = stream,
                        ExternalId = url.ExternalId,
                        Type = url.Type,
                        Url = url.Url,
                        VideoStreamUrlId = url.VideoStreamUrlId,
                        IsFavouriteVideoStreamUrl = url.Type != ResourceStreamTypeEnum.RGB ? null : url.IsFavouriteVideoStreamUrl
                    };
                    stream.Urls.Add(resStreamUrl);
                }
                else
                {
                    // ExternalId is overwritten only when the contract supplies one. Url, Type,
                    // VideoStreamUrlId and the favourite flag always take the contract's values.
                    var updUrl = stream.Urls.First(x => x.Id == existingUrl.Id);
                    if (!string.IsNullOrEmpty(url.ExternalId)) updUrl.ExternalId = url.ExternalId;
                    updUrl.Url = url.Url;
                    updUrl.Type = url.Type;
                    updUrl.VideoStreamUrlId = url.VideoStreamUrlId;
                    updUrl.IsFavouriteVideoStreamUrl = url.Type != ResourceStreamTypeEnum.RGB ? null : url.IsFavouriteVideoStreamUrl;
                }
            }
        }
        private async Task<Guid> GetResourceId(string externalResourceId)
        {
            // SingleAsync throws when the external id matches no resource or several.
            return await resourceRepository.GetMany(x => x.ExternalId == externalResourceId).Select(x => x.Id).SingleAsync();
        }
    }
}
