/*
 * Manages suppliers through one repository with soft deletion. A supplier counts as live while
 * DeleteDate is unset, and every query here filters on that. GetSuppliers does a case-insensitive
 * text search, counts the matches, then orders and pages them. AddUpdateSupplier creates or
 * overwrites a supplier after checking that no other live supplier has the same name, ignoring
 * case. DeleteSupplier stamps DeleteDate instead of removing the row.
 */
using MiviZo.Attributes.OrderableProps;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using Enums.PagedSort;
using Contracts.LogisticModule;
using Contracts.LogisticModule.SortContracts;
using Contracts.Material;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.LogisticModule;
using Microsoft.EntityFrameworkCore;

public class SupplierService : ISupplierService
{
    private readonly IRepository<Supplier> supplierRepository;

    public SupplierService(IRepository<Supplier> supplierRepository)
    {
        this.supplierRepository = supplierRepository;
    }

    public async Task<PagedContract<SupplierContract, SupplierOrderOptions>?> GetSuppliers(PagedSupplierSortContract? sortContract)
    {
        // A missing sort contract yields null rather than an empty page.
        if (sortContract == null) return null;

        var query = supplierRepository.GetAll()
            .Where(x => !x.DeleteDate.HasValue)
            .AsNoTracking();

        if (!string.IsNullOrWhiteSpace(sortContract.SearchText))
        {
            var searchText = sortContract.SearchText.ToLower();
            // Case-insensitive substring match on the name or any non-null optional field; the
            // null checks keep ToLower off absent values.
            query = query.Where(s => s.Name.ToLower().Contains(searchText)
                || (s.ContactPerson != null && s.ContactPerson.ToLower().Contains(searchText))
                || (s.Email != null && s.Email.ToLower().Contains(searchText))
                || (s.Street != null && s.Street.ToLower().Contains(searchText))
                || (s.City != null && s.City.ToLower().Contains(searchText))
                || (s.ZipCode != null && s.ZipCode.ToLower().Contains(searchText)));
        }

        // Counted before ordering and paging, so TotalCount covers all matches. For example, 45
        // matches with Skip 20 and Take 10 return 10 items and TotalCount 45.
        var totalCount = await query.CountAsync();

        // Ordering must precede Skip/Take, or page boundaries would depend on the database's
        // default row order.
        query = query.ApplyOrderingFromAttribute(sortContract.OrderBy, sortContract.OrderDirection);
        query = query.Skip(sortContract.Skip).Take(sortContract.Take);

        var result = await query.ToListAsync();
        // Mapping to contracts happens in memory, after the rows have been loaded.
        var suppliers = result.Select<Supplier, SupplierContract>(s => new SupplierContract(s)).ToList();

        return new PagedContract<SupplierContract, SupplierOrderOptions>(sortContract)
        {
            Items = suppliers,
            TotalCount = totalCount
        };
    }

    public async Task<AddOperationResultContract> AddUpdateSupplier(SupplierContract contract)
    {
        if (string.IsNullOrWhiteSpace(contract.Name))
            return new AddOperationResultContract(null, false, "Name is required.");

        // An empty Guid, or an id with no live supplier behind it, takes the create path.
        // contract.Id is not copied to the new entity.
        Supplier? existing = contract.Id != Guid.Empty
            ? await supplierRepository.GetAll()
                .FirstOrDefaultAsync(s => s.Id == contract.Id && !s.DeleteDate.HasValue)
            : null;

        if (existing == null)
        {
            // Only live suppliers are checked, so the name of a soft-deleted supplier can be
            // reused.
            bool duplicate = await supplierRepository.GetAll()
                .AnyAsync(s => s.Name.ToLower() == contract.Name.ToLower() && !s.DeleteDate.HasValue);
            if (duplicate)
                return new AddOperationResultContract(null, false, "A supplier with this name already exists.");

            var newSupplier = new Supplier
            {
                Name = contract.Name,
                Street = contract.Street,
                StreetNumber = contract.StreetNumber,
                ZipCode = contract.ZipCode,
                City = contract.City,
                Email = contract.Email,
                ContactPerson = contract.ContactPerson,
                PhoneNumber = contract.PhoneNumber,
                Notes = contract.Notes
            };

            var id = await supplierRepository.AddAsync(newSupplier);
            return new AddOperationResultContract(id, true, "Supplier created.");
        }

        // Excludes the supplier itself, so saving it under its current name passes.
        bool duplicateOnUpdate = await supplierRepository.GetAll()
            .AnyAsync(s => s.Name.ToLower() == contract.Name.ToLower()
                           && s.Id != existing.Id && !s.DeleteDate.HasValue);
        if (duplicateOnUpdate)
            return new AddOperationResultContract(null, false, "A supplier with this name already exists.");

        // Every field is overwritten from the contract, including with null values.
        existing.Name = contract.Name;
        existing.Street = contract.Street;
        existing.StreetNumber = contract.StreetNumber;
        existing.ZipCode = contract.ZipCode;
        existing.City = contract.City;
        existing.Email = contract.Email;
        existing.ContactPerson = contract.ContactPerson;
        existing.PhoneNumber = contract.PhoneNumber;
        existing.Notes = contract.Notes;

        await supplierRepository.UpdateAsync(existing);
        return new AddOperationResultContract(existing.Id, true, "Supplier updated.");
    }

    public async Task<OperationResultContract> DeleteSupplier(Guid id)
    {
        var supplier = await supplierRepository.GetAll()
            .FirstOrDefaultAsync(s => s.Id == id && !s.DeleteDate.HasValue);

        if (supplier == null)
            return new OperationResultContract(false, "Supplier not found.");

        // Soft delete: the row stays, but the live filters hide it. A second delete of the same id
        // returns "Supplier not found."
        supplier.DeleteDate = DateTime.UtcNow;
        await supplierRepository.UpdateAsync(supplier);

        return new OperationResultContract(true, "Supplier deleted.");
    }
}
