/*
 * Combines site and app settings for one form; validation checks only the site settings.
 */
using DomainServices.Contracts.Administration.AppSettings;  
using DomainServices.Contracts.Administration.SiteSettings;  
using System.ComponentModel.DataAnnotations;  
  
namespace DomainServices.Contracts.Administration.SystemSettings  
{  public class SystemSettingsContract : IValidatableObject  
  {  
    public SiteSettingsContract SiteSettings { get; set; }

    public AppSettingsContract AppSettings { get; set; }

    /// <summary>
    /// Delegates entirely to SiteSettings.Validate, so SiteSettings must be non-null here;
    /// AppSettings is not validated.
    /// </summary>
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)  
    {  
      return this.SiteSettings.Validate(validationContext);  
    }  
  
  }  
}
