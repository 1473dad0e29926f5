using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    public partial class FixLandmarkObjectExternalIdForDeletedEntites : Migration
    {
    }
}
