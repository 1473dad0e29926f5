/*
 * Holds a symbol image by id together with how often it occurs.
 */
using System;

namespace DomainServices.Contracts.Map.Symbol;

public class SelectableSymbolImageContract
{
    public Guid Id { get; set; }

    public byte[] Image { get; set; }

    public int OccurrenceCount { get; set; }
}
