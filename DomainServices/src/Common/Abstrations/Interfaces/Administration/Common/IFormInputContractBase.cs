/*
 * Declares the minimal shape of form input: an optional Guid identifier.
 */
using System;

namespace Common.Abstrations.Interfaces.Administration.Common
{
    public interface IFormInputContractBase
    {
        Guid? Id { get; set; }
    }
}
