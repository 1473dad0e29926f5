/*
 * One history entry for a victim: which field changed, its value, the victim's ids, the user name
 * and the modification time.
 */
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Victim;

public class VictimHistoryRestApiContract
{
    public VictimFieldEnum VictimField { get; set; }
    public string Value { get; set; }

    public Guid VictimId { get; set; }
    public string VictimExternalId { get; set; }

    public string UserName { get; set; }
    public DateTime DateModified { get; set; }
}
