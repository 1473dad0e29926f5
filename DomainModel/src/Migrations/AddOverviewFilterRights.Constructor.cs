/*
 * Gives this partial Entity Framework Core migration class an explicit parameterless constructor.
 */
#nullable disable

using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations
{
    public partial class AddOverviewFilterRights : Migration
    {
        /// <summary>
        /// The body is empty, so all setup comes from the base Migration constructor.
        /// </summary>
        public AddOverviewFilterRights() : base()
        {
        }
    }
}
