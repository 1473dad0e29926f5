/*
 * Holds the values for updating a user session: session and role data as untyped dictionaries,
 * plus client name, version number, start date and site.
 */
using System;
using System.Collections;

namespace Contracts.Security
{
    public class UserSessionUpdateContract
    {
        public IDictionary Session { get; set; }
        public IDictionary UserRoles { get; set; }
        public string ClientName { get; set; }
        public string VersionNumber { get; set; }
        public DateTime StartDate { get; set; }
        public Guid SiteId { get; set; }
    }
}
