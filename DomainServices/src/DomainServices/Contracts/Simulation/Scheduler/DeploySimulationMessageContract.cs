/*
 * Request to deploy a simulation message: its id, an optional date, a level and the
 * date-validation results the caller has already confirmed.
 */
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Simulation.Scheduler
{
	public class DeploySimulationMessageContract : IValidatableObject
	{
		public Guid Id { get; set; }
		public DateTime? Date { get; set; }
		public List<ValidateSimulationMessageDateResultContract> ConfirmedValidationResults { get; set; }
		public int Level { get; set; }

		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			return Enumerable.Empty<ValidationResult>();
		}
	}
}
