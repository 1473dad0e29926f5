/*
 * Lists communication symbols, each with a translation key and an image. From PictureTransmission
 * to FreezeFrame, each means appears as a plain member followed by its Radio form, which is one
 * higher; for example Fax is 6 and FaxRadio is 7. None is 1, so 0 is not a member.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{

    [Symbol]
    public enum CommunicationEnum
    {
        /// <summary>
        /// None still has an image, se_None, which BackSymbolEnum and CareEnum also use for their
        /// None members.
        /// </summary>
        [TranslationKey("SE_none")]
        [Image("se_None")]
        None = 1,

        [TranslationKey("SE_PictureTransmission")]
        [Image("se_picture_transmission")]
        PictureTransmission = 2,

        [TranslationKey("SE_PictureTransmissionRadio")]
        [Image("se_picture_transmission_radio")]
        PictureTransmissionRadio = 3,

        [TranslationKey("SE_DataTransmission")]
        [Image("se_data_transmission")]
        DataTransmission = 4,

        [TranslationKey("SE_DataTransmissionRadio")]
        [Image("se_data_transmission_radio")]
        DataTransmissionRadio = 5,

        [TranslationKey("SE_FaxWire")]
        [Image("se_fax")]
        Fax = 6,

        [TranslationKey("SE_FaxRadio")]
        [Image("se_fax_radio")]
        FaxRadio = 7,

        [TranslationKey("SE_Telephone")]
        [Image("se_telephone")]
        Telephone = 8,

        [TranslationKey("SE_TelephoneRadio")]
        [Image("se_telephone_radio")]
        TelephoneRadio = 9,

        [TranslationKey("SE_Telex")]
        [Image("se_telex")]
        Telex = 10,

        [TranslationKey("SE_TelexRadio")]
        [Image("se_telex_radio")]
        TelexRadio = 11,

        [TranslationKey("SE_FreezeFrame")]
        [Image("se_freeze")]
        FreezeFrame = 12,

        [TranslationKey("SE_FreezeFrameRadio")]
        [Image("se_freeze_radio")]
        FreezeFrameRadio = 13,

        /// <summary>
        /// From Repeater onward, each member stands alone and has no Radio counterpart.
        /// </summary>
        [TranslationKey("SE_Repeater")]
        [Image("se_repeater")]
        Repeater = 14,

        [TranslationKey("SE_Directional")]
        [Image("se_directional")]
        Directional = 15,

        [TranslationKey("SE_Kabel")]
        [Image("se_kabel")]
        Kabel = 16,

        [TranslationKey("SE_DigitalVoice")]
        [Image("se_digital_voice")]
        DigitalVoice = 17,

        /// <summary>
        /// Hrt, Mrt, Frt, Dmo and Tmo keep their short names in both the translation key and the
        /// image name.
        /// </summary>
        [TranslationKey("SE_Hrt")]
        [Image("se_hrt")]
        Hrt = 18,

        [TranslationKey("SE_Mrt")]
        [Image("se_mrt")]
        Mrt = 19,

        [TranslationKey("SE_Frt")]
        [Image("se_frt")]
        Frt = 20,

        [TranslationKey("SE_Dmo")]
        [Image("se_dmo")]
        Dmo = 21,

        [TranslationKey("SE_Tmo")]
        [Image("se_tmo")]
        Tmo = 22,
    }

}
