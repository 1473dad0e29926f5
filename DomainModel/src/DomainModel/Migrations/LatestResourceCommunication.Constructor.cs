/*
 * Gives this Entity Framework Core migration class an empty public parameterless constructor.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    public partial class LatestResourceCommunication : Migration
    {
        /// <summary>
        /// Performs no setup beyond the base Migration constructor.
        /// </summary>
        public LatestResourceCommunication()
        {
        }
    }
}
