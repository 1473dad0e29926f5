/*
 * Adds a nullable GUID column RelatedMissionId to the Message table when applied, and drops it
 * when rolled back; EF Core runs Up going forward and Down when reverting, and the attributes bind
 * it to DataEntitiesContext.
 */
using System;

using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Update;

using Newtonsoft.Json;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241030161304_EfAddedCol_Message_RelatedMissionId")]
    public partial class EfAddedCol_Message_RelatedMissionId : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Message rows need no default and simply hold NULL.
            migrationBuilder.AddColumn<Guid>(
                name: "RelatedMissionId",
                table: "Message",
                type: "uniqueidentifier",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any values stored in the column are lost on rollback.
            migrationBuilder.DropColumn(
                name: "RelatedMissionId",
                table: "Message");
        }
    }
}
