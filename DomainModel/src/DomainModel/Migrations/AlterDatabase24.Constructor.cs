/*
 * Declares an explicit public parameterless constructor for this migration class that does no work
 * of its own.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class AlterDatabase24 : Migration
    {
        public AlterDatabase24()
        {
        }
    }
}
