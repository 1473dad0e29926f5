using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable 1591

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241118162948_add-translation-description")]
    public partial class addtranslationdescription : Migration
    {
    }
}
#pragma warning restore 1591
