/*
 * Stores a named resource import mapping as a JSON string, marked for simple entity sync. The JSON
 * is not parsed here.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
  [SimpleEntitySync]
  [Table("PredefinedResourceImportTypeMapping")]
  public class PredefinedResourceImportTypeMapping : SitedEntity
  {
    public string Name { get; set; }

    public string MappingJson { get; set; }
  }
}
