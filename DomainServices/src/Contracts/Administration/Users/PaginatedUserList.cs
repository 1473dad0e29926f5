/*
 * One page of user grid rows with its Skip, Take and TotalCount; every value starts null until it
 * is filled.
 */
using DomainServices.Contracts.Administration.Users.Grid;

namespace Contracts.Administration.Users
{
    public class PaginatedUserList
    {
        public List<UserGridContract>? Data { get; set; } = null;
        public int? Skip { get; set; } = null;
        public int? Take { get; set; } = null;
        public int? TotalCount { get; set; } = null;
    }
}
