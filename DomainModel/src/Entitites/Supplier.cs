namespace DomainModel.Entitites;

using PagedSort = global::Enums.PagedSort;
using Attributes;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Enums;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// Represents a supplier.
/// </summary>
/// <seealso cref="SitedEntity" />
/// <seealso cref="IDeletableEntity" />
[Table(nameof(Supplier))]
public class Supplier : SitedEntity, IDeletableEntity
{
    /// <summary>
    /// Gets or sets the supplier name.
    /// </summary>
    [OrderableProp(PagedSort.SupplierOrderOptions.Name)]
    public string? Name { get; set; }

    /// <summary>
    /// Gets or sets the street.
    /// </summary>
    public string? Street { get; set; }

    /// <summary>
    /// Gets or sets the street number.
    /// </summary>
    public string? StreetNumber { get; set; }

    /// <summary>
    /// Gets or sets the zip code.
    /// </summary>
    public string? ZipCode { get; set; }

    /// <summary>
    /// Gets or sets the city.
    /// </summary>
    public string? City { get; set; }

    /// <summary>
    /// Gets or sets the email.
    /// </summary>
    public string? Email { get; set; }

    /// <summary>
    /// Gets or sets the contact person.
    /// </summary>
    public string? ContactPerson { get; set; }

    /// <summary>
    /// Gets or sets the phone number.
    /// </summary>
    public string? PhoneNumber { get; set; }

    /// <summary>
    /// Gets or sets additional notes.
    /// </summary>
    public string? Notes { get; set; }

    /// <inheritdoc />
    public DateTime? DeleteDate { get; set; }
}
