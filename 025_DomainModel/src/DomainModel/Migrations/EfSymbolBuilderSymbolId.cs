using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class EfSymbolBuilderSymbolId : Migration
    {
    }
}
