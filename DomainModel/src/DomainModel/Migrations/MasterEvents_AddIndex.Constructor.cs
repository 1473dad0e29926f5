/*
 * Declares an Entity Framework Core migration class with a public parameterless constructor whose
 * body is empty.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable
#pragma warning disable CA1861 // Avoid constant arrays as arguments
namespace DomainModel.Migrations;

public partial class MasterEvents_AddIndex : Migration
{
    /// <summary>
    /// Construction does only what the Migration base constructor does.
    /// </summary>
    public MasterEvents_AddIndex()
    {
    }
}
