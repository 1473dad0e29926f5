/*
 * Records one field change on a material request: the field's name and type, old and new values as
 * strings, and optionally a predefined material and the changing user.
 */
namespace DomainModel
{
    using DomainModel.Common.Entities.Abstractions;
    using DomainModel.Entitites;
    using System;

    public class MaterialRequestHistory : SitedEntity
    {
        /// <summary>
        /// A non-nullable key, so every history row must belong to a request.
        /// </summary>
        public Guid MaterialRequestId { get; set; }

        public MaterialRequest MaterialRequest { get; set; }

        public string? OldValue { get; set; }

        public string? NewValue { get; set; }

        public string? FieldName { get; set; }

        public string? FieldType { get; set; }

        public Guid? PredefinedMaterialId { get; set; }

        public PredefinedMaterial? PredefinedMaterial { get; set; }

        public Guid? ChangedByUserId { get; set; } 

        public User? ChangedByUser { get; set; }
    }
}
