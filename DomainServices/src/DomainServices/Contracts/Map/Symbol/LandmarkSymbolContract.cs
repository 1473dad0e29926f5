/*
 * Extends a symbol contract with the id of its landmark object type.
 */
using System;

namespace DomainServices.Contracts.Map.Symbol;

public class LandmarkSymbolContract : SymbolContract
{
    public Guid LandmarkObjectTypeId { get; set; }
}
