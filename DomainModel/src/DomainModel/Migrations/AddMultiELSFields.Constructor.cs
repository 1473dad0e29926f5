/*
 * Gives the AddMultiELSFields migration an explicit public parameterless constructor that does
 * nothing.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    public partial class AddMultiELSFields : Migration
    {
        /// <summary>
        /// The body is empty, so only the base Migration constructor runs.
        /// </summary>
        public AddMultiELSFields()
        {
        }
    }
}
