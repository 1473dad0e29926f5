namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class AlterDatabase17 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
