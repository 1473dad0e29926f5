/*
 * Serves address records for the administration module. Adds and edits go through the
 * synchronization subservice inside a data-context scope from the provider. Deletes remove rows
 * through the repository and then publish one delete event. Reads project entities into contracts
 * for export, unique-value checks and display.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.District;
using DomainServices.Interfaces.Synchronization.Administration;
using Interfaces.Synchronization.Administration;

using DomainModel;
using AddressesInputContract = Contracts.Administration.Addresses.AddressFormInputContract;

using Microsoft.EntityFrameworkCore;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Contracts.Administration.Addresses;
using DomainServices.Interfaces.Administration.Common;

namespace Services.Administration.Addresses
{
    /// <inheritdoc/>
    public class AddressesService : IAddressesService
    {
        private readonly IRepository<Entitites.Address> addressesRepository;
        private readonly IAddressSynchronizationSubservice synchronizationSubservice;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        public AddressesService(
            IRepository<Entitites.Address> addressesRepository,
            IAddressSynchronizationSubservice synchronizationSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            this.addressesRepository = addressesRepository;
            this.synchronizationSubservice = synchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
        }

        /// <inheritdoc/>
        public async Task<AddOperationResultContract> Add(AddressesInputContract addContract, SynchronizedEntityCreationParams? syncedEntityParams = null)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // The subservice returns the created entity, and its Id becomes the result id; the
                // scope is disposed only after this await completes.
                var address = await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));

                // The positional true is the success flag; a failure inside the subservice
                // surfaces as an exception, not as a false result.
                return new AddOperationResultContract(id: address.Id, true);
            }
        }

        /// <inheritdoc/>
        public async Task<OperationResultContract> Edit(AddressesInputContract editContract, SynchronizedEntityModificationParams? syncedEntityParams = null)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // Update returns nothing used here, so a call that does not throw always reports
                // success.
                await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));
                return new OperationResultContract(true);
            }
        }

        /// <inheritdoc/>
        public async Task<OperationResultContract> DeleteMany(ListIdsContract contract, DateTime? dateDeleted = null)
        {
            // Only ids that match stored addresses are loaded; unknown ids are skipped without
            // error.
            var addreses = await addressesRepository
                .GetMany(e => contract.Ids.Contains(e.Id))
                .ToListAsync();

            // When no id matches, nothing is deleted and no event is published, yet the result is
            // still success.
            if (addreses.Any())
            {
                await addressesRepository.DeleteRangeAsync(addreses);

                // The event carries every id from the contract, including ones that were not
                // found, and the SiteId of the first loaded address. For ids A, B and C where only
                // A and B exist, the event lists A, B and C with one site. A null date defaults to
                // the current UTC time.
                await synchronizationSubservice.PublishDeleteEvent(contract, dateDeleted ?? DateTime.UtcNow, siteId: addreses.First().SiteId);
            }

            return new OperationResultContract(true);
        }

        /// <inheritdoc/>
        public async Task<IList<AddressFormInputContract>> GetEntitesToExport(List<Guid>? entityIds = null)
        {
            var query = addressesRepository.GetAll();

            // A null or empty list exports every address; otherwise only the listed ids are
            // exported.
            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));

            var models = await query
                .Select(s => new AddressFormInputContract(s))
                .ToListAsync();

            return models;
        }

        /// <inheritdoc/>
        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            // Only Id, Street and StreetNumber are read, without tracking, so each unique value holds
            // the street and its number, as AddressFormInputContract keys them.
            var contacts = await addressesRepository.GetAll()
                .AsNoTracking()
                .Select(x => new
                {
                    x.Id,
                    x.Street,
                    x.StreetNumber,
                })
                .ToListAsync();

            // Each value pairs the address Id with a two-item list in the fixed order street, then
            // street number.
            var uniqueValues = contacts
                .Select(x => new UniqueValueContract(
                    x.Id,
                    new List<string>
                    {
                        x.Street,
                        x.StreetNumber,
                    })).ToList();

            return uniqueValues;
        }

        public async Task<List<AddressesContract>> GetAll()
        {
            // The includes load District, County and City so the AddressesContract constructor can
            // read them.
            var addresses = await addressesRepository.GetAll()
                .Include(q => q.District)
                .Include(q => q.County)
                .Include(q => q.City)
                .Select(x => x)
                .Select(p => new AddressesContract(p))
                .ToListAsync();
            return addresses;
        }

        public async Task<AddressesContract> GetById(Guid id)
        {
            var address = await addressesRepository.GetMany(q => q.Id == id)
                .Include(q => q.District)
                .Include(q => q.County)
                .Include(q => q.City)
                .Select(p => new AddressesContract(p))
                .FirstOrDefaultAsync();
            // When no address has this id, FirstOrDefaultAsync yields null, and the ! only
            // suppresses the nullable warning, so callers can receive null.
            return address!;
        }
    }
}
