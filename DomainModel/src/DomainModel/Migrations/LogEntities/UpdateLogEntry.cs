/*
 * Prepares LogEntry so the Logger column can be indexed. Up keeps only the 100,000 newest rows by
 * DateCreated, drops the single-column DateCreated index, narrows Logger from nvarchar(max) to
 * nvarchar(100), and then adds a composite (DateCreated, Logger) index. Down undoes the index and
 * column changes in mirror order but does not restore rows that Up deleted. BuildTargetModel
 * records the resulting LogEntry model for Entity Framework to compare against in later
 * migrations.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel.LogEntities;

#nullable disable

namespace DomainModel.Migrations.LogEntities
{
    [DbContext(typeof(LogEntitiesContext))]
    [Migration("20230316134700_UpdateLogEntry")]
    public class UpdateLogEntry : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Copies the newest 100,000 rows into a session temp table, empties LogEntry with
            // TRUNCATE and reinserts the copy. SELECT * lines up because the temp table was
            // created from this same table, with the same column order. Older rows are permanently
            // removed.
            migrationBuilder.Sql(@"
                SELECT TOP 100000 * INTO #LogEntryTemp FROM dbo.LogEntry ORDER BY DateCreated desc
                TRUNCATE TABLE dbo.LogEntry
                INSERT dbo.LogEntry SELECT * FROM #LogEntryTemp
            ");

            migrationBuilder.DropIndex(
                name: "IX_LogEntry_DateCreated",
                table: "LogEntry");

            // SQL Server refuses to narrow a column to 100 characters if any remaining Logger
            // value is longer, so the existing data must fit before this step runs.
            migrationBuilder.AlterColumn<string>(
                name: "Logger",
                table: "LogEntry",
                type: "nvarchar(100)",
                maxLength: 100,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // The composite index is created only after the alter, because SQL Server does not
            // accept an nvarchar(max) column as an index key.
            migrationBuilder.CreateIndex(
                name: "IX_LogEntry_DateCreated_Logger",
                table: "LogEntry",
                columns: new[] { "DateCreated", "Logger" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This index is dropped before Logger goes back to nvarchar(max), since it could not
            // keep an unbounded column as a key.
            migrationBuilder.DropIndex(
                name: "IX_LogEntry_DateCreated_Logger",
                table: "LogEntry");

            migrationBuilder.AlterColumn<string>(
                name: "Logger",
                table: "LogEntry",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(100)",
                oldMaxLength: 100,
                oldNullable: true);

            // This restores the single-column index that Up removed, leaving the schema as it was
            // before Up except for the deleted rows.
            migrationBuilder.CreateIndex(
                name: "IX_LogEntry_DateCreated",
                table: "LogEntry",
                column: "DateCreated");
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // This snapshot must agree with the schema Up produces, or the next generated
            // migration will try to apply these changes again.
            modelBuilder
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("ProductVersion", "5.0.12")
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            modelBuilder.Entity("DomainModel.LogEntities.LogEntry", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier")
                        .HasDefaultValueSql("NEWID()");

                    b.Property<string>("Callsite")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime>("DateCreated")
                        .HasColumnType("datetime2");

                    b.Property<string>("ErrorId")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Exception")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Level")
                        .HasColumnType("nvarchar(max)");

                    // Matches the nvarchar(100) set in Up, and HasIndex below matches the
                    // composite index.
                    b.Property<string>("Logger")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    b.Property<string>("Message")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid?>("SiteId")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("Id");

                    b.HasIndex("DateCreated", "Logger");

                    b.ToTable("LogEntry");
                });
        }
    }
}
