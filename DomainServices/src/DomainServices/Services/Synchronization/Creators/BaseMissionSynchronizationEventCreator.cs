/*
 * Takes role, user and mission repositories plus a role configuration manager through its primary
 * constructor and keeps them in private readonly fields; the class declares no methods and
 * implements no creator interface.
 */
namespace DomainServices.Services.Synchronization.Creators;

using DomainModel.Entitites;
using DomainServices.Security.Roles;
using Framework.DataAccess.DataContext.Repositories;

public class BaseMissionSynchronizationEventCreator(
	IRepository<Role> rolesRepository,
	IRepository<User> usersRepository,
	IRepository<Mission> missionsRepository,
	IRoleConfigurationManager roleConfigurationManager)
{
	private readonly IRepository<Role> rolesRepository = rolesRepository;
	private readonly IRepository<User> usersRepository = usersRepository;
	private readonly IRepository<Mission> missionsRepository = missionsRepository;
	private readonly IRoleConfigurationManager roleConfigurationManager = roleConfigurationManager;
}
