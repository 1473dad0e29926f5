/*
 * Manages resource views. AddEditResourceViewFormInputContract serves for synchronized
 * administration, add, edit, the listing and both forms.
 */
namespace Interfaces.Administration.Resources.ResourceView
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using DomainServices.Contracts.Common;
    using Contracts.Administration.Resources.ResourceView;
    using DomainServices.Interfaces.Administration.Common;
    using DomainServices.Interfaces.Synchronization.Administration;

    public interface IResourceViewService
        : ISynchronizedAdministrativeEntityService<AddEditResourceViewFormInputContract, AddEditResourceViewFormInputContract, ListIdsContract>, IAddableEntityService<AddEditResourceViewFormInputContract>, IEditableEntityService<AddEditResourceViewFormInputContract>
    {
        Task<List<AddEditResourceViewFormInputContract>> GetAll();
        /// <summary>
        /// Returns the blank form synchronously, while the edit form for an existing id is loaded
        /// asynchronously.
        /// </summary>
        AddEditResourceViewFormInputContract GetForm();
        Task<AddEditResourceViewFormInputContract> GetEditForm(Guid id);
    }
}
