/*
 * Declares an explicit public parameterless constructor, with an empty body, for this Entity
 * Framework Core migration class.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
  public partial class Added_ResourcesFmsColors : Migration
  {
    #region Constructors
    public Added_ResourcesFmsColors()
    {
    }
    #endregion
  }
}
