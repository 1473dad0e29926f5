using System.Text.Json.Serialization;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260112083526_Ef202601120930")]
    public partial class Ef202601120930 : Migration
    {
    }
}
