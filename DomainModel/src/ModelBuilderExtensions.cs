/*
 * Defines a Seed extension method on EF Core's ModelBuilder.
 */
using Common.Enums;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;

namespace DomainModel
{
    public static class ModelBuilderExtensions
    {
        public static void Seed(this ModelBuilder modelBuilder)
        {
        }
    }
}
