/*
 * Returns form contracts for export, optionally limited to the given entity ids; the id list
 * defaults to null.
 */
using DomainServices.Contracts.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Administration.Common
{
    public interface IExportableEntityService<T>
        where T : IFormInputContract
    {
        Task<IList<T>> GetEntitesToExport(List<Guid> entityIds = null);
    }
}
