using System.Threading.Tasks;
using DomainModel.Entitites;

namespace DomainModel.Helpers
{
    /// <summary>
    /// Domain context seeding helpers.
    /// </summary>
    public static partial class ContextExtension
    {
        /// <summary>
        /// Seeds the default simple-level data.
        /// </summary>
        /// <param name="context">Target domain context.</param>
        /// <returns>Completion task.</returns>
        public static async Task InitDefaultDataLevelSimpleData(this DataEntitiesContext context)
        {
            foreach (Symbol symbol in InitSymbols())
            {
                // Add only tracks each symbol; nothing reaches the database until the save below.
                context.Symbol.Add(symbol);
            }

            // One SaveChangesAsync for all added symbols, so the seed is written in a single save;
            // if it fails, none of these additions are persisted.
            await context.SaveChangesAsync();
        }
    }
}
