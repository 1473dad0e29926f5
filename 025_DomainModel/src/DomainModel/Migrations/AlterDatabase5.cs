using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20211201141406_AlterDatabase5")]
    public partial class AlterDatabase5 : Migration
    {
        /// <summary>
        /// EF Core instantiates migrations by reflection, needing this public parameterless
        /// constructor.
        /// </summary>
        public AlterDatabase5()
        {
        }
    }
}
