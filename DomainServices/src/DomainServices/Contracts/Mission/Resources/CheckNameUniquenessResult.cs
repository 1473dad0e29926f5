/*
 * Result of a name-uniqueness check: ids with clashing names and the clashing name and service
 * pairs; confirmation is needed when either list has an entry, so both must be set before it is
 * read.
 */
using Common.Enums.EntityEnums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Mission.Resources
{
    public class CheckNameUniquenessResult
    {
        public List<Guid> IdsOfResourcesWithDuplicatedNames { get; set; }
        public List<ResourceIdentification> NamesOfDuplicatedResources { get; set; }

        public bool IsSaveConfirmationNeeded => IdsOfResourcesWithDuplicatedNames.Any() || NamesOfDuplicatedResources.Any();

        /// <summary>
        /// Entries are equal only when Name and ServiceType both match, and the hash XORs those two
        /// values so equal entries hash alike; GetHashCode needs a non-null Name and Equals a
        /// non-null argument.
        /// </summary>
        public class ResourceIdentification : IEquatable<ResourceIdentification>
        {

            public string Name { get; set; }
            public ResourceServicesEnum ServiceType { get; set; }

            public ResourceIdentification(string name, ResourceServicesEnum serviceType)
            {
                Name = name;
                ServiceType = serviceType;
            }

            public bool Equals(ResourceIdentification other)
            {
                return Name == other.Name 
                    && ServiceType == other.ServiceType;
            }

            public override int GetHashCode()
            {
                int hashName = Name.GetHashCode();
                int hashServiceType = ServiceType.GetHashCode();
                return hashName ^ hashServiceType;
            }
        }
    }
}
