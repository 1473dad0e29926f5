using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System.Data.SqlTypes;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241104092209_EfUpdateRoleRights_AllowedRecipients_Mission")]
    public partial class EfUpdateRoleRights_AllowedRecipients_Mission : Migration
    {
    }
}
