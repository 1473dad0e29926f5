/*
 * Generic one-way conversion that builds a To from a From.
 */
namespace Interfaces.CommonServices
{
    public interface IObjectCreatorService<From, To>
    {
        To Create(From from);
    }
}
