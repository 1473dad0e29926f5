/*
 * Lists, adds, edits and deletes filters. Listing is by filter type and an optional department id.
 */
namespace Interfaces.Filter
{
    using DomainServices.Contracts.Common;
    using Dto.Filter;
    using Common.Enums.EntityEnums;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IFilterService
    {
        Task<List<GetFiltersResultContract>> GetAll(Guid? departmentId, FilterTypeEnum type);
        /// <summary>
        /// Add and Edit share one result contract type, while Delete needs only the id.
        /// </summary>
        Task<AddEditFilterResultContract> Add(AddFilterContract contract);
        Task<AddEditFilterResultContract> Edit(EditFilterContract contract);
        Task<OperationResultContract> Delete(Guid id);
    }
}
