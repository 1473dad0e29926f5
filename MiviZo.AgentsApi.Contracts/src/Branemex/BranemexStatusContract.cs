/*
 * Carries a Branemex status value together with a current time stamp.
 */
using System;

namespace MiviZo.AgentsApi.Contracts.Branemex;

public class BranemexStatusContract
{
    public DateTime CurrentTime { get; set; }
    public Common.Enums.BranemexStatusEnum BranemexStatusEnum { get; set; }
}
