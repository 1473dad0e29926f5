/*
 * Associates a resource services enum value with symbol image bytes and an optional symbol id.
 */
using System;
using Common.Enums.EntityEnums;
using DomainModel.Enums;

namespace DomainServices.Contracts.Map.Symbol;

public class SelectableDefaultResourceSymbolContract
{
    public Guid? Id { get; set; }

    public ResourceServicesEnum ResourceServicesEnum { get; set; }

    public byte[] Image { get; set; }
}
