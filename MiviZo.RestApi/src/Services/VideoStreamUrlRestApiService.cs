/*
 * Adapts video stream URL records for the REST layer. Reads project repository rows straight into
 * REST contracts, while writes validate name uniqueness, map to the domain contract and go through
 * the domain video stream URL service. Add acts as an upsert keyed on ExternalId, and delete by
 * external id first resolves the external id to an id. The two clear operations run SQL built by
 * the SQL provider through the repository.
 */
using MiviZo.RestApi.Contracts.Dictionary;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.VideoStreamUrls;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.VideoStreamUrls;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;

using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services;

public class VideoStreamUrlRestApiService(
    IVideoStreamUrlService videoStreamUrlService,
    IRepository<VideoStreamUrl> videoStreamUrlRepository, Common.Database.IDatabaseOperationsSqlProvider operationsSqlProvider
    )
    : IVideoStreamUrlRestApiService
{
    private readonly Common.Database.IDatabaseOperationsSqlProvider _operationsSqlProvider = operationsSqlProvider;

    public async Task<AddOperationResultContract> Add(VideoStreamUrlRestApiContract contract)
    {
        await ValidateContract(contract);

        VideoStreamUrlContract videoStreamUrlContract = GetAddEditContract(contract);
        VideoStreamUrl? videoStreamUrlOld = null;
        // An empty ExternalId skips the lookup, so such a request always goes to the service as a
        // new record.
        if (!string.IsNullOrEmpty(contract.ExternalId))
            videoStreamUrlOld = await videoStreamUrlRepository.GetFirstOrDefaultAsync(o => o.ExternalId == contract.ExternalId);
        if (videoStreamUrlOld is not null)
        {
            VideoStreamUrl videoStreamUrlNew = videoStreamUrlContract.GetEntity();
            //  existuje aktualizácia
            if (!videoStreamUrlOld.Equals(videoStreamUrlNew))
            {
                // The stored id replaces the request's Id so that the edit targets the existing
                // row.
                videoStreamUrlContract.Id = videoStreamUrlOld.Id;
                OperationResultContract result = await Update(videoStreamUrlContract);
                return new AddOperationResultContract(videoStreamUrlOld.Id, result.Success, result.Message);
            }
            else
            {
                return new AddOperationResultContract(videoStreamUrlOld.Id, true, "");
            }
        }

        return await videoStreamUrlService.Add(videoStreamUrlContract);
    }

    private VideoStreamUrlContract GetAddEditContract(VideoStreamUrlRestApiContract contract)
    {
        return new VideoStreamUrlContract
        {
            Name = contract.Name,
            Url = contract.Url,
            ExternalId = contract.ExternalId,
            CanSwitchCamera = contract.CanSwitchCamera,
            Id = contract.Id,
        };
    }

    public async Task<OperationResultContract> DeleteByExternalId(string externalId)
    {
        // If no row matches, the default Guid is still passed on to DeleteById. More than one
        // match makes SingleOrDefaultAsync throw.
        Guid id = await videoStreamUrlRepository
            .GetAll()
            .Where(o => o.ExternalId == externalId)
            .Select(o => o.Id)
            .SingleOrDefaultAsync();


        return await DeleteById(id);
    }

    public async Task<OperationResultContract> DeleteById(Guid id)
    {
        // DeleteMany takes a list, so the single id is wrapped in a one-element ListIdsContract.
        ListIdsContract listIdsDelete = new()
        {
            Ids = [id]
        };
        return await videoStreamUrlService.DeleteMany(listIdsDelete);
    }

    public async Task<List<VideoStreamUrlRestApiContract>> Get()
    {
        return await GetVideoStreamUrlForRestApi();
    }

    public async Task<VideoStreamUrlRestApiContract?> Get(Guid id)
    {
        return (await GetVideoStreamUrlForRestApi(id)).SingleOrDefault();
    }

    public async Task<VideoStreamUrlRestApiContract?> GetByExternalId(string externalId)
    {
        // An empty externalId disables the filter, so the whole table is read. SingleOrDefault
        // then returns null for zero rows and throws for more than one.
        return (await GetVideoStreamUrlForRestApi(externalId: externalId)).SingleOrDefault();
    }

    public async Task<OperationResultContract> ClearStreamList(string prefix)
    {
        try
        {
            // Normalises the prefix: * becomes %, cam becomes cam%, and a value that already
            // contains %, such as a%b, is left as is.
            if (prefix == "*")
                prefix = "%";
            else
            if (!prefix.Contains("%"))
                prefix += "%";
            FormattableString sql = _operationsSqlProvider.GetClearVideoStreamUrlsSql(prefix, false);
            int res = await videoStreamUrlRepository.ExecuteSqlRaw(sql);
            return new OperationResultContract(true, string.Empty);
        }
        catch (Exception e)
        {

            // Any failure, including one from the SQL provider, is returned as an unsuccessful
            // result carrying the exception message instead of being thrown.
            return new OperationResultContract(false, e.Message);
        }
    }

    public async Task<OperationResultContract> ClearAllUrls()
    {
        try
        {
            // Passes an empty prefix with the flag set to true, whereas ClearStreamList passes
            // false.
            FormattableString sql = _operationsSqlProvider.GetClearVideoStreamUrlsSql(string.Empty, true);
            int res = await videoStreamUrlRepository.ExecuteSqlRaw(sql);
            return new OperationResultContract(true, string.Empty);
        }
        catch (Exception e)
        {

            return new OperationResultContract(false, e.Message);
        }
    }

    public async Task<bool> IsExternalIdUnique(string externalId)
    {
        return true;
    }

    /// <summary>
    /// The route id overrides any Id in the body, and validation runs before mapping.
    /// </summary>
    public async Task<OperationResultContract> Update(Guid id, VideoStreamUrlRestApiContract contract)
    {
        await ValidateContract(contract);
        VideoStreamUrlContract videoStreamUrlContract = GetAddEditContract(contract);
        videoStreamUrlContract.Id = id;
        return await Update(videoStreamUrlContract);
    }

    /// <summary>
    /// Skips validation; Add reaches this only after ValidateContract has already run.
    /// </summary>
    private async Task<OperationResultContract> Update(VideoStreamUrlContract contract)
    {
        return await videoStreamUrlService.Edit(contract);
    }

    private async Task<List<VideoStreamUrlRestApiContract>> GetVideoStreamUrlForRestApi(Guid? id = null, string? externalId = null)
    {
        // Filters are added only when given, and the projection is composed onto the same
        // IQueryable before ToListAsync executes it.
        IQueryable<VideoStreamUrl> videoStreamUrls = videoStreamUrlRepository.GetAll();

        if (id.HasValue)
            videoStreamUrls = videoStreamUrls.Where(m => m.Id == id);

        if (!string.IsNullOrEmpty(externalId))
            videoStreamUrls = videoStreamUrls.Where(m => m.ExternalId == externalId);

        return await videoStreamUrls
            .Select(o => new VideoStreamUrlRestApiContract
            {
                ExternalId = o.ExternalId,
                Id = o.Id,
                Url = o.Url,
                Name = o.Name,
                CanSwitchCamera = o.CanSwitchCamera
            }).ToListAsync();

    }

    private async Task ValidateContract(VideoStreamUrlRestApiContract contract)
    {
        // A name clashes only with a row that has a different ExternalId. Resending a record under
        // its own ExternalId with an unchanged name therefore passes, while reusing another
        // record's name throws an InvalidOperationException that Add and Update do not catch.
        if (await videoStreamUrlRepository.AnyAsync(o => o.Name == contract.Name && o.ExternalId != contract.ExternalId))
        {
            throw new InvalidOperationException("VideoStream with $Name: $" + contract.Name + " must be unique");
        }
    }
}
