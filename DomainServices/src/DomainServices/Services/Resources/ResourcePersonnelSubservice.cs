/*
 * Maps and persists the personnel assigned to a mission resource. MapToContract turns entities and
 * their extended property values into contracts. GetAvailablePersonnel projects the whole
 * personnel table into lightweight data contracts. UpdatePersonnel reconciles a submitted list
 * against the rows stored for one mission resource: entries with an empty Id are created, entries
 * matching a stored Id are updated, and stored rows not mentioned are deleted. After that, the
 * resource is saved with a new modification date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Contracts.Administration.ExtendedProperties;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Mission;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using NLog;

namespace DomainServices.Services.Resources
{
    public class ResourcePersonnelSubservice : IResourcePersonnelSubservice
    {
        private readonly IRepository<Personnel> personnelRepository;
        private readonly IRepository<MissionResourcePersonnel> missionResourcePersonnelRepository;
        private readonly IRepository<MissionResource> missionResourceRepository;
        private readonly IRepository<Entitites.ExtendedProperty> extendedPropertyRepository;

        public ResourcePersonnelSubservice(
            IRepository<Entitites.ExtendedProperty> extendedPropertyRepository,
            IRepository<Personnel> personnelRepository,
            IRepository<MissionResourcePersonnel> missionResourcePersonnelRepository,
            IRepository<MissionResource> missionResourceRepository)
        {
            this.extendedPropertyRepository = extendedPropertyRepository;
            this.personnelRepository = personnelRepository;
            this.missionResourcePersonnelRepository = missionResourcePersonnelRepository;
            this.missionResourceRepository = missionResourceRepository;
        }

        public List<MissionResourcePersonnelContract> MapToContract(IEnumerable<MissionResourcePersonnel> personnel)
        {
            // A null input returns null rather than an empty list; for every item, both
            // ExtendedProperties and each value's Property are dereferenced.
            return personnel?.Select(x => new MissionResourcePersonnelContract { Id = x.Id, Function = x.Function, PersonnelId = x.PersonnelId, ExtendedProperties = x.ExtendedProperties.Select(p => new EntityExtendedPropertyContract {PropertyId = p.Property.Id, Name = p.Property.Name, PossibleValues = p.Property.PossibleValues, Value = p.Value }).ToList() }).ToList();
        }

        public async Task<List<PersonnelDataContract>> GetAvailablePersonnel()
        {
            // ToListAsync runs the projection as one asynchronous query over all personnel.
            return await personnelRepository.GetAll().Select(x => new PersonnelDataContract
            {
                FirstName = x.FirstName,
                LastName = x.LastName,
                PersonnelId = x.Id,
                ResourceType = x.ResourceType.Type,
                ResourceTypeId = x.ResourceTypeId,
                SymbolId = x.SymbolId,
                ServiceType = x.ServiceType
            }).ToListAsync();
        }

        public async Task UpdatePersonnel(MissionResource missionResource, List<MissionResourcePersonnelContract> personnel, DateTime? dateModified = null)
        {
            // A null list leaves personnel untouched, whereas an empty list ends with every stored
            // row for the resource deleted.
            if (personnel == null)
            {
                return;
            }

            // The stored rows are reloaded and replace whatever collection the caller's entity
            // carried, so reconciliation works against persisted state.
            missionResource.MissionResourcePersonnel = await missionResourcePersonnelRepository.GetMany(m => m.MissionResourceId == missionResource.Id).ToListAsync();

            // The dictionary is keyed by Id, and each matched entry is removed below, so whatever
            // remains after the loop is the set to delete.
            var dbPersonnel = missionResource.MissionResourcePersonnel.ToDictionary(d => d.Id);

            foreach (var person in personnel)
            {
                // An empty Id marks a new assignment; that Id is copied unchanged into the new
                // entity by MapToDbEntity.
                if (person.Id == Guid.Empty)
                {
                    var newpers = MapToDbEntity(missionResource, person, dateModified);

                    foreach(var item in person.ExtendedProperties)
                    {
                        // Each property is looked up by Id, and the value is attached to whatever
                        // that lookup returns.
                        var prop = extendedPropertyRepository.GetFirstOrDefault(p => p.Id == item.PropertyId);
                        newpers.ExtendedProperties.Add(new Entitites.EntityExtendedProperty()
                        {
                            Property = prop,
                            Value = item.Value
                        });
                    }

                    missionResource.MissionResourcePersonnel.Add(newpers);
                }
                else if (dbPersonnel.TryGetValue(person.Id, out MissionResourcePersonnel dbPerson))
                {
                    dbPerson.PersonnelId = person.PersonnelId;
                    dbPerson.Function = person.Function;

                    foreach(var item in person.ExtendedProperties)
                    {
                        // Existing values are updated in place, matched by property Id. Stored
                        // properties absent from the submitted list keep their values.
                        var old = dbPerson.ExtendedProperties.FirstOrDefault(p => p.Property.Id == item.PropertyId);

                        if(old != null)
                        {
                            old.Value = item.Value;
                        }
                        else
                        {
                            var prop = extendedPropertyRepository.GetFirstOrDefault(p => p.Id == item.PropertyId);
                            dbPerson.ExtendedProperties.Add(new Entitites.EntityExtendedProperty()
                            {
                                Property = prop,
                                Value = item.Value
                            });
                        }
                    }

                    // Removing the matched row keeps it out of the delete set.
                    dbPersonnel.Remove(person.Id);
                }
            }

            // A caller-supplied timestamp lets the resource and any new personnel rows share one
            // value; otherwise UTC now is used.
            missionResource.DateModified = dateModified ?? DateTime.UtcNow;

            // For example, stored rows {A, B} with submitted {A, new} update A, add one row and
            // delete B. Deletion runs before the resource update is saved.
            await missionResourcePersonnelRepository.DeleteRangeAsync(dbPersonnel.Values.ToArray());
            await missionResourceRepository.UpdateAsync(missionResource);
        }

        private static MissionResourcePersonnel MapToDbEntity(MissionResource missionResource, MissionResourcePersonnelContract person, DateTime? dateModified = null)
        {
            // DateCreated and DateModified receive the same value, so a new row starts with equal
            // timestamps.
            var date = dateModified ?? DateTime.UtcNow;

            return new MissionResourcePersonnel
            {
                Id = person.Id,
                Function = person.Function,
                MissionResourceId = missionResource.Id,
                PersonnelId = person.PersonnelId,
                DateModified = date,
                DateCreated = date,
            };
        }
    }
}
