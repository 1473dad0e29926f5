/*
 * Lists a role by id, with its full and short name.
 */
using System;

namespace MiviZo.RestApi.Contracts.Message
{
    public class RoleReceiverRestApiContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
    }
}
