/*
 * One log record as a plain entity keyed by a Guid, with text columns for level, message, caller,
 * exception and properties.
 */
namespace DomainModel.LogEntities
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class LogEntry
    {
        [Key]
        public Guid Id { get; set; }

        public DateTime DateCreated { get; set; }

        public string Level { get; set; }

        public string Message { get; set; }

        [StringLength(100)]
        public string Logger { get; set; }

        public string Callsite { get; set; }

        public string Exception { get; set; }

        public string Properties { get; set; }

        public string ErrorId { get; set; }
        /// <summary>
        /// Nullable, so an entry can be stored without any site.
        /// </summary>
        public Guid? SiteId { get; set; }
    }
}
