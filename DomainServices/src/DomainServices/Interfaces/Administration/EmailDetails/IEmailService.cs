using DomainModel.Entitites;
using DomainServices.Contracts.Administration.EmailDetails;
using DomainServices.Contracts.Common;
using DomainServices.Services.Administration.EmailDetails;

namespace DomainServices.Interfaces.Administration.EmailDetails;

/// <summary>
/// Defines an interface for email service.
/// </summary>
public interface IEmailService
{
    /// <summary>
    /// Gets active email.
    /// </summary>
    Task<GetEmailContract?> GetAsync();

    /// <summary>
    /// Gets active email or returns default (instead of null).
    /// </summary>
    Task<GetEmailContract?> GetAsyncOrDefault();

    /// <summary>
    /// Gets a department-specific email configuration or returns the default configuration if none is found.
    /// </summary>
    /// <param name="departmentId">The ID of the department for which to retrieve the email configuration. If the ID is null or not found, the default configuration is returned.</param>
    Task<GetEmailContract?> GetForDepartmentOrDefault(Guid? departmentId = null);

    /// <summary>
    /// Adds email.
    /// </summary>
    /// <param name="addContract">Contract to add.</param>
    Task<AddOperationResultContract> AddAsync(EmailFormInputContract addContract, bool oldFooterSetting = false);

    /// <summary>
    /// Edit email.
    /// </summary>
    /// <param name="editContract">Contract to edit.</param>
    Task<OperationResultContract> EditAsync(EmailFormInputContract editContract, bool oldFooterSetting = false);

    /// <summary>
    /// Edit or add email (not both), based on contract id.
    /// </summary>
    /// <param name="contract">Contract to edit or add.</param>
    Task<OperationResultContract> Upsert(EmailFormInputContract contract);

    /// <summary>
    /// Deletes email.
    /// </summary>
    /// <param name="id">Id of the email to be deleted.</param>
    Task<OperationResultContract> DeleteAsync(Guid id, bool oldFooterSetting = false);

    /// <summary>
    /// Tests the inbox connection.
    /// </summary>
    /// <param name="connectionContract">Contract with inbox email settings to test.</param>
    Task<OperationResultContract> TestInboxConnectionAsync(TestInboxConnectionContract connectionContract);

    /// <summary>
    /// Tests the outbox connection.
    /// </summary>
    /// <param name="connectionContract">Contract with smtp settings to test.</param>
    Task<OperationResultContract> TestOutboxConnectionAsync(TestOutboxConnectionContract connectionContract);

    /// <summary>
    /// Gets a email settings provider.
    /// </summary>
    Task<EmailSettingsProvider?> GetEmailSettingsAsync();

    /// <summary>
    /// Gets all email settings providers defined in the system.
    /// </summary>
    List<EmailSettingsProvider> GetAllEmailProviders();

    /// <summary>
    /// Gets data for email settings Export in CXDF.
    /// </summary>
    Task<EmailExportContract> GetEmailSettingsToExport();

    /// <summary>
    /// Gets a email settings provider for the specified department or the default settings if no department-specific settings are found.
    /// </summary>
    Task<EmailSettingsProvider?> GetEmailSettingsForDepartmentOrDefaultAsync(Guid departmentId);

    /// <summary>
    /// Determines whether email settings exist for the department or the default exists.
    /// </summary>
    bool HasEmailSettingsForDepartmentOrDefault(Guid? departmentId);

    /// <summary>
    /// Determines whether any email settings are defined for the application.
    /// </summary>
    bool HasAnyEmailSettings();

    /// <summary>
    /// Check if the same email address exists already for different department (address used?)
    /// </summary>
    IQueryable<Email> CheckEmailExists(string email, Guid? excludeDepartmentId);
}
