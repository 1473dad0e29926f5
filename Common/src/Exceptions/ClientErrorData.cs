/*
 * Carries an error reported by a client: its message, location and stack, plus the user, site,
 * roles, request details and client build. Line, Column, SiteId, MissionId and RoleId are
 * nullable, while UserId always holds a Guid.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Common.Exceptions;

public class ClientErrorData
{
    public string Message { get; set; }
    public string URL { get; set; }
    public int? Line { get; set; }
    public int? Column { get; set; }
    public string Stack { get; set; }

    public Guid? SiteId { get; set; }
    public Guid UserId { get; set; }

    public List<Guid> RoleIds { get; set; }

    public string IpAddress { get; set; }
    public string RequestUserAgent { get; set; }
    public string RequestOrigin { get; set; }

    public Guid? MissionId { get; set; }
    public Guid? RoleId { get; set; }
    public string ClientAppVersion { get; set; }
    public string ClientCommitHash { get; set; }
}
