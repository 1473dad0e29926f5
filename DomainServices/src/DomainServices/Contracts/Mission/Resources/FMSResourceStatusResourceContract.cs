/*
 * Display data for one FMS status: the enum value with its description and image classes.
 */
using Common;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources
{
    public class FMSResourceStatusResourceContract
    {
        public FMSResourceStatusEnum Value { get; set; }
        public string Name { get; set; }
        public string ImageSource { get; set; }
        public string ActionImageSource { get; set; }

        /// <summary>
        /// Leaves every member at its default.
        /// </summary>
        public FMSResourceStatusResourceContract()
        {
        }

        /// <summary>
        /// Derives the name and both image classes from the value through the enum helpers.
        /// </summary>
        public FMSResourceStatusResourceContract(FMSResourceStatusEnum value)
        {
            Value = value;
            Name = value.GetDescription();
            ImageSource = value.GetClassImage();
            ActionImageSource = EnumHelper.GetActionImageClassImage(value);
        }
    }
}
