/*
 * Live licence level with an optional stream limit, which is null when none is given.
 */
using Common.Enums;

namespace MiviZo.RestApi.Contracts.License;

public class BranemexLiveLicenseRestApiContract
{
    public BranemexLiveLicenseLevelEnum BranemexLiveLicenseLevel { get; set; }
    public int? StreamLimit { get; set; }
}
