/*
 * Adds a site identifier to the caller claims of ClaimsContract.
 */
using System;

namespace Common.Security
{
    public class ClaimsWithSiteIdContract : ClaimsContract
    {
        public Guid SiteId { get; set; }
    }
}
