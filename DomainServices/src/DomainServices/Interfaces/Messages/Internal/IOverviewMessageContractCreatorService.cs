/*
 * Internal contract that turns a group of MessageDto items into a single OverviewMessageContract,
 * using update-permission flags and the caller's role flags.
 */
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages.Querying;
using System.Collections.Generic;

namespace DomainServices.Interfaces.Messages.Internal
{
    internal interface IOverviewMessageContractCreatorService
    {
        OverviewMessageContract Create(IEnumerable<MessageDto> messagesInGroup, bool canUpdatePressRelease, bool canUpdateSituationReport, bool canUpdateNewsMessageFlag, bool isQualityManager, bool isAssistant, bool isRadio);
    }
}
