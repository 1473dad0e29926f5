/*
 * Forms a tree of landmark object categories: each node has an optional parent, its children, a
 * sort Order, a soft-delete date and its landmark object types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Interfaces;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
  [Table("LandmarkObjectCategory")]
  public class LandmarkObjectCategory : SitedEntity, IDeletableEntity, IEntity, IItemWithParent, IOrderedEntity
  {
    /// <summary>
    /// New categories start with an empty LandmarkObjectTypes list, but Children stays null until
    /// set or loaded.
    /// </summary>
    public LandmarkObjectCategory()
    {
      LandmarkObjectTypes = new List<LandmarkObjectType>();
    }

    public string Name { get; set; }

    [ForeignKey(nameof(Parent))]
    public Guid? ParentId { get; set; }
    public int Order { get; set; }

    public LandmarkObjectCategory Parent { get; set; }

    /// <summary>
    /// Children is JSON-ignored while Parent is not, so serialization walks up the parent chain but
    /// never back down.
    /// </summary>
    [JsonIgnore]
    public IList<LandmarkObjectCategory> Children { get; set; }

    public DateTime? DeleteDate { get; set; }

    [JsonIgnore]
    public List<LandmarkObjectType> LandmarkObjectTypes { get; set; }
  }
}
