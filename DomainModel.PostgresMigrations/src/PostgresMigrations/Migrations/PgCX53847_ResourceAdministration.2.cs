using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using DomainModel;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    public partial class PgCX53847_ResourceAdministration : Migration
    {
    }
}
