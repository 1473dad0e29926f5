#pragma warning disable IDE1006, IDE0300

namespace DomainModel.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore;

    public partial class EfAddedCol_Message_RelatedMissionId : Migration
    {
    }
}
