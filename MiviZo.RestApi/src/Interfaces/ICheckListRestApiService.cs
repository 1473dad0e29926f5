/*
 * Reads checklists, either all of them or those selected by a mission keyword.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.Dictionary;

    public interface ICheckListRestApiService
    {
        /// <summary>
        /// The keyword is a plain string, and no mission id is passed.
        /// </summary>
        Task<List<CheckListRestApiContract>> Get(string missionKeyword);

        Task<List<CheckListRestApiContract>> GetAll();
    }
}
