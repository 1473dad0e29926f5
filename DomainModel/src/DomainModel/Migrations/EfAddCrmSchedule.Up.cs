using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Query;
using Newtonsoft.Json;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241022160938_EfAddCrmSchedule")]
    public partial class EfAddCrmSchedule: Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        
    }
    
}
