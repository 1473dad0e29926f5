/*
 * Base class for report data sources that enforces the print permission and stamps a localized
 * training-type label on the result. CreateDataSource and CreateDummyData first check CanPrint.
 * They then let the subclass build Value, which may also set Mission, and read Mission afterwards
 * to choose the label. The subclass therefore has to assign Mission during its build call for the
 * label to appear.
 */
using System;
using System.Collections.Generic;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DevExpress.XtraReports.Parameters;
using Dto.Reports;
using DomainModel.Entitites;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Reports.Internal;
using DomainServices.Security.Sessions;
using Microsoft.Extensions.DependencyInjection;
using DomainServices.Contracts.Missions;
using Common.Exceptions;

namespace Services.Reports.Internal.Subservices
{
    /// <summary>
    /// T is the report DTO, and its TrainingType is set after every build.
    /// </summary>
    public abstract class ReportDataSourceSubservice<T> : IReportDataSourceSubservice<T> where T : BaseReportDto
    {
        IUserSessionManager userSessionManager;
        protected readonly IServiceProvider serviceProvider;
        private readonly ILocalizationProvider localizationProvider;

        public List<Parameter> Parameters { get; private set; } = new List<Parameter>();
        public abstract PermissionRightsEnum PrintPermition { get; }

        /// <summary>
        /// With a null provider nothing is resolved. The session manager comes from GetService, so
        /// it can be null, while the localization provider is required.
        /// </summary>
        public ReportDataSourceSubservice(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;

            if (serviceProvider != null)
            {
                userSessionManager = serviceProvider.GetService<IUserSessionManager>();
                localizationProvider = serviceProvider.GetRequiredService<ILocalizationProvider>();
            }
        }

        public T Value { get; private set; }
        public Mission Mission { get; protected set; }

        /// <summary>
        /// Value is assigned before Mission is read, because the subclass sets Mission while
        /// building Value.
        /// </summary>
        public virtual void CreateDataSource(Dictionary<string, string> parameters)
        {
            if (CanPrint())
            {
                Value = CreateReportDataSource(parameters);

                string trainingType = String.Empty;

                // The checks run in order and a later match overwrites an earlier one. For
                // example, a Simulation category with the Training mission type ends with the
                // Training label. With no mission or no match, the label stays empty.
                if (Mission != null)
                {
                    if (Mission.MissionCategory == MissionCategoryEnum.Simulation) trainingType = localizationProvider.GetLocalizedValue("Enum_MissionCategory_Simulation");
                    if (Mission.MissionCategory == MissionCategoryEnum.SimulationTemplate) trainingType = localizationProvider.GetLocalizedValue("Enum_MissionCategory_SimulationTemplate");
                    if (Mission.MissionType == MissionTypeEnum.Training) trainingType = localizationProvider.GetLocalizedValue("Enum_MissionCategory_Training");
                }

                // The subclass must return a non-null Value, since it is dereferenced here.
                Value.TrainingType = trainingType;
            }
            else
            {
                throw new ForbiddenOperationException();
            }
        }

        /// <summary>
        /// Same flow as CreateDataSource, but using the subclass's fake data.
        /// </summary>
        public virtual void CreateDummyData(Dictionary<string, string> parameters)
        {
            if (CanPrint())
            {
                Value = CreateReportDummyData(parameters);

                string trainingType = String.Empty;

                if (Mission != null)
                {
                    if (Mission.MissionCategory == MissionCategoryEnum.Simulation) trainingType = localizationProvider.GetLocalizedValue("Enum_MissionCategory_Simulation");
                    if (Mission.MissionCategory == MissionCategoryEnum.SimulationTemplate) trainingType = localizationProvider.GetLocalizedValue("Enum_MissionCategory_SimulationTemplate");
                    if (Mission.MissionType == MissionTypeEnum.Training) trainingType = localizationProvider.GetLocalizedValue("Enum_MissionCategory_Training");
                }

                Value.TrainingType = trainingType;
            }
            else
            {
                throw new ForbiddenOperationException();
            }
        }

        /// <summary>
        /// Waits synchronously on the current session. Returns true if the session holds the
        /// subclass's PrintPermition right or belongs to the SystemOwner user type.
        /// </summary>
        public virtual bool CanPrint()
        {
            var session = userSessionManager.GetCurrentUserSession().GetAwaiter().GetResult();

            if ((session.HasRight(PrintPermition) || session.UserType == TypeOfUserEnum.SystemOwner))
                return true;

            return false;
        }

        /// <summary>
        /// Implementations may set Mission; both build methods are called only after CanPrint has
        /// passed.
        /// </summary>
        public abstract T CreateReportDataSource(Dictionary<string, string> parameters);
        public abstract T CreateReportDummyData(Dictionary<string, string> parameters);
    }
}
