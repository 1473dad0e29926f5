/*
 * Service that lists UniqueValueContract entries, whose Equals compares external ids or normalized
 * values.
 */
using DomainServices.Contracts.Common;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Administration.Common
{
    public interface IUniqueEntityService
    {
        Task<IList<UniqueValueContract>> GetUniqueValues();
    }
}
