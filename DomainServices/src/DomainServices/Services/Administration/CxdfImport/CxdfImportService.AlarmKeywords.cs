/*
 * Imports alarm keywords by turning each keyword's mission priority name into a priority id, then
 * saving the keyword through the alarm keyword service. A status notification is sent once before
 * the loop, and keywords whose priority name matches no record are skipped without error.
 */
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CxdfImport;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.CxdfImport
{
    internal partial class CxdfImportService : ICxdfImportService
    {
        /// <summary>
        /// Загрузка ключевых слов тревоги с привязкой к приоритету миссии.
        /// </summary>
        private async Task LoadAlarmKeywordsAsync(List<FormAlarmKeywordInputContract> alarmKeywordsContract)
        {
            await TrySendNotificationWhenStatusChanged($"{nameof(CxdfImportService)}_ConnectAlarmKeyword");
            foreach (var alarmKeyword in alarmKeywordsContract)
            {
                // Projecting only the id keeps the query light. With no ordering, the database
                // decides which row comes first if several priorities share a name.
                var missionPriorityId = await missionPriorityRepository.GetAll().AsNoTracking()
                    .Where(o => o.Name == alarmKeyword.MissionPriorityName)
                    .Select(o => new { Id = o.Id })
                    .FirstOrDefaultAsync();

                if (missionPriorityId == null)
                    continue;

                // This sets the id on the caller's own contract object, so the passed list
                // reflects the resolved ids afterwards.
                alarmKeyword.MissionPriorityId = missionPriorityId.Id;

                await (alarmKeywordService as IEditableEntityService<FormAlarmKeywordInputContract>).Edit(alarmKeyword);
            }
        }
    }
}
