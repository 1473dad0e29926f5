using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;
using DomainModel.Entity.Table;

#nullable disable

namespace Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241013152152_fix-predefined-groups-id")]
    public partial class fixpredefinedgroupsid : Migration
    {
    }
}
