/*
 * Holds a message id and type together with JSON and binary payload fields.
 */
using System;

namespace Contracts.Messages
{
    public class AddInitalMessageContract
    {
        public string JsonData { get; set; }
        public byte[] BinaryData { get; set; }
        public Guid MessageId { get; set; }
        public MessageTyeEnum Type { get; set; }
    }
}
