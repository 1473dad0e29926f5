/*
 * Declares an Entity Framework Core migration class with an empty parameterless constructor.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    public partial class AlterDatabase5 : Migration
    {
        /// <summary>
        /// Runs no setup beyond the implicit base Migration constructor.
        /// </summary>
        public AlterDatabase5()
        {
        }
    }
}
