/*
 * Declares a public parameterless constructor for a partial Entity Framework Core migration class.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    public partial class AddResourceAdministrativeProperties : Migration {
        /// <summary>
        /// The body is empty, so construction runs only the base Migration constructor.
        /// </summary>
        public AddResourceAdministrativeProperties() {}
    }
}
