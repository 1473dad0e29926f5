/*
 * Pairs an information string with a UsePasswordResultCodeEnum code.
 */
using Common.Enums;

namespace DomainServices.Contracts.Administration.Licenses;

public class UsePasswordResultContract
{
    public string Info { get; set; }
    public UsePasswordResultCodeEnum Code { get; set; }
}
