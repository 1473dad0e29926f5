/*
 * Maps a DictionaryItem to the AlarmDetail table without adding any members of its own.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
	[Table("AlarmDetail")]
    public class AlarmDetail : DictionaryItem
    {
        #region Relations

        #endregion
    }
}
