using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable 1591

namespace DomainModel.Migrations
{
    public partial class addtranslationdescription : Migration
    {
    }
}
#pragma warning restore 1591
