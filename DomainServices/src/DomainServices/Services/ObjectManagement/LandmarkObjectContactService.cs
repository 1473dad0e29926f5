/*
 * Manages the contacts of a landmark object. It reads the contacts that are not soft-deleted,
 * either as list rows or as form data with their entries grouped by type, and it adds, edits and
 * soft-deletes contacts. Every write runs in the same order: it applies the synchronization
 * params, saves through the contact or entry repository, publishes a create, update or delete
 * contact event, and then rebuilds the landmark object's card report. The event reads its id,
 * timestamp and site id from the entity after it has been saved.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Common;
using Common.Enums;
using Common.Enums.EntityEnums;

using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;

using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.Reports.Internal.Subservices;

using Framework.DataAccess.DataContext.Repositories;

using Interfaces.CommonServices;

using Microsoft.EntityFrameworkCore;

#endregion

namespace DomainServices.Services.ObjectManagement;

/// <summary>
/// Writes here touch both the contact and its entries, while deletion is soft and sets only
/// DeleteDate.
/// </summary>
public class LandmarkObjectContactService : ILandmarkObjectContactService
{
    private readonly IRepository<LandmarkObjectContact> landmarkObjectContactRepository;
    private readonly IRepository<LandmarkObjectContactEntry> landmarkObjectContactEntryRepository;
    private readonly ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice;
    private readonly IEntityPropertiesSetterService entityPropertiesSetterService;
    private readonly ILandmarkObjectCardReportSubservice landmarkObjectCardReportSubservice;

    public LandmarkObjectContactService(
        IRepository<LandmarkObjectContact> landmarkObjectContactRepository,
        IRepository<LandmarkObjectContactEntry> landmarkObjectContactEntryRepository,
        ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice,
        IEntityPropertiesSetterService entityPropertiesSetterService,
        ILandmarkObjectCardReportSubservice landmarkObjectCardReportSubservice)
    {
        this.landmarkObjectContactRepository = landmarkObjectContactRepository;
        this.landmarkObjectContactEntryRepository = landmarkObjectContactEntryRepository;
        this.landmarkObjectSynchronizationSubservice = landmarkObjectSynchronizationSubservice;
        this.entityPropertiesSetterService = entityPropertiesSetterService;
        this.landmarkObjectCardReportSubservice = landmarkObjectCardReportSubservice;
    }

    public async Task<IList<LandmarkObjectContactContract>> GetLandmarkObjectContacts(Guid landmarkObjectId)
    {
        // Kept in a local so the query expression below refers to a captured value.
        var bussinessPhoneType = LandmarkObjectContactEntryTypeEnum.PhoneBusiness;

        // Runs as one projected query. DefaultBusinessPhone holds the value of the first
        // PhoneBusiness entry the query returns, or null when the contact has none.
        var landmarkObjectContacts = await this.landmarkObjectContactRepository.GetMany(x =>
            x.LandmarkObjectId == landmarkObjectId &&
            x.DeleteDate == null
        ).Select(x => new LandmarkObjectContactContract
        {
            Id = x.Id,
            ContactType = x.ContactType,
            FirstName = x.FirstName,
            LastName = x.LastName,
            Name = x.Name,
            Title = x.Title,
            Function = x.Function,
            Notes = x.Notes,
            DocumentArchiveFileId = x.DocumentArchiveFileId,
            DocumentArchiveFileCategory = x.DocumentArchiveFileCategory,
            DefaultBusinessPhone = x.LandmarkObjectContactEntries.Where(c => c.ContactEntryType == bussinessPhoneType)
                .Select(c => c.EntryValue)
                .FirstOrDefault()
        }).ToListAsync();

        return landmarkObjectContacts;
    }

    public async Task<LandmarkObjectContactsFormDataContract> GetLandmarkObjectContactsForm(Guid landmarkObjectId)
    {
        // The title choices come from the enum, not from the database, so the form can offer every
        // title even when no contact uses it.
        var contactTitles = EnumHelper.GetEnumContractList<LandmarkObjectContactTitleEnum>();

        // Contacts and entries are loaded in two flat queries and joined in memory by
        // LandmarkObjectContactId.
        var contactsList = await this.landmarkObjectContactRepository.GetMany(c =>
            c.LandmarkObjectId == landmarkObjectId &&
            c.DeleteDate == null
        ).Select(c => new
        {
            c.Id,
            c.ContactType,
            c.Title,
            c.LandmarkObjectId,
            c.FirstName,
            c.LastName,
            c.Name,
            c.Function,
            c.Notes,
            c.DocumentArchiveFileId,
            c.DocumentArchiveFileCategory
        }).ToListAsync();

        // Filters on the parent's DeleteDate, so entries of soft-deleted contacts are left out
        // even though the entries carry no delete date of their own.
        var contactEntries = await this.landmarkObjectContactEntryRepository.GetMany(x =>
            x.LandmarkObjectContact.LandmarkObjectId == landmarkObjectId &&
            x.LandmarkObjectContact.DeleteDate == null
        ).Select(x => new
        {
            x.Id,
            x.LandmarkObjectContactId,
            x.ContactEntryType,
            x.EntryValue,
        }).ToListAsync();

        // Groups each contact's entries by type. For example, a contact with two PhoneBusiness
        // values and one other entry yields two groups, and the first group holds two values, each
        // keeping its Id so Edit can match it later.
        var landmarkObjectContactForms = contactsList.Select(c => new LandmarkObjectContactFormContract
        {
            Id = c.Id,
            ContactType = c.ContactType,
            Title = c.Title,
            LandmarkObjectId = c.LandmarkObjectId,
            FirstName = c.FirstName,
            LastName = c.LastName,
            Name = c.Name,
            Function = c.Function,
            Notes = c.Notes,
            DocumentArchiveFileId = c.DocumentArchiveFileId,
            DocumentArchiveFileCategory = c.DocumentArchiveFileCategory,
            DefaultBusinessPhone = contactEntries
                .Where(e => e.LandmarkObjectContactId == c.Id)
                .Where(c => c.ContactEntryType == LandmarkObjectContactEntryTypeEnum.PhoneBusiness)
                .Select(c => c.EntryValue)
                .FirstOrDefault(),
            LandmarkObjectContactEntries = contactEntries
                .Where(e => e.LandmarkObjectContactId == c.Id)
                .GroupBy(e => e.ContactEntryType)
                .Select(e => new LandmarkObjectContactEntryFormContract
                {
                    ContactEntryType = e.Key,
                    EntryValues = e.Select(v => new LandmarkObjectContactEntryValueFormContract
                    {
                        Id = v.Id,
                        EntryValue = v.EntryValue
                    })
                })
                .ToList()
        })
        .OrderBy(x => x.ContactType)
        .ThenBy(x => x.ContactType == LandmarkObjectContactTypeEnum.Person ? x.Name : x.LastName)
        .ToList();

        return new LandmarkObjectContactsFormDataContract
        {
            ContactTitles = contactTitles,
            Contacts = landmarkObjectContactForms
        };
    }

    public async Task<AddOperationResultContract> Add(
        LandmarkObjectContactFormContract contract,
        SynchronizedEntityCreationParams? syncedEntityParams = null)
    {
        // The landmark object link is set before UpdateEntity copies the remaining form fields.
        var entity = new LandmarkObjectContact
        {
            LandmarkObjectId = contract.LandmarkObjectId
        };

        contract.UpdateEntity(entity);

        entity.LandmarkObjectContactEntries = new List<LandmarkObjectContactEntry>();
        foreach (var contactEntry in contract.LandmarkObjectContactEntries)
        {
            // Values that are null or empty are dropped, so an empty form field never becomes an
            // entry. A whitespace-only value still passes this check.
            foreach (var contactEntryValue in contactEntry.EntryValues.Where(ce => !String.IsNullOrEmpty(ce.EntryValue)))
            {
                entity.LandmarkObjectContactEntries.Add(new LandmarkObjectContactEntry
                {
                    ContactEntryType = contactEntry.ContactEntryType,
                    EntryValue = contactEntryValue.EntryValue
                });
            }
        }

        // Called with null params when the contact is created locally.
        entity = this.entityPropertiesSetterService.ApplySynchronizationParams(entity, syncedEntityParams);

        await this.landmarkObjectContactRepository.AddAsync(entity);

        // Publishes the original form contract together with the Id and DateCreated read from the
        // entity after AddAsync.
        await this.landmarkObjectSynchronizationSubservice.PublishCreateContactEvent(
            contract,
            entity.Id,
            entity.DateCreated,
            entity.SiteId);

        // The card report is rebuilt after every create, edit and delete, so it reflects the
        // change just saved.
        await landmarkObjectCardReportSubservice.CreateOrUpdateCard(contract.LandmarkObjectId);

        return new AddOperationResultContract(entity.Id, true);
    }

    public async Task<OperationResultContract> Edit(
        LandmarkObjectContactFormContract landmarkObjectContactContract,
        SynchronizedEntityModificationParams? syncedEntityParams = null)
    {
        // An edit needs the contact's Id. A form without one is rejected before any database
        // access.
        if (!landmarkObjectContactContract.Id.HasValue)
        {
            throw new ArgumentNullException(nameof(landmarkObjectContactContract.Id));
        }

        // Loads the existing entries along with the contact, so the values below can be matched
        // against them by Id.
        var dbEntity = await this.landmarkObjectContactRepository
            .GetSingleByIdAsync(landmarkObjectContactContract.Id.Value, nameof(LandmarkObjectContact.LandmarkObjectContactEntries));

        //edit contact entries
        foreach (var contactEntry in landmarkObjectContactContract.LandmarkObjectContactEntries)
        {
            // There are four cases for each value. If it matches an entry and is empty, the entry
            // is deleted. If it matches an entry and has a value, the entry's value is
            // overwritten. If it has no match and has a value, a new entry is added. If it has no
            // match and is empty, it is ignored. Entries that the form does not mention are left
            // unchanged.
            foreach (var contactEntryValue in contactEntry.EntryValues)
            {
                var dbContactEntry = dbEntity.LandmarkObjectContactEntries.FirstOrDefault(s => s.Id == contactEntryValue.Id);
                var isContactEntryValuEmpty = String.IsNullOrEmpty(contactEntryValue.EntryValue);

                if (dbContactEntry is not null)
                {
                    if (isContactEntryValuEmpty)
                    {
                        await this.landmarkObjectContactEntryRepository.DeleteAsync(dbContactEntry);
                    }
                    else
                    {
                        // Only the value is updated. An existing entry keeps its ContactEntryType
                        // even if the form lists it under a different type.
                        dbContactEntry.EntryValue = contactEntryValue.EntryValue;

                        await this.landmarkObjectContactEntryRepository.UpdateAsync(dbContactEntry);
                    }
                }
                else if (!isContactEntryValuEmpty)
                {
                    // New entries go into the loaded collection and carry no Id until the contact
                    // is saved.
                    dbEntity.LandmarkObjectContactEntries.Add(
                        new LandmarkObjectContactEntry
                        {
                            ContactEntryType = contactEntry.ContactEntryType,
                            EntryValue = contactEntryValue.EntryValue
                        });
                }
            }
        }

        //update contact
        landmarkObjectContactContract.UpdateEntity(dbEntity);

        dbEntity = this.entityPropertiesSetterService.ApplySynchronizationParams(dbEntity, syncedEntityParams);

        await this.landmarkObjectContactRepository.UpdateAsync(dbEntity);

        // Uses DateModified as the event's timestamp.
        await this.landmarkObjectSynchronizationSubservice.PublishUpdateContactEvent(
            landmarkObjectContactContract,
            dbEntity.Id,
            dbEntity.DateModified,
            dbEntity.SiteId);

        // Uses the LandmarkObjectId from the form, not the one stored on the entity.
        await landmarkObjectCardReportSubservice.CreateOrUpdateCard(landmarkObjectContactContract.LandmarkObjectId);

        return new OperationResultContract();
    }

    public async Task<OperationResultContract> DeleteLandmarkObjectContact(Guid id, DateTime? deleteDate = null)
    {
        var dbEntity = await this.landmarkObjectContactRepository.GetSingleByIdAsync(id);
        // A caller-supplied deleteDate (for example, from a synchronized delete) is kept.
        // Otherwise the current UTC time is used. Either way DeleteDate is non-null, so reading
        // .Value in the event below is always valid.
        dbEntity.DeleteDate = deleteDate ?? DateTime.UtcNow;

        // Writes only DeleteDate. The contact row and its entries stay in the database, and the
        // read methods filter them out by this date.
        await this.landmarkObjectContactRepository
            .UpdateSinglePropertyAsync(dbEntity, x => x.DeleteDate);

        await this.landmarkObjectSynchronizationSubservice.PublishDeleteContactEvent(
            dbEntity.Id, dbEntity.DeleteDate.Value, dbEntity.SiteId);

        await landmarkObjectCardReportSubservice.CreateOrUpdateCard(dbEntity.LandmarkObjectId);

        return new OperationResultContract();
    }

    public Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        return Task.FromResult((IList<UniqueValueContract>)new List<UniqueValueContract>());
    }
}
