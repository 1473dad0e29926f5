/*
 * Serializable container of nested import data, grouped under two enum levels, plus an optional
 * user id.
 */
using System;
using System.Collections.Generic;
using Common.Enums;

namespace DomainServices.Dto.Administration.Cmdx;

[Serializable]
public class CmdxDto
{
    public List<Tuple<Import1Enum, List<Tuple<Import2Enum, List<object>>>>> Data { get; set; }
    public Guid? UserId { get; set; }
}
