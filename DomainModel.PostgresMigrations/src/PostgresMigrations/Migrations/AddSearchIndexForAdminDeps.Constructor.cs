/*
 * Declares an empty public constructor for a partial EF Core migration class, suppressing
 * missing-XML-comment and argument-validation warnings around it.
 */
#pragma warning disable CS1591, CA1062

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.PostgresMigrations.Migrations {

    public partial class AddSearchIndexForAdminDeps: Migration {

        /// <summary>
        /// Adds no setup beyond the base Migration constructor.
        /// </summary>
        public AddSearchIndexForAdminDeps() {}

    }

}
#pragma warning restore CS1591, CA1062
