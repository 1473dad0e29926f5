using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250108132900_EfUpd_Message_Index")]
    /// <inheritdoc />
    public partial class EfUpd_Message_Index : Migration
    {
    }
}
