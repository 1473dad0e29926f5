/*
 * Mirrors a supplier's name, address parts, email, contact person, phone and notes. The
 * parameterless constructor leaves every field at its default, while the entity constructor throws
 * ArgumentNullException on null and copies each field one to one.
 */
using DomainModel.Entitites;
using System;

namespace Contracts.LogisticModule
{
    public class SupplierContract
    {
        public SupplierContract()
        {
        }

        public SupplierContract(Supplier existing)
        {
            if (existing is null)
            {
                throw new ArgumentNullException(nameof(existing));
            }
            Id = existing.Id;
            Name = existing.Name;
            Street = existing.Street;
            StreetNumber = existing.StreetNumber;
            ZipCode = existing.ZipCode;
            City = existing.City;
            Email = existing.Email;
            ContactPerson = existing.ContactPerson;
            PhoneNumber = existing.PhoneNumber;
            Notes = existing.Notes;
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Email { get; set; }
        public string ContactPerson { get; set; }
        public string PhoneNumber { get; set; }
        public string Notes { get; set; }
    }
}
