/*
 * One filter in a list result; its definition is typed as object.
 */
namespace Dto.Filter;

public class GetFiltersResultContract
{
    public Guid Id { get; set; }
    public object Definition { get; set; }
    public string Name { get; set; }
}
