/*
 * Declares a public parameterless constructor, with an empty body, for the partial EF Core
 * migration class AlterDatabase11.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    public partial class AlterDatabase11 : Migration
    {

        /// <summary>
        /// Only the implicit base Migration constructor runs.
        /// </summary>
        public AlterDatabase11()
        {
        }
    }
}
