/*
 * Gives this partial EF Core migration class an explicit public parameterless constructor with an
 * empty body.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    public partial class PgAddMissingSymbolSeedData : Migration
    {
        /// <summary>
        /// Nothing runs here beyond the implicit call to the base Migration constructor.
        /// </summary>
        public PgAddMissingSymbolSeedData()
        {
        }
    }
}
