/*
 * Request to move a CRM timeline event or task to a new order position in a mission. Validate
 * returns null when the request passes, otherwise the error text.
 */
using Newtonsoft.Json;

namespace DomainServices.Contracts.Mission.Crm;

public class ChangeCrmTimelineEventOrderContract
{
    public Guid? CrmEventId { get; set; }
    
    public Guid? CrmTaskId { get; set; }
    
    public int EventOrder { get; set; }
    
    public Guid MissionId { get; set; }
    
    public Guid? SourceCrmEventId { get; set; }
    
    public string? Validate()
    {
        string? result = null;

        // Guid.Empty counts as missing, the same as null; the check fails only when both ids are
        // missing.
        if ((this.CrmEventId == null || this.CrmEventId == Guid.Empty)
            && (this.CrmTaskId == null || this.CrmTaskId == Guid.Empty))
        {
            result = "Timeline event or task identifier not provided for changing event order!";
        }
        
        if (this.EventOrder <= 0)
        {
            // Messages are joined with a newline, so two failed checks give the two sentences on
            // two lines. With only a bad order, e.g. 0, result starts null and holds just the
            // second sentence.
            result = result is not null ? $"{result}\n" : "";
            result += "Event order must be greater than zero!";
        }
        
        return result;
    }
}
