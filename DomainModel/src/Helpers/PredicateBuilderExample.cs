/*
 * Applies a False seed from PredicateBuilder to an empty in-memory Message query, so the filtered
 * query matches nothing.
 */
using System.Collections.Generic;
using System.Linq;
using DomainModel.Entitites.Messages;

namespace DomainModel.Helpers
{
    class PredicateBuilderExample
    {
        private void Test()
        {
            var clientNamePredicate = PredicateBuilder.False<Message>();
            var messageList = new List<Message>().AsQueryable();

            messageList = messageList.Where(clientNamePredicate);
        } 
    }
}
