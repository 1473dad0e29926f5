/*
 * Creates, updates and reads the preventive fire-protection record attached to a landmark object,
 * together with its distributor rows and its links to incident contact persons. Add and Update
 * both take the contract, reconcile the two child collections in memory, publish a synchronization
 * event and rebuild the landmark object's card report. Update wraps this work in a transaction
 * scope that it commits at the end, while Add does not open one. Reading returns the record with
 * its landmark object details, and pairs it with the object's full contact list, sorted by name.
 */
using Common.Extensions;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.ObjectManagement.PreventiveFP;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.Reports;
using DomainServices.Interfaces.Reports.Internal.Subservices;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainServices.Services.ObjectManagement;

public class LandmarkObjectPreventiveFPService : ILandmarkObjectPreventiveFPService
{
    private readonly IRepository<LandmarkObjectPreventiveFP> landmarkObjectPreventiveFPRepository;
    private readonly IRepository<LandmarkObjectContact> landmarkObjectContactRepository;
    private readonly IRepository<LandmarkObjectPreventiveFPDistributor> landmarkObjectPreventiveFPDistributorRepository;
    private readonly IRepository<LandmarkObjectContactIncidentPerson> landmarkObjectContactIncidentPersonRepository;
    private readonly ILandmarkObjectContactService landmarkObjectContactService;
    private readonly ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice;
    private readonly IEntityPropertiesSetterService entityPropertiesSetterService;
    private readonly ILandmarkObjectCardReportSubservice landmarkObjectCardReportSubservice;
    /// <summary>
    /// Only Update uses this, to open the transaction scope.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    public LandmarkObjectPreventiveFPService(
        IRepository<LandmarkObjectPreventiveFP> landmarkObjectPreventiveFPRepository,
        IRepository<LandmarkObjectContact> landmarkObjectContactRepository,
        IRepository<LandmarkObjectContactIncidentPerson> landmarkObjectContactIncidentPersonRepository,
        IRepository<LandmarkObjectPreventiveFPDistributor> landmarkObjectPreventiveFPDistributorRepository,
        ILandmarkObjectContactService landmarkObjectContactService,
        ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice,
        IEntityPropertiesSetterService entityPropertiesSetterService,
        ILandmarkObjectCardReportSubservice landmarkObjectCardReportSubservice,
        IDataContextProvider<DataEntitiesContext> dataContextProvider
        )
    {
        this.landmarkObjectPreventiveFPRepository = landmarkObjectPreventiveFPRepository;
        this.landmarkObjectPreventiveFPDistributorRepository = landmarkObjectPreventiveFPDistributorRepository;
        this.landmarkObjectContactIncidentPersonRepository = landmarkObjectContactIncidentPersonRepository;
        this.landmarkObjectContactService = landmarkObjectContactService;
        this.landmarkObjectSynchronizationSubservice = landmarkObjectSynchronizationSubservice;
        this.entityPropertiesSetterService = entityPropertiesSetterService;
        this.landmarkObjectCardReportSubservice = landmarkObjectCardReportSubservice;
        this.dataContextProvider = dataContextProvider;
        this.landmarkObjectContactRepository = landmarkObjectContactRepository;
    }

    /// <summary>
    /// Builds the entity from the contract, stamps synchronization parameters when they are given,
    /// stores it, then fills its child collections.
    /// </summary>
    public async Task<AddOperationResultContract> Add(LandmarkObjectPreventiveFPContract contract, SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        var entity = contract.ToEntity();
        entity = entityPropertiesSetterService.ApplySynchronizationParams(entity, syncedEntityParams);

        await landmarkObjectPreventiveFPRepository.AddAsync(entity);

        // These run after AddAsync, so new distributor rows take entity.Id as it stands after the
        // add.
        await UpdateDistributors(contract, entity);
        await UpdateLandmarkObjectContactPersonIncidents(contract, entity);
        // The event carries the entity's id, creation date and site, taken after the entity has
        // been added.
        await landmarkObjectSynchronizationSubservice.PublishCreatePreventiveFpEvent(contract, entity.Id, entity.DateCreated, entity.SiteId);
        await landmarkObjectCardReportSubservice.CreateOrUpdateCard(contract.LandmarkObjectId);

        return new AddOperationResultContract(entity.Id);
    }

    public async Task<OperationResultContract> Update(LandmarkObjectPreventiveFPContract contract, SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        // Every step below runs inside this scope. If anything throws before CommitAsync, the
        // scope is disposed without being committed.
        await using var scope = dataContextProvider.CreateTransactionScope();

        // The record is looked up by landmark object id, not by its own id, and the first match is
        // used. Both child collections are included so the reconcile methods can compare against
        // them.
        var entity = await landmarkObjectPreventiveFPRepository
            .GetFirstOrDefaultAsync(
                    lo => lo.LandmarkObjectId == contract.LandmarkObjectId,
                    nameof(LandmarkObjectPreventiveFP.LandmarkObject),
                    nameof(LandmarkObjectPreventiveFP.LandmarkObjectPreventiveFPDistributors),
                    nameof(LandmarkObjectPreventiveFP.LandmarkObjectContactPersonIncidents)
                );

        contract.FillEntity(entity);
        entity = entityPropertiesSetterService.ApplySynchronizationParams(entity, syncedEntityParams);
        // The first save covers the scalar fields from FillEntity. The second save, after the
        // collections are reconciled, persists the added and removed child rows.
        await landmarkObjectPreventiveFPRepository.UpdateAsync(entity);

        await UpdateDistributors(contract, entity);
        await UpdateLandmarkObjectContactPersonIncidents(contract, entity);

        await landmarkObjectPreventiveFPRepository.UpdateAsync(entity);
        // The event carries DateModified, read after the saves.
        await landmarkObjectSynchronizationSubservice.PublishUpdatePreventiveFpEvent(contract, entity.Id, entity.DateModified, entity.SiteId);
        await landmarkObjectCardReportSubservice.CreateOrUpdateCard(contract.LandmarkObjectId);

        await scope.CommitAsync();

        return new OperationResultContract();
    }

    /// <summary>
    /// Reconciles the incident contact-person links against the contract by contact id. A link is
    /// added for each contract contact not yet linked, and every link whose contact is absent from
    /// the contract is removed, so an empty contract list removes them all.
    /// </summary>
    private async Task UpdateLandmarkObjectContactPersonIncidents(LandmarkObjectPreventiveFPContract contract, LandmarkObjectPreventiveFP landmarkObjectPreventiveFP)
    {
        foreach (var contact in contract.ContactsPersonIncident)
        {
            // The lookup includes links added earlier in this loop, so a contact id that appears
            // twice in the contract yields one link.
            var dbContact = landmarkObjectPreventiveFP.LandmarkObjectContactPersonIncidents.FirstOrDefault(s => s.LandmarkObjectContactId == contact.Id);

            if (dbContact == null)
            {
                landmarkObjectPreventiveFP.LandmarkObjectContactPersonIncidents.Add(
                    new LandmarkObjectContactIncidentPerson()
                    {
                        LandmarkObjectContactId = contact.Id,
                    });
            }
        }

        // The removal runs after the additions, and these ids come from the contract, so the links
        // just added are kept.
        var ids = contract.ContactsPersonIncident.Select(s => s.Id).ToList();

        var itemsToRemove = landmarkObjectPreventiveFP.LandmarkObjectContactPersonIncidents
            .Where(s => !ids.Contains(s.LandmarkObjectContactId))
            .ToList();

        foreach (var itemToRemove in itemsToRemove)
        {
            landmarkObjectPreventiveFP.LandmarkObjectContactPersonIncidents.Remove(itemToRemove);
        }
    }

    /// <summary>
    /// Reconciles distributor rows with the contract by distributor id. Matching rows are edited in
    /// place, and unmatched contract items become new rows.
    /// </summary>
    private async Task UpdateDistributors(LandmarkObjectPreventiveFPContract contract, LandmarkObjectPreventiveFP landmarkObjectPreventiveFP)
    {
        foreach (var newDistributor in contract.Distributors)
        {
            // Guid.Empty never matches. A contract item with an empty or unknown id is therefore
            // added as a new row rather than overwriting one.
            var dbDistributor = landmarkObjectPreventiveFP.LandmarkObjectPreventiveFPDistributors.FirstOrDefault(s => s.Id == newDistributor.Id && s.Id != Guid.Empty);

            if (dbDistributor != null)
            {
                // Only Number, Notes and Who are copied onto an existing row.
                dbDistributor.Number = newDistributor.Number;
                dbDistributor.Notes = newDistributor.Notes;
                dbDistributor.Who = newDistributor.Who;
            }
            else
            {
                landmarkObjectPreventiveFP.LandmarkObjectPreventiveFPDistributors.Add(
                    new LandmarkObjectPreventiveFPDistributor()
                    {
                        Number = newDistributor.Number,
                        Notes = newDistributor.Notes,
                        Who = newDistributor.Who,
                        LandmarkObjectPreventiveFPId = landmarkObjectPreventiveFP.Id
                    });
            }
        }

        var ids = contract.Distributors.Select(s => s.Id).ToList();

        // Rows whose Id is still Guid.Empty are never removed here. Example: the contract holds
        // ids A and an empty id, and the database holds A and B. A is edited, a new row is added,
        // and B is removed.
        var itemsToRemove = landmarkObjectPreventiveFP.LandmarkObjectPreventiveFPDistributors
            .Where(s => !ids.Contains(s.Id) && s.Id != Guid.Empty)
            .ToList();

        foreach (var itemToRemove in itemsToRemove)
        {
            landmarkObjectPreventiveFP.LandmarkObjectPreventiveFPDistributors.Remove(itemToRemove);
        }
    }

    public async Task<LandmarkObjectPreventiveFPContract> GetByLandmarkObjectId(Guid landmarkObjectId)
    {
        var entity = await landmarkObjectPreventiveFPRepository
            .GetFirstOrDefaultAsync(
                    lo => lo.LandmarkObjectId == landmarkObjectId,
                    nameof(LandmarkObjectPreventiveFP.LandmarkObject),
                    nameof(LandmarkObjectPreventiveFP.LandmarkObjectPreventiveFPDistributors),
                    nameof(LandmarkObjectPreventiveFP.LandmarkObject) + "." + nameof(LandmarkObject.LandmarkObjectFireDepartment),
                    nameof(LandmarkObjectPreventiveFP.LandmarkObject) + "." + nameof(LandmarkObject.LandmarkObjectHazard),
                    nameof(LandmarkObjectPreventiveFP.LandmarkObject) + "." + nameof(LandmarkObject.LandmarkObjectRescue) + "." + nameof(LandmarkObjectRescue.LandmarkObjectRescueWards),
                    nameof(LandmarkObjectPreventiveFP.LandmarkObjectContactPersonIncidents) + "." + nameof(LandmarkObjectContactIncidentPerson.LandmarkObjectContact)
                );

        // Contacts come from the contact service for the whole landmark object, separately from
        // the incident-person links loaded above.
        var personIncident = await landmarkObjectContactService.GetLandmarkObjectContacts(landmarkObjectId);

        // Sorted by first name, then by last name when first names are equal.
        List<LandmarkObjectContactContract> contacts = personIncident.OrderBy(o => o.FirstName)
            .ThenBy(o => o.LastName)
            .ToList();

        return new LandmarkObjectPreventiveFPContract(landmarkObjectId, entity, contacts);
    }
}
