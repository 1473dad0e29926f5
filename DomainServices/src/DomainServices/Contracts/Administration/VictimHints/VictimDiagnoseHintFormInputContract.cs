/*
 * Moves a diagnose hint between the entity and the form: FillFromEntity copies id and text in,
 * GetEntity writes the text back into a given or new entity. The unique-value contract lets the
 * text be checked for duplicates.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.VictimHints {
	public class VictimDiagnoseHintFormInputContract : IFormInputContract, IConvertableToEntity<VictimDiagnoseHint>, IFillableFromEntity<VictimDiagnoseHint> {

		public Guid? Id { get; set; }
		public string Text { get; set; } = null!;

		public VictimDiagnoseHintFormInputContract() { }
		
		public VictimDiagnoseHintFormInputContract(VictimDiagnoseHint victimDiagnoseHint) {
			FillFromEntity(victimDiagnoseHint);
		}

		/// <summary>
		/// The new entity gets only Text; no Id is carried over.
		/// </summary>
		public VictimDiagnoseHint GetVictimDiagnoseHint() {
			return new VictimDiagnoseHint {
				Text = Text
			};
		}

		public UniqueValueContract GetUniqueValueContract() {
			// A null Id, as for a new hint, falls back to the default Guid; Text is the single
			// value compared.
			return new UniqueValueContract(Id ?? default, new List<string> { Text });
		}

		/// <summary>
		/// Updates the given entity in place, so a tracked entity keeps its Id; only Text is ever
		/// written.
		/// </summary>
		public VictimDiagnoseHint GetEntity(VictimDiagnoseHint? entity = null) {
			if (entity == null) {
				entity = new VictimDiagnoseHint();
			}

			entity.Text = Text;

			return entity;
		}

		public void FillFromEntity(VictimDiagnoseHint entity) {
			Id = entity.Id;
			Text = entity.Text;
		}
	}
}
