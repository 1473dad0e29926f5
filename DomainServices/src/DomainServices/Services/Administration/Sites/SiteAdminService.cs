/*
 * Lists, edits and creates site administrator users through the user repository. Listing filters
 * users by TypeOfUser and projects only id, name and initials; editing loads the stored user and
 * lets the contract's FillUser merge the form onto it before updating; adding requires a password
 * before the contract builds the entity.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Sites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Sites;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Administration.Sites
{
    public class SiteAdminService : ISiteAdminService
    {
        private readonly IRepository<User> userRepository;

        public SiteAdminService(IRepository<User> userRepository)
        {
            this.userRepository = userRepository;
        }

        public async Task<System.Collections.Generic.IList<GetSiteAdminsContract>> GetAllAsync()
        {
            var result = await userRepository.GetMany(x => x.TypeOfUser == TypeOfUserEnum.SiteAdministrator)
                .Select(x => new GetSiteAdminsContract
                {
                    Id = x.Id,
                    Name = x.Name,
                    Initials = x.Initials
                })
                .ToListAsync();

            return result;
        }

        public async Task<OperationResultContract> EditAsync(SiteAdminInputFormContract contract)
        {
            // The contract must carry an Id; the stored user is loaded first so FillUser works on
            // the existing entity.
            var oldUser = await userRepository.GetSingleByIdAsync(contract.Id.Value);
            var user = SiteAdminInputFormContract.FillUser(contract, oldUser);
            await userRepository.UpdateAsync(user);
            return new OperationResultContract(true, "");
        }

        public async Task<AddOperationResultContract> AddAsync(SiteAdminInputFormContract contract)
        {
            // A new administrator must come with a password: the request is rejected when it is
            // not marked changed or is null or empty.
            if (!contract.IsPasswordChanged || string.IsNullOrEmpty(contract.Password))
            {
                throw new System.InvalidOperationException("Invalid password");
            }

            var user = contract.ToSiteAdminUserEntity();

            // The repository's return value is passed back as the new user's id.
            var id = await userRepository.AddAsync(user);
            return new AddOperationResultContract(id, true, "");
        }
    }
}
