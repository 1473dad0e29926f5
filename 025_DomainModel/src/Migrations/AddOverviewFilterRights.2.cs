#nullable disable

using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20240418105738_AddOverviewFilterRights")]
    public partial class AddOverviewFilterRights : Migration
    {
        /// <summary>
        /// EF Core creates migrations by reflection, so keep this parameterless constructor.
        /// </summary>
        public AddOverviewFilterRights() : base()
        {
        }
    }
}
