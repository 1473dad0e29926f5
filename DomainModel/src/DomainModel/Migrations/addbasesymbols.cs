/*
 * Declares an Entity Framework Core migration whose Up and Down steps are both empty, so applying
 * or reverting it changes no schema.
 */
#nullable disable

using System.Data.Common;
using System.Linq.Expressions;
using Common;
using DomainModel.Interfaces;
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class addbasesymbols : Migration
    {   
        /// <summary>
        /// Runs when the migration is applied; it adds no operations to migrationBuilder.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Runs on rollback; staying empty matches Up, which made no changes to undo.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
