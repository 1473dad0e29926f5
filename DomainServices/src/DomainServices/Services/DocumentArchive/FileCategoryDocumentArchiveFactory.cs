using Common.Enums.EntityEnums;
using DocumentArchive.Abstractions;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Interfaces.DocumentArchive;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.DocumentArchive;

/// <summary>
/// Typically an module that has a context can inject <see cref="IDocumentArchive"/> directly, but then
/// it has to know all the identifiers of the file categories. Instead, the module can resolve the file
/// categories of its choice via this factory.
/// </summary>
internal class FileCategoryDocumentArchiveFactory : IFileCategoryDocumentArchiveFactory
{
	private readonly IDocumentArchiveFactory documentArchiveFactory;
	private readonly ISecurityContextProvider securityContextProvider;
	private readonly IFileCategoryMappingService fileCategoryMappingService;
	private readonly IRepository<Site> siteRepository;

	public FileCategoryDocumentArchiveFactory (IDocumentArchiveFactory documentArchiveFactory,
		ISecurityContextProvider securityContextProvider,
		IFileCategoryMappingService fileCategoryMappingService,
		IRepository<Site> siteRepository)
	{
		this.documentArchiveFactory = documentArchiveFactory;
		this.securityContextProvider = securityContextProvider;
		this.fileCategoryMappingService = fileCategoryMappingService;
		this.siteRepository = siteRepository;
	}

	public async Task<IDocumentArchive> Create (FileCategoryEnum fileCategory)
	{
		// The security context is cast to ISiteContext, so a context of any other type fails with
		// an InvalidCastException before any lookup is made.
		var siteContext = (ISiteContext) securityContextProvider.Get();
		var site = await siteRepository.GetSingleByIdAsync(siteContext.SiteId);
		// The site is loaded before the category is mapped, so an unknown or unconfigured category
		// only fails after the site lookup has run.
		var fileCategoryId = fileCategoryMappingService.GetFileCategoryIdentifier(fileCategory);

		// The archive is keyed by both the site's Id and Code, taken from the stored site rather
		// than the context.
		return await documentArchiveFactory.Create (site.Id, site.Code, fileCategoryId);
	}

	/// <summary>
	/// Missions need no file category, so no mapping is looked up and no configuration can make
	/// this call fail.
	/// </summary>
	public async Task<IDocumentArchive> CreateForMission ()
	{
		var siteContext = (ISiteContext) securityContextProvider.Get();
		var site = await siteRepository.GetSingleByIdAsync(siteContext.SiteId);

		return await documentArchiveFactory.CreateForMission (site.Id, site.Code);
	}
}
