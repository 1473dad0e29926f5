/*
 * Root base class for persisted entities, holding a Guid key, creation and modification stamps,
 * and database insert and update stamps. The DateModified setter records that it was assigned, so
 * callers can tell an explicit value apart from the default. SetPrivateValues fills the key and
 * every stamp in one call.
 */
using Common.Attributes;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Common.Entities.Abstractions
{
    public abstract class Entity : IEntity
    {
        [Key]
        [Newtonsoft.Json.JsonIgnore]
        [JsonForce]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid Id { get; set; }

        [Required]
        [TemplateIgnoreClone]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public DateTime DateCreated { get; set; }

        private DateTime dateModified;
        [Required]
        [TemplateIgnoreClone]
        public DateTime DateModified
        {
            get => dateModified;
            set
            {
                dateModified = value;
                // The flag turns true on every assignment, including the one made by
                // SetPrivateValues.
                DateModifiedHasBeenSet = true;
            }
        }
        [NotMapped]
        public bool DateModifiedHasBeenSet { get; set; }

          [Required]
        public DateTime DateInsertedInDatabase { get; set; }

        [Required]
        public DateTime DateUpdatedInDatabase { get; set; }

         internal void SetPrivateValues()
        {
            Id = Guid.NewGuid();
            // All four stamps take one UtcNow reading, so they are equal right after the call.
            DateCreated = DateModified = DateInsertedInDatabase = DateUpdatedInDatabase = DateTime.UtcNow;
        }
    }
}
