/*
 * Creates, lists, edits and deletes stored filters through the filter repository. Each write opens
 * a transaction scope from the data context provider, calls the repository and then commits, and
 * the scope is disposed when the method returns. Definition is kept as a JSON string and handed
 * back parsed by Newtonsoft into an untyped object, or as null when it is absent.
 */
using DomainModel.Entitites;
using DomainModel;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Entities;
using Microsoft.EntityFrameworkCore.Storage;
using System.Text.Json;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using Newtonsoft.Json;
using Dto.Filter;
using Interfaces.Filter;


namespace Services.Filter
{
    public class FilterService :IFilterService
    {
        private readonly IRepository<Entities.Filter> filterRepository;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        public FilterService(IRepository<Entities.Filter> filterRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            this.filterRepository = filterRepository;
            this.dataContextProvider = dataContextProvider;
        }

        public async Task<List<GetFiltersResultContract>> GetAll(Guid? departmentId, FilterTypeEnum type)
        {
            // Rows are matched on both the department id and the filter type.
            var filters = filterRepository.GetMany(q=>q.DepartmentStationId == departmentId && q.Type == type).ToList();

            // Each row's Definition is parsed here, so one stored string that is not valid JSON
            // makes the whole call throw.
            var result = filters?.Select(q => new GetFiltersResultContract
            {
                Id = q.Id,
                Name = q.Name,
                Definition = q.Definition!=null? JsonConvert.DeserializeObject(q.Definition) : null,
            })
            .ToList();

            return result;
        }

        public async Task<AddEditFilterResultContract> Add(AddFilterContract contract)
        {
            if(contract == null)
            {
                throw new ArgumentNullException(nameof(contract));
            }

           // Only DocumentArchiveLogic filters can be created, and any other type fails with a
           // plain Exception.
           if(contract.Type != FilterTypeEnum.DocumentArchiveLogic)
            {
                throw new Exception($"Filter type {contract.Type} is not supported.");
            }

            var filter = new Entities.Filter();
            await using var scope = dataContextProvider.CreateTransactionScope();

            filter.DepartmentStationId = contract.DepartmentId;
            filter.Name = contract.Name;
            filter.Definition = contract.Definition;
            // Type is set from the constant, which matches the check above, rather than copied
            // from the contract.
            filter.Type = FilterTypeEnum.DocumentArchiveLogic;

            await filterRepository.AddAsync(filter);
            // The commit comes after AddAsync, so if the add throws, the scope is never committed.
            await scope.CommitAsync();

            // Id is read from the entity after AddAsync, and Definition is parsed back from the
            // stored string.
            return new AddEditFilterResultContract
            {
                Id = filter.Id,
                Definition = filter.Definition != null? JsonConvert.DeserializeObject(filter.Definition) : null,
                Name = filter.Name
            };
        }

        public async Task<AddEditFilterResultContract> Edit(EditFilterContract contract)
        {
            // The lookup runs before the transaction is opened, and a missing id throws rather
            // than returning a result.
            var filter = await filterRepository.GetSingleByIdAsync(contract.Id);

            if(filter == null)
            {
                throw new Exception($"Filter with id {contract.Id} not found");
            }
            await using var scope = dataContextProvider.CreateTransactionScope();

            // Only Name and Definition change, so the department and the type keep their stored
            // values.
            filter.Name = contract.Name;
            filter.Definition = contract.Definition;

            await filterRepository.UpdateAsync(filter);
            await scope.CommitAsync();

            // The result carries only Definition and Name, and its Id is not filled in.
            return new AddEditFilterResultContract
            {
                Definition = filter.Definition != null ? JsonConvert.DeserializeObject(filter.Definition) : null,
                Name = filter.Name
            };
        }

        public async Task<OperationResultContract> Delete(Guid id)
        {
            var filter = await filterRepository.GetSingleByIdAsync(id);
            if (filter == null)
            {
                // Unlike Edit, a missing filter yields a failed OperationResultContract instead of
                // an exception.
                return new OperationResultContract(false, $"Filter with id {id} not found");
            }

            await using var scope = dataContextProvider.CreateTransactionScope();

            await filterRepository.DeleteAsync(filter);
            await scope.CommitAsync();

            return new OperationResultContract(true, "");
        }
    }
}
