/*
 * Maps a predefined task hint both ways with the LandmarkObjectManagerTaskNoteHint entity,
 * carrying only its Text and Id. GetEntity writes Text onto a given or new entity and leaves Id
 * alone.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.ObjectManagement.PredefinedTask;

public class FormPredefinedTaskInputContract : IFormInputContract, IConvertableToEntity<LandmarkObjectManagerTaskNoteHint>, IFillableFromEntity<LandmarkObjectManagerTaskNoteHint>
{
	public Guid? Id { get; set; }

	public string Text { get; set; } = null!;

	public FormPredefinedTaskInputContract()
	{
	}

	public FormPredefinedTaskInputContract(LandmarkObjectManagerTaskNoteHint landmarkObjectManagerTaskNoteHint)
	{
		FillFromEntity(landmarkObjectManagerTaskNoteHint);
	}

	public LandmarkObjectManagerTaskNoteHint GetEntity(LandmarkObjectManagerTaskNoteHint? entity = null)
	{
		entity ??= new LandmarkObjectManagerTaskNoteHint();

		entity.Text = Text;
		return entity;
	}

	public void FillFromEntity(LandmarkObjectManagerTaskNoteHint entity)
	{
		Id = entity.Id;
		Text = entity.Text;
	}

	/// <summary>
	/// Unlike the other form contracts, which pass their Id and a name, this returns Guid.Empty
	/// with a null values list, so no field is offered for a uniqueness check.
	/// </summary>
	public UniqueValueContract GetUniqueValueContract()
	{
		return new UniqueValueContract(default, null);
	}
}
