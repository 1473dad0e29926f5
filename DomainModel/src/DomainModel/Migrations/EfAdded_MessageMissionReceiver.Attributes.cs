using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable
namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(
      typeof(DataEntitiesContext))]
    [Migration(
      "20241029151253_EfAdded_MessageMissionReceiver")]
    public partial class EfAdded_MessageMissionReceiver : Migration
    {
    }
}
