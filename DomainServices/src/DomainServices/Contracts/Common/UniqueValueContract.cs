/*
 * Holds an entity id, an optional external id and normalized values for comparing entities by what
 * identifies them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Common
{
    public class UniqueValueContract
    {
        public Guid Id { get; set; }

        public string ExternalId { get; set; }

        public List<string> Values { get; set; }

        public UniqueValueContract(Guid id, List<string> values)
        {
            Id = id;
            // Each value is lower-cased and trimmed, so " Abc" and "abc " both become "abc"; null
            // items stay null, and a null list throws.
            Values = values.Select(x => x?.ToLower().Trim()).ToList();
        }

        /// <summary>
        /// A contract for an entity that has no values to compare.
        /// </summary>
        public UniqueValueContract(Guid id) : this(id, new List<string>())
        {
        }

        /// <summary>
        /// Chains to the two-argument constructor, so the values are normalized before ExternalId
        /// is set.
        /// </summary>
        public UniqueValueContract(Guid id, string externalId, List<string> values) : this(id, values)
        {
            ExternalId = externalId;
        }

        public override bool Equals(object other)
        {
            if (other is UniqueValueContract)
            {
                // A matching non-empty ExternalId decides equality outright; otherwise the value
                // lists must match item by item in order. Id is never compared.
                if (!string.IsNullOrEmpty(ExternalId) && (other as UniqueValueContract).ExternalId == ExternalId)
                    return true;
                else
                    return (Values ?? Enumerable.Empty<string>()).SequenceEqual(
                        (other as UniqueValueContract).Values ?? Enumerable.Empty<string>());
            }
            else return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
