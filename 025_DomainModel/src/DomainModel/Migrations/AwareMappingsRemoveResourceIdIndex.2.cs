using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using DomainModel;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260127180312_AwareMappingsRemoveResourceIdIndex")]
    public partial class AwareMappingsRemoveResourceIdIndex : Migration
    {
    }
}
