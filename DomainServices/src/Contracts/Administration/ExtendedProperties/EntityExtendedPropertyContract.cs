/*
 * Pairs an extended property's id and name with one value and the list of values it may take.
 */
using System;
using System.Collections.Generic;

namespace Contracts.Administration.ExtendedProperties
{
    public class EntityExtendedPropertyContract
    {
        public Guid PropertyId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public IList<string> PossibleValues { get; set; }
    }
}
