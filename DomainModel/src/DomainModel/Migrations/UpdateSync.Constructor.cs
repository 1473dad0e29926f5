/*
 * Gives the partial UpdateSync Entity Framework Core migration an empty public parameterless
 * constructor.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    public partial class UpdateSync : Migration
    {
        /// <summary>
        /// Empty body, so only the implicit base Migration constructor runs.
        /// </summary>
        public UpdateSync()
        {
        }
    }
}
