/*
 * Request listing the message ids whose copy receivers are to be fetched.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages.Receivers
{
    public class GetMessageCcReceiversContract
    {
        public List<Guid> MessageIds { get; set; }
    }
}
