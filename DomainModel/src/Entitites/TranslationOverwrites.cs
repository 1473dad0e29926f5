/*
 * Stores an override for one translation, with a label, description and value. Its own id and
 * created and modified timestamps are declared on this class.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites
{
  [Table("TranslationOverwrites")]
  public class TranslationOverwrites : SitedEntity, IEntity
  {
    public Guid Id { get; set; }

    public string TranslationLabel { get; set; }

    public string TranslationDescription { get; set; }

    public string TranslationValue { get; set; }

    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }
  }
}
