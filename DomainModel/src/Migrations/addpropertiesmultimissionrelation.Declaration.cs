#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    public partial class addpropertiesmultimissionrelation : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
