/*
 * Sited entity mapped to ApplicationState whose only column of its own is the Locked flag.
 */
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
    [Table("ApplicationState")]
    public class ApplicationState : SitedEntity
    {
        #region Properties

        public bool Locked { get; set; }

        #endregion
    }
}
