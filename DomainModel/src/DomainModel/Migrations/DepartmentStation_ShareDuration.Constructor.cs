/*
 * Gives this partial Entity Framework Core migration class an explicit, empty parameterless
 * constructor.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class DepartmentStation_ShareDuration : Migration
    {
        /// <summary>
        /// Does nothing itself, so creating the migration runs only the Migration base constructor.
        /// </summary>
        public DepartmentStation_ShareDuration()
        {
        }
    }
}
