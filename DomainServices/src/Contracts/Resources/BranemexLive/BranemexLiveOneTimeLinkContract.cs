/*
 * One-time link identified by id, with an absolute expiry time including offset.
 */
using System;

namespace Contracts.Resources.BranemexLive;

public class BranemexLiveOneTimeLinkContract
{
    public Guid Id { get; set; }

    public DateTimeOffset ExpiresAt { get; set; }
}
