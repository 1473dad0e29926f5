/*
 * Checklist with optional Id, name, description, keyword strings and items; every member is
 * nullable, so any of them can be absent.
 */
using System;
using System.Collections.Generic;

namespace MiviZo.RestApi.Contracts.Dictionary;

public class CheckListRestApiContract
{
    public Guid? Id { get; set; }
    public string? Name { get; set; }
    public string? Description { get; set; }

    public List<string>? MissionKeywords { get; set; }

    public List<CheckListItemRestApiContract>? Items { get; set; }
}
