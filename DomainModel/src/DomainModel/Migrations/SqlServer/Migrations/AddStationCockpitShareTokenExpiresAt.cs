/*
 * Gives the migration class a public parameterless constructor that does nothing.
 */
namespace DomainModel.Migrations.SqlServer.Migrations
{
    public partial class AddStationCockpitShareTokenExpiresAt
    {
        public AddStationCockpitShareTokenExpiresAt()
        {
        }
    }
}
