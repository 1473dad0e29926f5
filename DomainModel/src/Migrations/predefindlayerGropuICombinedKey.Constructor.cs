/*
 * Gives this partial Entity Framework Core migration a public parameterless constructor that only
 * calls the Migration base constructor.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable
namespace Migrations;
public partial class predefindlayerGropuICombinedKey : Migration
{
    public predefindlayerGropuICombinedKey() : base() { }

}
