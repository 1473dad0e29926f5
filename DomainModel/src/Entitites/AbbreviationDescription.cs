/*
 * Pairs an abbreviation with its description as a dictionary item mapped to the
 * AbbreviationDescription table; neither string is required or length-limited here.
 */
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
    [Table("AbbreviationDescription")]
    public class AbbreviationDescription : DictionaryItem
    {
        #region Properties

        public string Abbreviation { get; set; }

        public string Description { get; set; }

        #endregion
    }
}
