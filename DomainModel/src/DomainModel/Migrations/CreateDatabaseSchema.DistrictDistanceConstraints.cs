/*
 * Adds the primary key and four Restrict foreign keys of the DistrictDistance table to a table
 * under construction in the CreateDatabaseSchema migration, with each key column picked by a
 * selector over the table's column type.
 */
#nullable disable

namespace DomainModel.Migrations
{
    using System;
    using System.Linq.Expressions;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

    public partial class CreateDatabaseSchema : Migration
    {
        /// <summary>
        /// Must be called with the builder of the table being defined, since every selector names a
        /// member of that table's TColumns.
        /// </summary>
        private static void DistrictDistanceConstraints<TColumns>(
            CreateTableBuilder<TColumns> table,
            Expression<Func<TColumns, object>> primaryKey,
            Expression<Func<TColumns, object>> districtOneId,
            Expression<Func<TColumns, object>> districtTwoId,
            Expression<Func<TColumns, object>> siteId,
            Expression<Func<TColumns, object>> sourceId)
        {
            table.PrimaryKey("PK_DistrictDistance", primaryKey);
            // Restrict means deleting a District, Site or SyncSource row fails while any
            // DistrictDistance row still refers to it.
            table.ForeignKey(
                name: "FK_DistrictDistance_District_DistrictOneId",
                column: districtOneId,
                principalTable: "District",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
            // Both district columns reference the same District table, so each needs its own
            // constraint name.
            table.ForeignKey(
                name: "FK_DistrictDistance_District_DistrictTwoId",
                column: districtTwoId,
                principalTable: "District",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
            table.ForeignKey(
                name: "FK_DistrictDistance_Site_SiteId",
                column: siteId,
                principalTable: "Site",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
            table.ForeignKey(
                name: "FK_DistrictDistance_SyncSource_SourceId",
                column: sourceId,
                principalTable: "SyncSource",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
