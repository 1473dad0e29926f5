using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class removesymbolsaddnewbasesymbols : Migration
    {
    }
}
