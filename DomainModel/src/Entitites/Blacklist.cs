/*
 * Sited entity in the Blacklist table holding one email address per row, with no length or
 * required constraint on it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [DomainModel.Common.SimpleEntitySync]
    [Table("Blacklist")]
    public class Blacklist : SitedEntity
    {
        #region Properties
        public string EmailAddress
        {
            get;
            set;
        }
        #endregion

    }
}
