/*
 * Filter for a user listing with optional search text, Skip and Take values, and an
 * OnlyShowEnabledUsers flag that defaults to false.
 */
namespace Contracts.Administration.Users
{
    public class GetUsersFilterContract
    {
        public string? SearchText { get; set; } = null;
        public int? Skip { get; set; } = null;
        public int? Take { get; set; } = null;
        public bool OnlyShowEnabledUsers { get; set; } = false;
    }
}
