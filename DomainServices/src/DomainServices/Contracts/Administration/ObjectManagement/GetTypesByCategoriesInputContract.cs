/*
 * Filter input with two optional category ids, both null by default.
 */
namespace DomainServices.Contracts.Administration.ObjectManagement;

public class GetTypesByCategoriesInputContract
{
    public Guid? MainCategoryId { get; set; } = null;

    public Guid? SubCategoryId { get; set; } = null;
}
