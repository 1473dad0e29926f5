/*
 * Form input model for a symbol that maps both ways to the Symbol entity. FillFromEntity, also
 * called by the entity constructor, copies entity values into the contract. GetEntity writes them
 * back onto a supplied entity, or onto a new one when none is given. GetUniqueValueContract builds
 * the key used for duplicate checks from the name, category and predefined symbol.
 */
using Common.Abstrations.Interfaces.Administration.Common;  
using Common.Enums.EntityEnums;  
using DomainModel.Common.Entities.Abstractions;  
using DomainModel.Entitites;  
using DomainModel.Enums;  
using DomainServices.Interfaces.Administration.Common;  
using DomainServices.Contracts.Common;  
  
namespace DomainServices.Contracts.Administration.Symbols  
{  
  public class SymbolFormInputContract : IFormInputContract, IConvertableToEntity<Symbol>, IFillableFromEntity<Symbol>  
  {  
    public Guid? Id { get; set; }  
  
    public string SymbolName { get; set; }

    public SymbolCategoryEnum SymbolCategoryEnum { get; set; }

    public bool IsResourceBaseSymbol { get; set; }

    public bool IsMissionSymbol { get; set; }

    public bool HasLabel { get; set; }

    public string SymbolXmlNotCompressed { get; set; }

    public PredefinedSymbolEnum? PredefinedSymbol { get; set; }

    public SymbolRendererEnum SymbolRenderer { get; set; }

    public string SymbolXmlCompressed { get; set; }

    public byte[] Image { get; set; }

    public DateTime? DeleteDate { get; set; }

    public SymbolFormInputContract()  
    {  
    }  
  
    public SymbolFormInputContract(Symbol entity)  
    {  
      FillFromEntity(entity);  
    }  
  
    public Symbol GetEntity(Symbol entity = null)  
    {  
      if (entity == null)  
      {  
        entity = new Symbol();  
      }  
  
      // A null Id, as on a new symbol, is stored as Guid.Empty.
      entity.Id = Id ?? Guid.Empty;  
      entity.SymbolName = SymbolName;  
      entity.SymbolCategoryEnum = SymbolCategoryEnum;  
      entity.IsResourceBaseSymbol = IsResourceBaseSymbol;  
      entity.IsMissionSymbol = IsMissionSymbol;  
      entity.HasLabel = HasLabel;  
      entity.SymbolXmlNotCompressed = SymbolXmlNotCompressed;  
      // A null PredefinedSymbol in the contract leaves the entity's existing value in place
      // instead of clearing it.
      entity.PredefinedSymbol = PredefinedSymbol ?? entity?.PredefinedSymbol;
      entity.SymbolRenderer = SymbolRenderer;  
      entity.SymbolXmlCompressed = SymbolXmlCompressed;  
      entity.Image = Image;  
      entity.DeleteDate = DeleteDate;
      return entity;  
    }  
  
    public void FillFromEntity(Symbol entity)  
    {  
      Id = entity.Id;  
      // A null entity name becomes an empty string, so the form never receives null here.
      SymbolName = entity.SymbolName ?? string.Empty;  
      SymbolCategoryEnum = entity.SymbolCategoryEnum;  
      IsResourceBaseSymbol = entity.IsResourceBaseSymbol;  
      IsMissionSymbol = entity.IsMissionSymbol;  
      HasLabel = entity.HasLabel;  
      SymbolXmlNotCompressed = entity.SymbolXmlNotCompressed;  
      PredefinedSymbol = entity.PredefinedSymbol;  
      SymbolRenderer = entity.SymbolRenderer;  
      SymbolXmlCompressed = entity.SymbolXmlCompressed;  
      Image = entity.Image;  
      DeleteDate = entity.DeleteDate;  
    }  
  
    public UniqueValueContract GetUniqueValueContract()
    {  
      // The third value is null when no predefined symbol is set, so symbols that differ only in
      // having one compare as different keys.
      return new UniqueValueContract(Id ?? Guid.Empty, new List<string> { SymbolName, SymbolCategoryEnum.ToString(), PredefinedSymbol?.ToString() });
    }  
  }  
}
