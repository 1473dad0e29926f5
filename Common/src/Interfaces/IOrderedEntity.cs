/*
 * An entity with a settable integer Order that gives its position.
 */
namespace Common.Interfaces
{
	public interface IOrderedEntity
	{
		int Order { get; set; }
	}
}
