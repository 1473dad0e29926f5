/*
 * EF Core migration that links cases and their history rows to a victim-type lookup table. Up adds
 * a nullable GUID column to de.case and de.casehistory, indexes both, and adds a filtered unique
 * index on sysmetadata.victimtype.code. It then adds foreign keys from both columns to
 * sysmetadata.victimtype.id. Down undoes these steps, dropping constraints and indexes before the
 * columns they depend on.
 */
#pragma warning disable SCID0002, SCID0006
using DomainModel.DomainModel.Entities;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;
using DomainModel;

#nullable disable
namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    public partial class AddVictimType : Migration
    {
        #region Methods

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows receive NULL and the column can be added without a
            // default value.
            migrationBuilder.AddColumn<Guid>(
                name: "victimtype",
                schema: "de",
                table: "casehistory",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "victimtype",
                schema: "de",
                table: "case",
                type: "uniqueidentifier",
                nullable: true);

            // Plain non-unique index, since many cases can share one victim type.
            migrationBuilder.CreateIndex(
                name: "idxcasehistories_victimtype",
                schema: "de",
                table: "casehistory",
                column: "victimtype");

            migrationBuilder.CreateIndex(
                name: "idxcases_victimtype",
                schema: "de",
                table: "case",
                column: "victimtype");

            // Codes must be unique only among rows not marked deleted, so a deleted row's code can
            // be reused; rows whose status is NULL also fall outside this filter, because the
            // comparison is not true for NULL.
            migrationBuilder.CreateIndex(
                name: "uq_victimtype_code",
                schema: "sysmetadata",
                table: "victimtype",
                column: "code",
                unique: true,
                filter: "[status] <> N'deleted'");

            // NULL values are not checked by the key, so rows with no victim type remain valid.
            migrationBuilder.AddForeignKey(
                name: "FK_casehistory_victimtype_victimtype",
                schema: "de",
                table: "casehistory",
                column: "victimtype",
                principalSchema: "sysmetadata",
                principalTable: "victimtype",
                principalColumn: "id");

            migrationBuilder.AddForeignKey(
                name: "FK_case_victimtype_victimtype",
                schema: "de",
                table: "case",
                column: "victimtype",
                principalSchema: "sysmetadata",
                principalTable: "victimtype",
                principalColumn: "id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Foreign keys go first because SQL Server will not drop a column that a constraint
            // still references.
            migrationBuilder.DropForeignKey(
                name: "FK_casehistory_victimtype_victimtype",
                schema: "de",
                table: "casehistory");

            migrationBuilder.DropForeignKey(
                name: "FK_case_victimtype_victimtype",
                schema: "de",
                table: "case");

            // Indexes on the new columns must be dropped before DropColumn, which fails while an
            // index covers the column.
            migrationBuilder.DropIndex(
                name: "idxcasehistories_victimtype",
                schema: "de",
                table: "casehistory");

            migrationBuilder.DropIndex(
                name: "idxcases_victimtype",
                schema: "de",
                table: "case");

            migrationBuilder.DropIndex(
                name: "uq_victimtype_code",
                schema: "sysmetadata",
                table: "victimtype");

            migrationBuilder.DropColumn(
                name: "victimtype",
                schema: "de",
                table: "casehistory");

            migrationBuilder.DropColumn(
                name: "victimtype",
                schema: "de",
                table: "case");
        }

        #endregion
    }
}
