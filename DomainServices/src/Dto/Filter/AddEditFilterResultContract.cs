/*
 * Carries a saved filter back to the caller: its id, name and definition.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Dto.Filter;

public class AddEditFilterResultContract
{
    public Guid Id { get; set; }
    public object Definition { get; set; }
    public string Name { get; set; }
}
