/*
 * Form and CSV import model for a report that maps its fields to and from the Report entity. The
 * entity constructor reads them through FillFromEntity. GetEntity writes them onto a given entity
 * or onto a new one. GetUniqueValueContract supplies Name, DisplayName and MainReport for
 * uniqueness checks.
 */
using System;
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CsvImport;
using System.Collections.Generic;

namespace DomainServices.Contracts.Administration.Reports
{
    public class ReportFormInputContract : IFormInputContract, IConvertableToEntity<DomainModel.Entitites.Report>, IFillableFromEntity<DomainModel.Entitites.Report>, ICsvImportContractWithRowNumber
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string LayoutData { get; set; }

        public string MainReport { get; set; }

        public bool IsVisible { get; set; }
        public bool IsDefault { get; set; }
        public Guid? Id { get; set; }
        public DateTime? DeleteDate { get; set; }

        /// <summary>
        /// Row number in CSV file (used only during CSV import)
        /// </summary>
        public int? CsvImportFileRowNumber { get; set; }

        public ReportFormInputContract()
        {
        }

        public ReportFormInputContract(DomainModel.Entitites.Report entity)
        {
           FillFromEntity(entity);
        }

        public void FillFromEntity(DomainModel.Entitites.Report entity)
        {
            Id = entity.Id;
            Name = entity.Name;
            DisplayName = entity.DisplayName;
            LayoutData = entity.LayoutData;
            MainReport = entity.MainReport;
            DeleteDate = entity.DeleteDate;
            IsDefault = entity.IsDefault;
            IsVisible = entity.IsVisible;
        }

        public DomainModel.Entitites.Report GetEntity(DomainModel.Entitites.Report entity = null)
        {
            if (entity == null) entity = new DomainModel.Entitites.Report();

            // Unlike the other form contracts here, this one writes Id onto the entity. A null Id
            // sets the entity's Id to Guid.Empty, even on an entity that was passed in.
            entity.Id = Id.HasValue ? Id.Value : Guid.Empty;
            entity.Name = Name;
            entity.DisplayName = DisplayName;
            entity.LayoutData = LayoutData;
            entity.DeleteDate = DeleteDate;
            entity.MainReport = MainReport;
            entity.IsDefault = IsDefault;
            entity.IsVisible = IsVisible;

            return entity;
        }

        public UniqueValueContract GetUniqueValueContract()
        {
            // All three strings go into the key list. For example, Name "X", DisplayName "Y" and
            // MainReport "Z" give the list [X, Y, Z] under the form's Id.
            return new UniqueValueContract(Id ?? Guid.Empty, new List<string>
            {
                Name,
                DisplayName,
                MainReport
            });
        }
    }
}
