/*
 * Stores a named image as raw bytes, marked for simple entity sync.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
  [SimpleEntitySync]
  [Table("Picture")]
  public class Picture : SitedEntity
  {
    public string Name { get; set; }
    public byte[] Image { get; set; }
  }
}
