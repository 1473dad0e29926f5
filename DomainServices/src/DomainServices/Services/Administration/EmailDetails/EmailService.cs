/*
 * Manages stored mail account records through a repository: one default record with no
 * DepartmentId, plus records tied to departments. Reads map the default record into
 * GetEmailContract together with the secure socket option list and the footer held in site
 * settings. Writes encrypt inbox and SMTP passwords with RijndaelManagedEncryption before storing
 * them. In "old footer" mode the footer of a department-less record goes to the site-wide setting;
 * otherwise it is kept on the record itself. Connection tests take the password from the request
 * or from the stored record, then hand off to IEmailConnectionService.
 */
using Common.Encryption;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.EmailDetails;
using DomainServices.Contracts.Common;
using DomainServices.Dto.Common;
using Emailing.Dto;
using Framework.Exceptions;
using Interfaces.CommonServices;
using DomainServices.Interfaces.Administration.EmailDetails;
using CommonEnumHelper = Common.EnumHelper;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Common.Security;

namespace DomainServices.Services.Administration.EmailDetails
{
    public class EmailService : IEmailService
    {
        private readonly IRepository<Email> _emailRepository;
        private readonly IEmailConnectionService _emailConnectionService;
        private readonly ISiteSettingsProvider _siteSettingsProvider;

        public EmailService(
            IRepository<Email> emailRepository,
            IEmailConnectionService emailConnectionService,
            ISiteSettingsProvider siteSettingsProvider)
        {
            _emailRepository = emailRepository;
            _emailConnectionService = emailConnectionService;
            _siteSettingsProvider = siteSettingsProvider;
        }

        /// <summary>
        /// Never throws for a missing default record: with none stored it returns a contract
        /// carrying only the secure socket option list, so an empty form can still be shown.
        /// </summary>
        public async Task<GetEmailContract> GetAsyncOrDefault()
        {
            var email = await GetFromDbAsync();
            // The footer comes from the site-wide setting, not from FooterText/FooterOrganization
            // on the entity, and it is read even when no record exists.
            var footer = await _siteSettingsProvider.GetValueAsync(v => v.EmailFooterDatabaseSetting);

            var secureSocketOptions = CommonEnumHelper.GetEnumContractList<EmailSecureSocketOptionEnum>();
            if (email == null)
            {
                return new GetEmailContract
                {
                    SecureSocketOptions = secureSocketOptions
                };
            }
            return new GetEmailContract
            {
                Id = email.Id,
                AddressDetails = new EmailAddressDetailsContract(email.EmailAddress, email.SenderIdentification),
                EmailConfigurationType = email.EmailConfigurationType,
                ConfigurationProps = email.ConfigurationProps,
                InboxDetails = new InboxDetailsContract(
                    email.InboxServer,
                    email.InboxServerPort,
                    email.InboxUser,
                    email.InboxSecureSocketOption,
                    email.InboxServerType
                ),
                SMTPDetails = new SMTPDetailsContract(
                    email.SMTPServer,
                    email.SMTPServerPort,
                    email.SMTPUser,
                    email.SMTPSecureSocketOption
                ),
                SecureSocketOptions = secureSocketOptions,
                Footer = new FooterContract(footer.Text, footer.Organization)
            };
        }

        /// <summary>
        /// Maps the default record the same way as GetAsyncOrDefault, but throws
        /// ObjectNotFoundException when there is no department-less record.
        /// </summary>
        public async Task<GetEmailContract> GetAsync()
        {
            var email = await GetFromDbAsync();
            var footer = await _siteSettingsProvider.GetValueAsync(v => v.EmailFooterDatabaseSetting);
            if (email == null)
            {
                throw new ObjectNotFoundException("Can not find any email");
            }
            return new GetEmailContract
            {
                Id = email.Id,
                AddressDetails = new EmailAddressDetailsContract(email.EmailAddress, email.SenderIdentification),
                EmailConfigurationType = email.EmailConfigurationType,
                ConfigurationProps = email.ConfigurationProps,
                InboxDetails = new InboxDetailsContract(
                    email.InboxServer,
                    email.InboxServerPort,
                    email.InboxUser,
                    email.InboxSecureSocketOption,
                    email.InboxServerType
                ),
                SMTPDetails = new SMTPDetailsContract(
                    email.SMTPServer,
                    email.SMTPServerPort,
                    email.SMTPUser,
                    email.SMTPSecureSocketOption
                ),
                SecureSocketOptions = CommonEnumHelper.GetEnumContractList<EmailSecureSocketOptionEnum>(),
                Footer = new FooterContract(footer.Text, footer.Organization)
            };
        }

        /// <summary>
        /// Looks only at records of the given department and does not fall back to the
        /// department-less record. A null departmentId gives an empty contract, and a non-matching
        /// id passes a null result straight to the contract constructor.
        /// </summary>
        public async Task<GetEmailContract?> GetForDepartmentOrDefault(Guid? departmentId = null)
        {
            if (departmentId != null)
            {
                var result = await _emailRepository.GetFirstOrDefaultAsync(email => email.DepartmentId == departmentId);
                return new GetEmailContract(result);
            }

            return new GetEmailContract();
        }

        /// <summary>
        /// Stores a new record built from the form with its passwords left out, then fills in each
        /// password only when it was marked as changed and is non-empty. The plain text is replaced
        /// by the encrypted value and its salt.
        /// </summary>
        public async Task<AddOperationResultContract> AddAsync(
            EmailFormInputContract addContract,
            bool oldFooterSetting = false
        )
        {
            var emailDetails = addContract.GetEmailDetailsWithoutPasswords();

            if (addContract.InboxPasswordChanged && !string.IsNullOrEmpty(addContract.InboxPassword))
            {
                var encryptResult = RijndaelManagedEncryption.EncryptRijndael(addContract.InboxPassword);
                emailDetails.InboxPassword = encryptResult.EncryptedValue;
                emailDetails.InboxPasswordSalt = encryptResult.Salt;
            }

            if (addContract.SMTPPasswordChanged && !string.IsNullOrEmpty(addContract.SMTPPassword))
            {
                var encryptResult = RijndaelManagedEncryption.EncryptRijndael(addContract.SMTPPassword);
                emailDetails.SMTPPassword = encryptResult.EncryptedValue;
                emailDetails.SMTPPasswordSalt = encryptResult.Salt;
            }

            // For a default record in old footer mode (flag true, no DepartmentId), the footer is
            // written to the site-wide setting and the entity's footer fields stay as the form
            // mapping left them. In every other case the footer is stored on the record.
            if (oldFooterSetting && !addContract.DepartmentId.HasValue)
            {
                await SetFooter(addContract.FooterText, addContract.FooterOrganization);
            }
            else
            {
                emailDetails.FooterOrganization = addContract.FooterOrganization;
                emailDetails.FooterText = addContract.FooterText;
            }

            var id = await _emailRepository.AddAsync(emailDetails);

            return new AddOperationResultContract(id, true);
        }

        /// <summary>
        /// Loads the record by the form's Id, so an Id without a value throws
        /// InvalidOperationException from Nullable.Value. The form can request deletion instead of
        /// an update.
        /// </summary>
        public async Task<OperationResultContract> EditAsync(
            EmailFormInputContract editContract,
            bool oldFooterSetting = false
        )
        {
            var email = await GetFromDbAsync(editContract.Id!.Value);

            // Deletion returns straight away, so none of the password, property or footer steps
            // below run.
            if (editContract.ShouldDelete())
            {
                await _emailRepository.DeleteAsync(email);
                return new OperationResultContract(true);
            }

            // A password that was flagged but decrypts to the same plain text is not re-encrypted,
            // so the stored ciphertext and salt stay as they were.
            if (IsPasswordChanged(email.InboxPassword, editContract.InboxPassword!, email.InboxPasswordSalt!, editContract.InboxPasswordChanged))
            {
                var encryptResult = RijndaelManagedEncryption.EncryptRijndael(editContract.InboxPassword!);
                email.InboxPassword = encryptResult.EncryptedValue;
                email.InboxPasswordSalt = encryptResult.Salt;

            }
            if (IsPasswordChanged(email.SMTPPassword, editContract.SMTPPassword!, email.SMTPPasswordSalt!, editContract.SMTPPasswordChanged))
            {
                var encryptResult = RijndaelManagedEncryption.EncryptRijndael(editContract.SMTPPassword!);
                email.SMTPPassword = encryptResult.EncryptedValue;
                email.SMTPPasswordSalt = encryptResult.Salt;

            }
            // Copies the remaining form values onto the loaded entity after the password handling,
            // then the footer is routed the same way as in AddAsync.
            editContract.UpdateMailProperties(email);
            if (oldFooterSetting && !editContract.DepartmentId.HasValue)
            {
                await SetFooter(editContract.FooterText, editContract.FooterOrganization);
            }
            else
            {
                email.FooterOrganization = editContract.FooterOrganization;
                email.FooterText = editContract.FooterText;
            }
            await _emailRepository.UpdateAsync(email);

            return new OperationResultContract(true);
        }

        /// <summary>
        /// A null or invalid form yields a failed result without touching the repository. A form
        /// with an Id is edited, and one without is added. Both paths pass false for
        /// oldFooterSetting, so the footer is always kept on the record here.
        /// </summary>
        public async Task<OperationResultContract> Upsert(EmailFormInputContract contract)
        {
            if (contract != null && contract.IsValid())
            {
                if (contract.Id.HasValue)
                {
                    return await EditAsync(contract, false);
                }
                return await AddAsync(contract, false);
            }
            return new OperationResultContract(false, "The contract is not valid!");
        }

        /// <summary>
        /// The entity is loaded before it is deleted, so its DepartmentId can still be checked
        /// afterwards. In old footer mode, removing the default record also clears the site-wide
        /// footer to empty strings.
        /// </summary>
        public async Task<OperationResultContract> DeleteAsync(Guid id, bool oldFooterSetting = false)
        {
            var email = await GetFromDbAsync(id);

            await _emailRepository.DeleteAsync(email);

            if (oldFooterSetting && !email.DepartmentId.HasValue)
            {
                await SetFooter(string.Empty, string.Empty);
            }

            return new OperationResultContract(true);
        }

        /// <summary>
        /// Builds inbox test settings from the request. Only the password may be replaced by the
        /// stored value, through GetPasswordForConnectionTest.
        /// </summary>
        public async Task<OperationResultContract> TestInboxConnectionAsync(TestInboxConnectionContract connectionContract)
        {
            var password = await GetPasswordForConnectionTest(connectionContract.EmailId, connectionContract.PasswordChanged, connectionContract.Password);
            var settings = new TestConnectionInboxSettingsDto
            {
                EmailInboxServerType = connectionContract.InboxServerType,
                SecureSocketOption = connectionContract.SecureSocketOption,
                Password = password,
                Port = connectionContract.Port,
                Server = connectionContract.Server,
                User = connectionContract.User
            };

            // The test runs synchronously. Its success flag and translation key are passed back
            // unchanged.
            var result = _emailConnectionService.TestInboxConnection(settings);

            return new OperationResultContract(result.Success, result.MessageTranslationKey);
        }

        public async Task<OperationResultContract> TestOutboxConnectionAsync(TestOutboxConnectionContract connectionContract)
        {
            // The true flag makes the password lookup use the stored SMTP password and salt
            // instead of the inbox ones.
            var password = await GetPasswordForConnectionTest(connectionContract.EmailId, connectionContract.PasswordChanged, connectionContract.Password, true);
            var settings = new TestConnectionOutboxSettingsDto
            {
                EmailAddress = connectionContract.EmailAddress,
                SecureSocketOption = connectionContract.SecureSocketOption,
                Password = password,
                Port = connectionContract.Port,
                Server = connectionContract.Server,
                User = connectionContract.User
            };

            var result = _emailConnectionService.TestOutboxConnection(settings);

            return new OperationResultContract(result.Success, result.MessageTranslationKey);

        }

        /// <summary>
        /// Wraps the default record. When there is none, a null entity is wrapped and the provider
        /// falls back to empty values.
        /// </summary>
        public async Task<EmailSettingsProvider> GetEmailSettingsAsync()
        {
            var email = await GetFromDbAsync();

            return new EmailSettingsProvider(email);
        }

        /// <summary>
        /// Builds one provider per stored record, covering department records and default records
        /// alike.
        /// </summary>
        public List<EmailSettingsProvider> GetAllEmailProviders()
        {
            var result = new List<EmailSettingsProvider>();

            var mailSettings = _emailRepository.GetAll();
            foreach (var mailSetting in mailSettings)
            {
                result.Add(new EmailSettingsProvider(mailSetting));
            }

            return result;
        }

        /// <summary>
        /// A department record counts only if its SMTP server is non-blank; otherwise the default
        /// record is used. If neither exists, null is wrapped, because the ! operator only silences
        /// the compiler warning.
        /// </summary>
        public async Task<EmailSettingsProvider> GetEmailSettingsForDepartmentOrDefaultAsync(Guid departmentId)
        {
            var email = await GetFromDepartmentAsync(departmentId) ?? await GetFromDbAsync();

            return new EmailSettingsProvider(email!);
        }

        /// <summary>
        /// Returns an empty export contract when no department-less record exists.
        /// </summary>
        public async Task<EmailExportContract> GetEmailSettingsToExport()
        {
            var email = await GetFromDbAsync();

            if (email != null)
                return new EmailExportContract() { Id = email.Id, Email = email };
            return new EmailExportContract();
        }

        #region private
        /// <summary>
        /// Decrypts the stored password (or uses an empty string when the password or salt is
        /// missing) and compares it with the submitted plain text. Example: stored "abc", submitted
        /// "abc" with the flag set gives false; submitted "abd" gives true. An unset flag always
        /// gives false, and with nothing stored any non-empty submission counts as changed.
        /// </summary>
        private bool IsPasswordChanged(string? oldEncryptedPassword, string newPlainPassword, string salt, bool passwordChanged)
        {
            string decryptedPassword = string.Empty;
            if (!string.IsNullOrEmpty(oldEncryptedPassword) && !string.IsNullOrEmpty(salt))
            {
                decryptedPassword = RijndaelManagedEncryption.DecryptRijndael(oldEncryptedPassword, salt);
            }
            return passwordChanged && !decryptedPassword!.Equals(newPlainPassword);
        }

        /// <summary>
        /// Uses the request's password when it was changed, when there is no EmailId, or when the
        /// id matches no record. Otherwise it decrypts the password stored for the inbox or SMTP
        /// side and returns an empty string when none is stored.
        /// </summary>
        private async ValueTask<string> GetPasswordForConnectionTest(Guid? emailId, bool passwordChanged, string password, bool isOutbox = false)
        {
            string passwordResult;
            if (passwordChanged || emailId == null)
            {
                passwordResult = password;
            }
            else
            {
                var emailEntity = await GetFromDbAsync(emailId.Value);
                if (emailEntity == null)
                {
                    passwordResult = password;
                }
                else
                {
                    string? passwordInDb = isOutbox ? emailEntity.SMTPPassword : emailEntity.InboxPassword;
                    string? saltInDb = isOutbox ? emailEntity.SMTPPasswordSalt : emailEntity.InboxPasswordSalt;
                    passwordResult = string.IsNullOrEmpty(passwordInDb) ? "" : RijndaelManagedEncryption.DecryptRijndael(passwordInDb, saltInDb!);
                }
            }

            return passwordResult;
        }

        /// <summary>
        /// Overwrites the site-wide footer setting. It is called only in old footer mode for
        /// records without a department, and on their deletion.
        /// </summary>
        private async Task SetFooter(string? text, string? organization)
        {
            await _siteSettingsProvider.SetValueAsync(s => s.EmailFooterDatabaseSetting, new EmailFooterSetting
            {
                Text = text,
                Organization = organization
            });
        }

        /// <summary>
        /// With an id it loads that record. Without one it returns the first record whose
        /// DepartmentId is null, which is the record every "default" lookup in this class relies
        /// on.
        /// </summary>
        private async Task<Email?> GetFromDbAsync(Guid? id = null)
        {
            if (id.HasValue)
            {
                return await _emailRepository.GetSingleByIdAsync(id.Value);
            }

            return await _emailRepository.GetFirstOrDefaultAsync(email => email.DepartmentId == null);
        }

        /// <summary>
        /// Requires a non-blank SMTP server, so a department record without outgoing server details
        /// is treated as absent.
        /// </summary>
        private async Task<Email?> GetFromDepartmentAsync(Guid id)
        {
            return await _emailRepository.GetFirstOrDefaultAsync(email => email.DepartmentId == id && !string.IsNullOrWhiteSpace(email.SMTPServer));
        }

        /// <summary>
        /// True when the department has a record or when any department-less record exists. With a
        /// null departmentId, both conditions match only department-less records.
        /// </summary>
        public bool HasEmailSettingsForDepartmentOrDefault(Guid? departmentId)
        {
            return _emailRepository.Any(email => email.DepartmentId == departmentId || email.DepartmentId == null);
        }

        public bool HasAnyEmailSettings()
        {
            return _emailRepository.Any();
        }

        /// <summary>
        /// Finds records with the given address. When excludeDepartmentId is set, that department's
        /// records are left out but department-less ones stay. Example: excluding D keeps (addr,
        /// null) and (addr, E) and drops (addr, D).
        /// </summary>
        public IQueryable<Email> CheckEmailExists(string email, Guid? excludeDepartmentId)
        {
            return _emailRepository.GetMany(e => e.EmailAddress == email &&
           (!excludeDepartmentId.HasValue || e.DepartmentId == null || e.DepartmentId != excludeDepartmentId));
        }

        #endregion
    }
}
