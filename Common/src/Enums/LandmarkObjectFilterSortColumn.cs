/*
 * Sort columns for landmark object lists, explicitly numbered 1 to 9, starting at ObjectId.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum LandmarkObjectFilterSortColumn
{
    ObjectId = 1,
    Abbreviation = 2,
    Name = 3,
    PostCode = 4,
    City = 5,
    Address = 6,
    Type = 7,
    DateModified = 8,
    Status = 9
}
