using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System.Data.SqlTypes;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class EfUpdateRoleRights_AllowedRecipients_Mission : Migration
    {
    }
}
