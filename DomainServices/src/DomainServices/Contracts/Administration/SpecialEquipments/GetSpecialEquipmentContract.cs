/*
 * Data holder built from a special equipment entity, copying its identifier, unit, additional info
 * and name; the constructor never sets IsEnabled, so it stays at its default of true.
 */
namespace DomainServices.Contracts.Administration.SpecialEquipments
{
	public class GetSpecialEquipmentContract
	{
		public Guid Id { get; set; }

		public string UnitOfMeasure { get; set; }
		
		public string AdditionalInfo { get; set; }

		public string Name { get; set; }

		public bool IsEnabled { get; set; } = true;

		public GetSpecialEquipmentContract(DomainModel.Entitites.SpecialEquipment specialEquipment)
		{
			this.Id = specialEquipment.Id;
			this.UnitOfMeasure = specialEquipment.UnitOfMeasure;
			this.AdditionalInfo = specialEquipment.AdditionalInfo;
			this.Name = specialEquipment.Name;
		}
	}
}
