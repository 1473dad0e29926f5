/*
 * Manages sites. It creates and edits sites from validated contracts and builds the site lists
 * that the add, edit and list forms show. Add and Edit each validate first and then write through
 * the site repository. Only after that do they call Refresh on the hosted-service site claims
 * provider, so in Add that call also follows any template copy. Every list leaves out sites
 * flagged IsSystem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Security;
using DomainServices.Contracts.Administration.Sites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Sites;
using DomainServices.Repositories;

namespace DomainServices.Services.Administration.Sites
{
    internal class SiteService : ISiteService
    {
        private readonly ISiteEntitiesRepository<Site> siteRepository;
        private readonly ISiteValidationSubservice siteValidationSubservice;
        private readonly ISiteTemplateSubservice siteTemplateSubservice;
        /// <summary>
        /// Refresh is called only at the end of a successful Add or Edit. If an earlier step
        /// throws, it is never reached.
        /// </summary>
        private readonly Interfaces.HostedService.IHostedServiceSiteClaimsProvider hostedServiceSiteClaimsProvider;

        public SiteService(
            ISiteEntitiesRepository<Site> siteRepository,
            ISiteValidationSubservice siteValidationSubservice,
            ISiteTemplateSubservice siteTemplateSubservice,
            Interfaces.HostedService.IHostedServiceSiteClaimsProvider hostedServiceSiteClaimsProvider)
        {
            this.siteRepository = siteRepository;
            this.siteValidationSubservice = siteValidationSubservice;
            this.siteTemplateSubservice = siteTemplateSubservice;
            this.hostedServiceSiteClaimsProvider = hostedServiceSiteClaimsProvider;
        }

        public async Task<OperationResultContract> Add(AddSiteContract addContract)
        {
            if(addContract == null)
            {
                throw new ArgumentNullException(nameof(addContract));
            }

            // Validation runs before the entity is built because the IsActive!.Value and
            // IsTemplate!.Value reads below assume the nullable flags are set. If one were null,
            // Nullable.Value would throw InvalidOperationException.
            this.siteValidationSubservice.ValidateAddContract(addContract);

            var entity = new Site()
            {
                Code = addContract.Code,
                Name = addContract.Name,
                IsActive = addContract.IsActive!.Value,
                IsTemplate = addContract.IsTemplate!.Value
            };

            // The repository returns the new site's id. The template copy uses it as its target,
            // and the result carries it back as a string.
            Guid newSiteId = this.siteRepository.Add(entity);

            // Without TemplateSiteId the site starts with no copied data. With it, the template
            // site's roles, users, user settings and role links are copied onto the new site.
            if(addContract.TemplateSiteId.HasValue)
            {
                await this.siteTemplateSubservice.CopyFromTemplate(addContract.TemplateSiteId.Value, newSiteId);
            }

            this.hostedServiceSiteClaimsProvider.Refresh();

            return new OperationResultContract(true, newSiteId.ToString());
        }

        public async Task<OperationResultContract> Edit(EditSiteContract editContract)
        {
            if (editContract == null)
            {
                throw new ArgumentNullException(nameof(editContract));
            }

            this.siteValidationSubservice.ValidateEditContract(editContract);

            // The !a.IsSystem condition keeps system sites out of an edit even when their id is
            // supplied.
            Site site = await this.siteRepository.GetSingleAsync(a => a.Id == editContract.Id!.Value && !a.IsSystem);
            site.Code = editContract.Code;
            site.Name = editContract.Name;
            site.IsActive = editContract.IsActive!.Value;
            site.IsTemplate = editContract.IsTemplate!.Value;

            this.siteRepository.Update(site);

            this.hostedServiceSiteClaimsProvider.Refresh();

            // Edit reports success with an empty message, unlike Add, which returns the new id.
            return new OperationResultContract(true, "");
        }

        public SiteAddFormContract GetAddForm()
        {
            // Only non-system template sites are offered as sources to copy from.
            List<GetSiteContract> templateSites = this.siteRepository.GetMany(s =>
                s.IsTemplate && !s.IsSystem)
                .Select(s => new GetSiteContract(s)).ToList();

            return new SiteAddFormContract() { TemplateSites = templateSites };
        }

        public IEnumerable<GetSiteContract> GetAll()
        {
            return this.siteRepository.GetMany(a => !a.IsSystem).Select(s => new GetSiteContract(s)).ToList();
        }

        public SiteEditFormContract GetEditForm(Guid siteId)
        {
            // Unlike Edit, this lookup has no IsSystem filter. The template list below is built
            // the same way as in GetAddForm.
            Site site = this.siteRepository.GetSingleById(siteId);
            
            List<GetSiteContract> templateSites = this.siteRepository.GetMany(s =>
                s.IsTemplate && !s.IsSystem)
                .Select(s => new GetSiteContract(s)).ToList();

            return new SiteEditFormContract(site, templateSites);
        }
    }
}
