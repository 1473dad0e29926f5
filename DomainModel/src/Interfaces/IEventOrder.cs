/*
 * Contract for items carrying a Guid id and an optional integer event order.
 */
namespace DomainModel.Interfaces;

public interface IEventOrder
{
  int? EventOrder { get; set; }

  Guid Id { get; set; }
}
