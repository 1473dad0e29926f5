/*
 * Gives the partial EF Core migration class AlterDatabase26 an explicit public parameterless
 * constructor.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations {
    public partial class AlterDatabase26 : Migration {

        /// <summary>
        /// The empty body leaves all setup to the base Migration constructor.
        /// </summary>
        public AlterDatabase26() {
        }
    }
}
