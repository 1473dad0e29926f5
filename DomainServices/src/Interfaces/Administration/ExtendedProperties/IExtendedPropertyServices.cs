/*
 * Declares the extended-property service. Synchronized administration, add, edit, export and
 * import all use ExtendedPropertyFormInputContract, and ListIdsContract is the id-list type. It
 * also takes part in the uniqueness service.
 */
namespace Interfaces.Administration.ExtendedProperties
{
    using Contracts.Administration.ExtendedProperties;
    using DomainServices.Contracts.Common;
    using DomainServices.Interfaces.Administration.Common;
    using DomainServices.Interfaces.Synchronization.Administration;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IExtendedPropertyServices
        : ISynchronizedAdministrativeEntityService<ExtendedPropertyFormInputContract, ExtendedPropertyFormInputContract, ListIdsContract>,
        IAddableEntityService<ExtendedPropertyFormInputContract>, IEditableEntityService<ExtendedPropertyFormInputContract>, IUniqueEntityService,
        IExportableEntityService<ExtendedPropertyFormInputContract>, IImportableEntityService<ExtendedPropertyFormInputContract>
    {
        Task<List<GetExtendedPropertyContract>> GetAll();
        /// <summary>
        /// Narrows the listing to the module given as a runtime Type.
        /// </summary>
        Task<List<GetExtendedPropertyContract>> GetAllForModule(Type moduleType);
    }
}
