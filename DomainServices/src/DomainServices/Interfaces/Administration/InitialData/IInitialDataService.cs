/*
 * Declares the contract for choosing and saving the initial data set: a form, a save by enum type,
 * and checks for a prior selection.
 */
using Common.Enums;
using DomainServices.Contracts.Administration.InitialData;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.InitialData
{
    public interface IInitialDataService
    {
        Task<InitialDataFormContract> GetForm();

        Task<OperationResultContract> Save(InitialDataTypeEnum initialDataType);

        /// <summary>
        /// Two overloads: one checks for a given site id, the other takes no site argument.
        /// </summary>
        Task<bool> IsInitialDataAlreadySelected(Guid siteId);

        Task<bool> IsInitialDataAlreadySelected();

        Task<bool> CheckIfInitialSymbolDataExists();
    }
}
