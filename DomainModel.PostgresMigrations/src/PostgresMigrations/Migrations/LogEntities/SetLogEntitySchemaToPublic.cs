/*
 * Moves the LogEntry table of the log context into the public schema and records the model that
 * results. Up creates the schema when absent and then moves the table. Down issues the reverse
 * rename without naming a target schema. BuildTargetModel describes the model after Up.
 */
using System;
using DomainModel;
using DomainModel.LogEntities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace DomainModel.PostgresMigrations.Migrations.LogEntities
{
    /// <inheritdoc />
    [DbContext(typeof(LogEntitiesContext))]
    [Migration("20260929124150_SetLogEntitySchemaToPublic")]
    public class SetLogEntitySchemaToPublic : Migration
    {
		/// <inheritdoc />
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			// Must run before the rename, since moving a table into a schema that does not exist
			// fails.
			migrationBuilder.EnsureSchema(
				name: "public");

			// Keeping the same name means only the schema changes, and the table's data and
			// indexes move with it.
			migrationBuilder.RenameTable(
				name: "LogEntry",
				newName: "LogEntry",
				newSchema: "public");
		}

		/// <inheritdoc />
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.RenameTable(
				name: "LogEntry",
				schema: "public",
				newName: "LogEntry");
		}

		/// <inheritdoc />
		protected override void BuildTargetModel(ModelBuilder modelBuilder)
		{
			modelBuilder
				.HasDefaultSchema("public")
				.HasAnnotation("ProductVersion", "10.0.5")
				.HasAnnotation("Relational:MaxIdentifierLength", 63);

			NpgsqlModelBuilderExtensions.UseIdentityByDefaultColumns(modelBuilder);

			modelBuilder.Entity("DomainModel.LogEntities.LogEntry", b =>
				{
					// New rows get a random uuid from the database when no key is supplied.
					b.Property<Guid>("Id")
						.ValueGeneratedOnAdd()
						.HasColumnType("uuid")
						.HasDefaultValueSql("gen_random_uuid()");

					b.Property<string>("Callsite")
						.HasColumnType("text");

					b.Property<DateTime>("DateCreated")
						.HasColumnType("timestamp with time zone");

					b.Property<string>("ErrorId")
						.HasColumnType("text");

					b.Property<string>("Exception")
						.HasColumnType("text");

					b.Property<string>("Level")
						.HasColumnType("text");

					b.Property<string>("Logger")
						.HasMaxLength(100)
						.HasColumnType("character varying(100)");

					b.Property<string>("Message")
						.HasColumnType("text");

					b.Property<string>("Properties")
						.HasColumnType("text");

					b.Property<Guid?>("SiteId")
						.HasColumnType("uuid");

					b.HasKey("Id");

					// The composite index supports queries by creation time, optionally narrowed
					// by logger.
					b.HasIndex("DateCreated", "Logger");

					b.ToTable("LogEntry", "public");
				});
		}
	}
}
