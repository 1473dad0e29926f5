/*
 * Declares an internal class with no members.
 */
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Helpers
{
    class HistoryEntityHelper
    {
    }
}
