using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Enums;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites
{
  /// <summary>
  /// Map symbol stored with its XML and an image, with soft deletion.
  /// </summary>
  [SimpleEntitySync]
  [Table("Symbol")]
  public class Symbol : SitedEntity, IImportEntity, IEntity, IDeletableEntity, ISkipInitialSynchronizationEntity
  {
    /// <summary>
    /// Import key IX_Symbol is name, then category, then DeleteDate, so a deleted symbol does not
    /// clash with a live one of the same name.
    /// </summary>
    [ImportKey("IX_Symbol", 0)]
    [MaxLength(200)]
    [Required]
    public string SymbolName { get; set; }

    /// <summary>
    /// Semantic symbol category used for filtering (equipment, infrastructure, drawing, etc.)
    /// </summary>
    [ImportKey("IX_Symbol", 1)]
    [Required]
    public SymbolCategoryEnum SymbolCategoryEnum { get; set; }

    /// <summary>
    /// Indicates whether this symbol can be used at the resource level (e.g., resource icon).
    /// Used for filtering which symbols can be assigned to resources.
    /// </summary>
    public bool IsResourceBaseSymbol { get; set; }

    /// <summary>
    /// Indicates whether this symbol can be used as a mission-level map symbol.
    /// Used for filtering which symbols can be placed on the mission map.
    /// </summary>
    public bool IsMissionSymbol { get; set; }

    /// <summary>
    /// Indicates whether this symbol supports text label rendering (e.g., building code, callsign).
    /// </summary>
    public bool HasLabel { get; set; }

    /// <summary>
    /// Not stored; reads and writes go through SymbolXmlCompressed.
    /// </summary>
    [NotMapped]
    public string SymbolXml
    {
      // Reading can change the entity: the uncompressed value is moved to the compressed column on
      // first read.
      get
      {
        if (SymbolXmlCompressed != null)
        {
          return Gzip.Decompress(SymbolXmlCompressed);
        }
        else if (SymbolXmlNotCompressed != null)
        {
          // Returns the original text after compressing it, so the caller gets the same value
          // either way.
          string text = SymbolXmlNotCompressed;
          SymbolXmlCompressed = Gzip.Compress(text);
          // Cleared so the compressed column is the only one holding the value from now on.
          SymbolXmlNotCompressed = null;
          return text;
        }
        else
        {
          // When neither column is set, the result is an empty string, never null.
          return string.Empty;
        }
      }
      set
      {
        // A null assignment is ignored and the stored value stays as it was.
        if (value != null)
        {
          SymbolXmlCompressed = Gzip.Compress(value);
        }
      }
    }

    /// <summary>
    /// Uncompressed storage, which is converted on the first read of SymbolXml.
    /// </summary>
    public string SymbolXmlNotCompressed { get; set; }

    public string SymbolXmlCompressed { get; set; }
    public byte[] Image { get; set; }

    /// <summary>
    /// Part of IX_Symbol, so deleted and live rows are told apart by the import.
    /// </summary>
    [ImportKey("IX_Symbol", 2)]
    [DeletedFlag]
    public DateTime? DeleteDate { get; set; }

    public bool SkipInitialSynchronization { get; set; }

    public PredefinedSymbolEnum? PredefinedSymbol { get; set; }

    /// <summary>
    /// Specifies which map renderer should display this symbol.
    /// </summary>
    [Required]
    public SymbolRendererEnum SymbolRenderer { get; set; }

  }
}
