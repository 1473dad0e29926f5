using System;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Districts
{
    /// <summary>
    /// Contract for dictionary header
    /// </summary>
    public class DistrictContract
    {
        /// <summary>
        /// Gets or sets the item guid.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the item name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Dereferences district without a null check, so a null argument throws.
        /// </summary>
        public DistrictContract(District district)
        {
            Id = district.Id;
            Name = district.Name;
        }

        /// <summary>
        /// Creates new instance of <see cref="DistrictContract"/>
        /// </summary>
        public DistrictContract()
        {
        }
    }
}
