/*
 * Message list directions numbered 1 to 5, marked with GenerateClientEnum.
 */
using Common.Attributes;

namespace DomainModel.Enums;

[GenerateClientEnum]
public enum MessageListDirectionEnum
{
  Incoming = 1,

  Outgoing,

  Notes,

  /// <summary>
  /// The explicit 4 equals the value it would get implicitly, so Storybook is 5.
  /// </summary>
  Planned = 4,

  Storybook,
}
