using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <summary>
    /// Migration file.
    /// </summary>
    public partial class AlterDatabase2 : Migration
    {
    }
}
