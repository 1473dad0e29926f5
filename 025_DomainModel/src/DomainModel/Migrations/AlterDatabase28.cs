using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20221221130558_AlterDatabase28")]
    public partial class AlterDatabase28 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
