/*
 * Represents a message as a flat record, with every id, date and timestamp held as a string, one
 * sender and one receiver described by separate name and id fields, and nullable numeric codes for
 * priority, status and category.
 */
namespace BraneMex.CXMobile.Services.CX5Api.Abstractions.Models;

public class PostMessageReq
{
    public string? Id { get; set; }
    public string? ExternalId { get; set; }
    public string? ExternalTimestamp { get; set; }
    public string? DateModified { get; set; }
    public string? Date { get; set; }
    public string? Text { get; set; }
    public string? SenderName { get; set; }
    public string? SenderRoleId { get; set; }
    public string? SenderDepartmentStationId { get; set; }
    public string? ReceiverName { get; set; }
    public string? ReceiverRoleId { get; set; }
    public string? ReceiverDepartmentStationId { get; set; }
    public string? ReceiverMissionResourceId { get; set; }
    public string? ReceiverOrganogramAreaId { get; set; }
    public int? Priority { get; set; }
    public string? ParentMessageId { get;set; }
    public string? MessageTypeId { get; set; }
    public string? MessageTypeName { get; set; }
    public string? MessageNumber { get; set; }
    public int? MessageStatus { get; set; }
    public int? MessageCategory { get; set; }
    public bool IsPressRelease { get; set; }
    public bool IsSituationReport { get; set; }
    public bool IsNewsMessage { get; set; }
    /// <summary>
    /// Non-nullable, so an unset count reads as zero, just as the three flags above read as false
    /// when unset.
    /// </summary>
    public int AttachmentsCount { get; set; }
    public string? MessageGroupKey { get; set; }
    /// <summary>
    /// Whole-number coordinates, unlike the double values in PostMessageForm, so a fractional
    /// degree has no place in these fields.
    /// </summary>
    public int? MapLatitude { get; set; }
    public int? MapLongitude { get; set; }
    public string? MapAddress { get; set; }
    public string[]? FavouriteForRoleIds { get; set; }
}
