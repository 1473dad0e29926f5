using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

using DomainModel;

#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    public partial class MissionHistory_Role : Migration
    {
    }
}
