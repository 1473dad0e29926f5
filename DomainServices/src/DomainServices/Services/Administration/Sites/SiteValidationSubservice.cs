/*
 * Checks site add and edit requests against format, uniqueness and reserved-word rules. Each rule
 * throws a ValidationErrorException that names the member and a translation key, so checking stops
 * at the first rule that fails. Add and edit run the same code and name rules in the same order.
 * Add first checks the template, and edit passes the site's own Id so the site is not counted as a
 * conflict with itself.
 */
using Common;
using Common.Exceptions;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Sites;
using DomainServices.Interfaces.Administration.Sites;
using DomainServices.Repositories;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Administration.Sites;

internal class SiteValidationSubservice(ISiteEntitiesRepository<Site> siteRepository) : ISiteValidationSubservice
{
	/// <summary>
	/// A null contract throws ArgumentNullException before any rule runs. The rules are then
	/// checked for the template, the code and the name, in that order.
	/// </summary>
	public void ValidateAddContract(AddSiteContract contract)
	{
		if (contract == null)
		{
			throw new ArgumentNullException(nameof(contract));
		}

		ValidateTemplate(contract.TemplateSiteId);

		ValidateCodeFormat(contract.Code);
		ValidateCodeUniqueness(contract.Code);
		ValidateCodeNotAdmin(contract.Code);

		ValidateNameFormat(contract.Name);
		ValidateNameUniqueness(contract.Name);
		ValidateNameNotAdmin(contract.Name);
	}

	/// <summary>
	/// The contract Id lets a site keep its current code or name without failing the uniqueness
	/// checks.
	/// </summary>
	public void ValidateEditContract(EditSiteContract contract)
	{
		ValidateCodeFormat(contract.Code);
		ValidateCodeUniqueness(contract.Code, contract.Id);
		ValidateCodeNotAdmin(contract.Code);

		ValidateNameFormat(contract.Name);
		ValidateNameUniqueness(contract.Name, contract.Id);
		ValidateNameNotAdmin(contract.Name);
	}

	/// <summary>
	/// On add, id is null, so any site with this code fails the check. On edit, a match passes only
	/// if it is the site being edited. SingleOrDefault throws if more than one site already has the
	/// code.
	/// </summary>
	private void ValidateCodeUniqueness(string code, Guid? id = null)
	{
		var site = siteRepository.GetAll().SingleOrDefault(s => s.Code == code);
		if (site == null)
		{
			return;
		}

		if (id.HasValue && site.Id == id)
		{
			return;
		}

		throw new ValidationErrorException(new ValidationError
		{
			MemberName = nameof(code),
			ClientMessage = new TranslatedClientMessage("SiteForm_CodeAlreadyTaken"),
		});
	}

	/// <summary>
	/// Any Unicode letter or digit is accepted: "Site1" passes and "site-1" fails. An empty code
	/// passes, because All is true when there are no characters.
	/// </summary>
	private static void ValidateCodeFormat(string code)
	{
		if (!code.All(char.IsLetterOrDigit))
		{
			throw new ValidationErrorException(new ValidationError
			{
				MemberName = nameof(code),
				ClientMessage = new TranslatedClientMessage("SiteForm_CodeContainsInvalidCharacters"),
			});
		}
	}

	private void ValidateNameUniqueness(string name, Guid? id = null)
	{
		var site = siteRepository.GetAll().SingleOrDefault(s => s.Name == name);
		if (site == null)
		{
			return;
		}

		if (id.HasValue && site.Id == id)
		{
			return;
		}

		throw new ValidationErrorException(new ValidationError
		{
			MemberName = nameof(name),
			ClientMessage = new TranslatedClientMessage("SiteForm_NameAlreadyTaken"),
		});
	}

	/// <summary>
	/// Only leading or trailing whitespace is rejected: "North Site" passes and " North" fails.
	/// </summary>
	private static void ValidateNameFormat(string name)
	{
		if (name.Trim() != name)
		{
			throw new ValidationErrorException(new ValidationError
			{
				MemberName = nameof(name),
				ClientMessage = new TranslatedClientMessage("SiteForm_NameCannotStartOrEndWithWhitespace"),
			});
		}
	}

	/// <summary>
	/// Lowercasing makes the check case-insensitive: "Admin" and "ADMIN" are rejected, while
	/// "admins" is allowed.
	/// </summary>
	private static void ValidateNameNotAdmin(string name)
	{
		if (name.ToLower() == "admin")
		{
			throw new ValidationErrorException(new ValidationError
			{
				MemberName = nameof(name),
				ClientMessage = new TranslatedClientMessage("SiteForm_NameCannotBeAdmin"),
			});
		}
	}

	/// <summary>
	/// The same case-insensitive check for the code: "AD" and "ad" are rejected.
	/// </summary>
	private static void ValidateCodeNotAdmin(string code)
	{
		if (code.ToLower() == "ad")
		{
			throw new ValidationErrorException(new ValidationError
			{
				MemberName = nameof(code),
				ClientMessage = new TranslatedClientMessage("SiteForm_CodeCannotBeAd"),
			});
		}
	}

	/// <summary>
	/// A missing template id means there is no template to check. A given id must match a site
	/// marked IsTemplate, so the id of an existing site that is not a template is rejected.
	/// </summary>
	private void ValidateTemplate(Guid? templateSiteId)
	{
		if (!templateSiteId.HasValue)
		{
			return;
		}

		var templateSite = siteRepository
			.GetAll()
			.SingleOrDefault(s => s.Id == templateSiteId.Value && s.IsTemplate);
		if (templateSite == null)
		{
			throw new ValidationErrorException(new ValidationError
			{
				MemberName = nameof(templateSiteId),
				ClientMessage = new TranslatedClientMessage("SiteForm_InvalidTemplateSiteId"),
			});
		}
	}
}
