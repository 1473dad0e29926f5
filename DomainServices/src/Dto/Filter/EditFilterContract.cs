/*
 * Input for changing a filter's name and definition, located by Id.
 */
using System.ComponentModel.DataAnnotations;

namespace Dto.Filter;

public class EditFilterContract
{
    public Guid Id { get; set; }

    public string Definition { get; set; }

    public string Name { get; set; }
}
