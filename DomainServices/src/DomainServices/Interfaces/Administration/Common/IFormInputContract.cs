/*
 * Form contract that redeclares Id with new, hiding the base member, and exposes its values for
 * uniqueness comparison.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using System;

namespace DomainServices.Interfaces.Administration.Common
{
    public interface IFormInputContract : IFormInputContractBase
    {
        new Guid? Id { get; set; }

        UniqueValueContract GetUniqueValueContract();
    }
}
