/*
 * Manages MANV records through a repository. AddUpdate creates or edits a record found by Id or
 * external id, ConnectToMission links an unlinked record to an existing mission, and the read
 * methods map stored entities to AddEditMANVContract. The Get lookups return an empty contract
 * rather than null when nothing matches, so callers test the returned Id for null to tell found
 * from missing. AddUpdate and ConnectToMission write inside a transaction scope and commit only
 * after the repository call succeeds. They catch repository exceptions and return them as a failed
 * result with Guid.Empty.
 */
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;
using Framework.DataAccess.DataContext;
using System.Linq;
using Microsoft.EntityFrameworkCore.Storage;
using Common.Extensions;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Bogus.DataSets;
using Bogus;
using Common.Extensions;
using System.Runtime.CompilerServices;
using MiviZo.RestApi.Contracts.Victim;
using DomainServices.Interfaces.Missions;

[assembly: InternalsVisibleTo("DomainServices.Tests")]
namespace DomainServices.Services.Victims
{
    internal class MANVService : IMANVService
    {
        private readonly IRepository<MANVs> manvRepository;
        private readonly IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;
        private readonly IMissionService missionService;

        public MANVService(IRepository<MANVs> manvRepository,
            IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider,
            IMissionService missionService)
        {
            this.manvRepository = manvRepository;
            this.dataContextProvider = dataContextProvider;
            this.missionService = missionService;
        }
        public async Task<DomainServices.Contracts.Common.AddOperationResultContract> AddUpdate(AddEditMANVContract contract)
        {
            // A null contract throws, unlike an invalid contract, which gets a failed result.
            if (contract is null) throw new System.ArgumentNullException();
            // Validation rejects a blank external id before any lookup, so the external-id branch
            // below always has a value to search with.
            if (!validateContract(contract))
            {
                return new DomainServices.Contracts.Common.AddOperationResultContract(Guid.Empty, false, "Contract not valid");
            }

            AddEditMANVContract existingManv = null;
            // Id takes precedence over externalId. Because validation guarantees an external id,
            // existingManv is always assigned here.
            if (contract.Id != null)
                existingManv = await Get(contract.Id.Value);
            else if (!contract.externalId.IsNullOrWhiteSpace())
                existingManv = await Get(contract.externalId);

            // Get returns an empty contract on a miss, so a null Id means create. A supplied Id
            // that matches no record also falls into the create branch.
            if (existingManv.Id == null)
            {
                // create new
                try
                {
                    await using var scope = this.dataContextProvider.CreateTransactionScope();
                    // The new key is whatever AddAsync returns; contract.Id is not used for the
                    // new record.
                    var id = await this.manvRepository.AddAsync(new MANVs()
                    {
                        MANVDescription = contract.Description,
                        MANV_Einsatznummer = contract.MANV_Einsatznummer,
                        ExternalId = contract.externalId,
                        StartDate = contract.StartDate ?? DateTime.UtcNow,
                        Title = contract.Title,
                        DateCreated = DateTime.UtcNow,
                        DateModified = DateTime.UtcNow,
                    });

                    // Commit runs only after AddAsync succeeds. An exception skips it and goes to
                    // the catch.
                    await scope.CommitAsync();
                    return new DomainServices.Contracts.Common.AddOperationResultContract(id, true, "");
                }
                catch (Exception ex)
                {
                    return new DomainServices.Contracts.Common.AddOperationResultContract(Guid.Empty, false, ex.Message);
                }
            }
            else
            {
                // edit existing
                try
                {
                    await using var scope = this.dataContextProvider.CreateTransactionScope();
                     // The entity is reloaded because existingManv is a contract copy, not the
                     // entity the repository updates.
                     var manv = this.manvRepository.GetSingleById(existingManv.Id.Value);
             
                    manv.ExternalId = contract.externalId;
                    manv.DateModified = DateTime.UtcNow;
                    manv.MANVDescription = contract.Description; 
                    manv.MANV_Einsatznummer = contract.MANV_Einsatznummer;
                    // An edit without StartDate replaces the stored start with the current time; a
                    // record started yesterday would then show today.
                    manv.StartDate = contract.StartDate ?? DateTime.UtcNow;
                    manv.Title = contract.Title;

                    await this.manvRepository.UpdateAsync(manv);

                    await scope.CommitAsync();
                    return new DomainServices.Contracts.Common.AddOperationResultContract(manv.Id, true, "");
                }
                catch (Exception ex)
                {
                    return new DomainServices.Contracts.Common.AddOperationResultContract(Guid.Empty, false, ex.Message);
                }
            }
        }

        /// <summary>
        /// The only rule is a non-blank external id, so "  " fails while any other text passes.
        /// </summary>
        private bool validateContract(AddEditMANVContract contract)
        {
            if (string.IsNullOrWhiteSpace(contract.externalId))
            {
                return false;
            }
            return true;
        }

        public async Task<OperationResultContract> ConnectToMission(Guid missionID, Guid? manvid, string externalId)
        {
            OperationResultContract result = new OperationResultContract();
            result.Success = true;

            AddEditMANVContract existingManv = null;
            // manvid is preferred over externalId. With neither given, existingManv stays null and
            // the next check rejects it.
            if (manvid.HasValue)
                existingManv = await Get(manvid.Value);
            else if (!string.IsNullOrWhiteSpace(externalId))
                existingManv = await Get(externalId);

            if (existingManv == null || existingManv.Id == null)
            {
                return new OperationResultContract(false, "Invalid MANV ID/ExternalID");
            }

            // A MANV is linked to at most one mission, so an already linked record is refused
            // rather than relinked.
            if (existingManv.MissionId.HasValue)
            {
                return new OperationResultContract(false, "MANV Already Connected!");
            }

            if (missionService.Get(missionID) == null)
            {
                return new DomainServices.Contracts.Common.AddOperationResultContract(Guid.Empty, false, "Mission does not Exist!");
            }

            try
            {
                await using var scope = this.dataContextProvider.CreateTransactionScope();

                // Only MissionId and DateModified change on the stored entity.
                var manv = await this.manvRepository.GetSingleByIdAsync(existingManv.Id.Value);
                manv.DateModified = DateTime.UtcNow;
                manv.MissionId = missionID;

                await this.manvRepository.UpdateAsync(manv);

                await scope.CommitAsync();
                // The success result carries the MANV id, not the mission id.
                return new DomainServices.Contracts.Common.AddOperationResultContract(manv.Id, true, "");
            }
            catch (Exception ex)
            {
                return new DomainServices.Contracts.Common.AddOperationResultContract(Guid.Empty, false, ex.Message);
            }
        }

        public async Task<OperationResultContract> DeleteMany(ListIdsContract contract, DateTime? dateDeleted = null)
        {
            // Ids with no matching record are ignored and success is returned regardless. Given
            // three ids of which one exists, only that one is deleted.
            var manvs = this.manvRepository.GetMany(m => contract.Ids.Contains(m.Id)).ToList();
            this.manvRepository.DeleteRange(manvs);
            return new OperationResultContract(true, "");
        }

        public async Task<AddEditMANVContract> Get(Guid id)
        {
            // No match gives an empty contract whose Id is null, not a null reference.
            var manv = await this.manvRepository.GetSingleOrDefaultAsync(m => m.Id == id);
            if (manv == null)
            {
                return new AddEditMANVContract();
            }
            var contract = new AddEditMANVContract()
            {
                Id = manv.Id,
                MissionId = manv.MissionId,
                externalId = manv.ExternalId,
                StartDate = manv.StartDate,
                Description = manv.MANVDescription,
                MANV_Einsatznummer = manv.MANV_Einsatznummer,
                Title = manv.Title
            };

            return contract;
        }
        public async Task<AddEditMANVContract> Get(string externalId)
        {
            // The external id is resolved to a key first, then the record is loaded again through
            // Get(Guid).
            var manvId = await GetMANVIdByExternalId(externalId);

            if(manvId == null)
            {
                return new AddEditMANVContract();
            }

            return await this.Get(manvId.Value);
        }

        public async Task<List<AddEditMANVContract>> GetAll(bool? connected)
        {
            List<AddEditMANVContract> result = new List<AddEditMANVContract>();
            // The shared data context scope stays open while the query is built and materialised
            // below.
            using var sharedDataScope = dataContextProvider.CreateSharedDataContextScope();
            IQueryable<MANVs> manvQuery = this.manvRepository.GetAll();

            // All rows are loaded, and the connected filter is applied in memory afterwards.
            var manvs = manvQuery.ToList();
            foreach (var manv in manvs)
            {
                if (connected != null)
                {
                    // connected = true keeps records with a MissionId, false keeps those without
                    // one, and null (the else branch) keeps every record.
                    if (connected.Value == manv.MissionId.HasValue)
                    {
                        result.Add(new AddEditMANVContract()
                        {
                            Id = manv.Id,
                            MissionId = manv.MissionId,
                            externalId = manv.ExternalId,
                            StartDate = manv.StartDate,
                            Description = manv.MANVDescription,
                            MANV_Einsatznummer = manv.MANV_Einsatznummer,
                            Title = manv.Title
                        });

                    }
                }
                else
                {
                    result.Add(new AddEditMANVContract()
                    {
                        Id = manv.Id,
                        MissionId = manv.MissionId,
                        externalId = manv.ExternalId,
                        StartDate = manv.StartDate,
                        Description = manv.MANVDescription,
                        MANV_Einsatznummer = manv.MANV_Einsatznummer,
                        Title = manv.Title
                    });
                }
            }
            return result;
        }

        public Task<Guid?> GetMANVIdByExternalId(string externalId)
        {
            // The synchronous repository call runs on the thread pool. The first match wins if
            // external ids repeat, and no match yields null.
            return Task.Run(() => this.manvRepository.GetFirstOrDefault(m => m.ExternalId == externalId)?.Id);
        }
    }
}
