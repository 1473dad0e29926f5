/*
 * Lists five message kinds, whose values run from zero to four in the order declared.
 */
namespace Contracts.Messages;

public enum MessageTyeEnum
{
    Message,
    Planned,
    Relation,
    Number,
    Attachment
}
