/*
 * Moves victim data between the add/edit form, CSV import rows and the Victim entity.
 * FillFromEntity copies every mapped field from the entity, and the entity constructor also uses
 * it. GetEntity copies the fields back onto a given or new entity, and GetUniqueValueContract
 * hands the prefix and number to a uniqueness check. The form field HospitalId maps to the
 * entity's LandmarkObjectId in both directions. CsvImportFileRowNumber is never mapped to the
 * entity; it travels only with the contract.
 */
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.CsvImport;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.Victims;

/// <summary>
/// kontrakt pro editaci/vytvoření postiženého
/// </summary>
public class AddEditVictimContract : IFormInputContract, IConvertableToEntity<Victim>, IFillableFromEntity<Victim>, ICsvImportContractWithRowNumber
{
    /// <summary>
    /// Id entity pro editaci
    /// </summary>
    public Guid? Id { get; set; }
    /// <summary>
    /// Id mise
    /// </summary>
    public Guid? MissionId { get; set; }
    /// <summary>
    /// Číslo prefix
    /// </summary>
    public string? NumberPrefix { get; set; }

    /// <summary>
    /// Číslo postiženého
    /// </summary>
    public int? Number { get; set; }

    /// <summary>
    /// Jméno
    /// </summary>
    public string? FirstName { get; set; }

    /// <summary>
    /// Příjmeí
    /// </summary>
    public string? LastName { get; set; }

    /// <summary>
    /// Úplné Datum narození
    /// </summary>
    public DateTime? DateOfBirth { get; set; }

    /// <summary>
    /// Enum triáže
    /// </summary>
    public VictimTriageEnum? Triage { get; set; }

    /// <summary>
    /// Enum pohlaví
    /// </summary>
    public GenderEnum? Gender { get; set; }

    /// <summary>
    /// Přidání místa tríáže
    /// </summary>
    public string? Destination { get; set; }

    /// <summary>
    /// Id nemocnice
    /// </summary>
    public Guid? HospitalId { get; set; }

    /// <summary>
    /// Diagnoza
    /// </summary>
    public string? Diagnose { get; set; }

    /// <summary>
    /// Kontaktní osoba
    /// </summary>
    public string? ContactPerson { get; set; }

    /// <summary>
    /// Poznámky
    /// </summary>
    public string? Notes { get; set; }

    /// <summary>
    /// Číslo karty
    /// </summary>
    public string? MedicalCardNumber { get; set; }

    /// <summary>
    /// Číslo řádku v importovaném csv souboru
    /// </summary>
    public int? CsvImportFileRowNumber { get; set; }

    public AddEditVictimContract()
    {
    }

    public AddEditVictimContract(Victim victim)
    {
        this.FillFromEntity(victim);
    }

    /// <inheritdoc />
    public UniqueValueContract GetUniqueValueContract()
    {
        // A victim is identified by its prefix plus its number as text. For a victim not yet
        // saved, Id is null and Guid.Empty is used instead.
        return new UniqueValueContract(this.Id ?? Guid.Empty, new() { NumberPrefix, Number.ToString() });
    }

    /// <summary>
    /// Number and Triage are required here. If either is null, reading .Value throws
    /// InvalidOperationException, and any fields already copied onto a passed entity stay changed.
    /// </summary>
    public Victim GetEntity(Victim? entity = null)
    {
        if (entity == null)
        {
            entity = new Victim();
            // The contract Id is applied only to a newly created entity, so a caller can create a
            // victim under a chosen Id. An existing entity passed in keeps its own Id.
            if (this.Id.HasValue)
            {
                entity.Id = this.Id.Value;
            }
        }

        entity.MissionId = this.MissionId;
        entity.NumberPrefix = this.NumberPrefix;
        entity.Number = this.Number!.Value;
        entity.FirstName = this.FirstName;
        entity.LastName = this.LastName;
        entity.DateOfBirth = this.DateOfBirth;
        entity.TriageEnum = this.Triage!.Value;
        entity.GenderEnum = this.Gender;
        entity.Destination = this.Destination;
        // The selected hospital is stored as the entity's landmark object reference.
        entity.LandmarkObjectId = this.HospitalId;
        entity.Diagnose = this.Diagnose;
        entity.ContactPerson = this.ContactPerson;
        entity.Notes = this.Notes;
        entity.MedicalCardNumber = this.MedicalCardNumber;

        return entity;
    }

    public void FillFromEntity(Victim entity)
    {
        // Id is copied so that a later GetUniqueValueContract call carries the real Id instead of
        // Guid.Empty.
        this.Id = entity.Id;
        this.MissionId = entity.MissionId;
        this.NumberPrefix = entity.NumberPrefix;
        this.Number = entity.Number;
        this.FirstName = entity.FirstName;
        this.LastName = entity.LastName;
        this.DateOfBirth = entity.DateOfBirth;
        this.Triage = entity.TriageEnum;
        this.Gender = entity.GenderEnum;
        this.Destination = entity.Destination;
        this.HospitalId = entity.LandmarkObjectId;
        this.Diagnose = entity.Diagnose;
        this.ContactPerson = entity.ContactPerson;
        this.Notes = entity.Notes;
        this.MedicalCardNumber = entity.MedicalCardNumber;
    }
}
