/*
 * Stores one form for a mission with its type, category and number codes, a file name, and raw and
 * converted text.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites
{
  /// <summary>
  /// It does not derive from SitedEntity, so it declares its own Id and timestamps.
  /// </summary>
  [Table("InputForms")]
  public class InputForms : IEntity
  {
    public Guid Id { get; set; }

    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }

    public Guid MissionId { get; set; }

    public int FormType { get; set; }
    public int FormCategory { get; set; }
    public int FormNumber { get; set; }

    public string FileName { get; set; }
    public string RawText { get; set; }
    public string ConvertedText { get; set; }
  }
}
