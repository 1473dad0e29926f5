/*
 * Copies the change requests written on a mission's events, messages and information items onto
 * the template records those items were created from, all within one transaction. For each of the
 * three kinds, a query pairs every stored record, taken as a template, with the mission's records
 * that carry change-request text and a source id, matching the template's Id to that source id.
 * Each paired template then gets the text built by GetChangeRequestTextToSendToTemplate, is
 * updated, and one commit at the end saves all three kinds together.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Interfaces.Simulation;

namespace DomainServices.Services.Simulation;

/// <summary>
/// Сервис для работы с сообщениями сценария
/// </summary>
public partial class StorybookService : IStorybookService
{
    /// <summary>
    /// Переносит запросы на изменение из событий, сообщений и информации задания в их исходные шаблоны
    /// </summary>
    /// <param name="missionId">Идентификатор задания</param>
    /// <param name="userName">Имя пользователя</param>
    private async Task SaveEventChangeLaodAsync(Guid missionId, string userName)
    {
        // All three loops run inside this scope, and CommitAsync is reached only after every
        // template has been updated.
        using (var transactionScope = _unitOfWork.CreateTransactionScope())
        {
            // The query is deferred and runs when the loop below enumerates it. The inner filter
            // keeps only this mission's events that have request text and a source id, so events
            // with no source template drop out. If two events share one source, that template
            // appears in two pairs.
            var resultEventsTemplateQuery = _simulationEventRepository.GetAll()

            .Join
            (
                _simulationEventRepository
                .GetMany
                (
                    x =>
                    x.MissionId == missionId
                    && !string.IsNullOrEmpty(x.ChangeRequest)
                    && x.SourceSimulationEventIdValue.HasValue
                ),
                itemTemplate => itemTemplate.Id,
                item => item.SourceSimulationEventIdValue,
                (itemTemplate, item) => new
                {
                    ItemTemplate = itemTemplate,
                    Item = item,

                });


            // Same pairing as for events, applied to messages and their source message ids.
            var resultMessagesTemplateQuery = _simulationMessageRepository.GetAll()

           .Join
           (
               _simulationMessageRepository
               .GetMany
               (
                   x =>
                   x.MissionId == missionId
                   && !string.IsNullOrEmpty(x.ChangeRequest)
                   && x.SourceSimulationMessageIdValue.HasValue
               ),
               itemTemplate => itemTemplate.Id,
               item => item.SourceSimulationMessageIdValue,
               (itemTemplate, item) => new
               {
                   ItemTemplate = itemTemplate,
                   Item = item,

               });

            // Same pairing again, for information items and their source information ids.
            var resultInformationTemplateQuery = _simulationInformationRepository.GetAll()

           .Join
           (
               _simulationInformationRepository
               .GetMany
               (
                   x =>
                   x.MissionId == missionId
                   && !string.IsNullOrEmpty(x.ChangeRequest)
                   && x.SourceSimulationInformationIdValue.HasValue
               ),
               itemTemplate => itemTemplate.Id,
               item => item.SourceSimulationInformationIdValue,
               (itemTemplate, item) => new
               {
                   ItemTemplate = itemTemplate,
                   Item = item,

               });

            foreach (var item in resultEventsTemplateQuery)
            {
                var ChangeRequestText = GetChangeRequestTextToSendToTemplate(userName, item.Item.ChangeRequest);

                // The new text is appended after a blank line, not written over what is there.
                // Example: a template holding "A" plus new text "B" gives "A\n\nB"; an empty
                // template just gets "B".
                item.ItemTemplate.ChangeRequest = string.IsNullOrEmpty(item.ItemTemplate.ChangeRequest) ? ChangeRequestText : item.ItemTemplate.ChangeRequest + "\n\n" + ChangeRequestText;
                _simulationEventRepository.Update(item.ItemTemplate);

            }


            foreach (var item in resultMessagesTemplateQuery)
            {
                // The text is built from the user name and the message's own change request, as
                // for events.
                var ChangeRequestText = GetChangeRequestTextToSendToTemplate(userName, item.Item.ChangeRequest);

                item.ItemTemplate.ChangeRequest = string.IsNullOrEmpty(item.ItemTemplate.ChangeRequest) ? ChangeRequestText : item.ItemTemplate.ChangeRequest + "\n\n" + ChangeRequestText;
                _simulationMessageRepository.Update(item.ItemTemplate);

            }


            foreach (var item in resultInformationTemplateQuery)
            {
                // The same steps as the two loops above, applied to information templates.
                var ChangeRequestText = GetChangeRequestTextToSendToTemplate(userName, item.Item.ChangeRequest);

                item.ItemTemplate.ChangeRequest = string.IsNullOrEmpty(item.ItemTemplate.ChangeRequest) ? ChangeRequestText : item.ItemTemplate.ChangeRequest + "\n\n" + ChangeRequestText;
                _simulationInformationRepository.Update(item.ItemTemplate);

            }

            // Saves the event, message and information template updates together in a single
            // commit.
            await transactionScope.CommitAsync();
        }
    }
}
