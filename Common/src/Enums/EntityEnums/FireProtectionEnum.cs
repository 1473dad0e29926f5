/*
 * Thirty-two symbol choices, each carrying a translation key with the SE_ prefix and an image name
 * with the se_ prefix. None and TextLabel take 1 and 2, and every other member lies in the
 * unbroken run 11 to 40. Values 3 through 10 therefore name nothing, and a cast from one of those
 * integers gives an unnamed value that Enum.IsDefined rejects. Most image names embed a numeric
 * code after se_, while None, TextLabel, Sirene, Zelt, Blast, Flood and the two arrows use plain
 * names.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Marked Symbol rather than GenerateClientEnum. Every value is written out, so reordering
    /// members changes no number, and a member appended after ArrowLeft without a value would take
    /// 41. None here uses the same translation key and image name, SE_none and se_None, as
    /// HealthEnum.None, so a change to either string affects both enums. The German comments above
    /// the members are not compiled; only the attribute arguments stay with each member.
    /// </summary>
    [Symbol]
    public enum FireProtectionEnum
    {
        //Kein
        [TranslationKey("SE_none")]
        [Image("se_None")]
        None = 1,

        //Textfeld
        [TranslationKey("SE_text_label")]
        [Image("se_txt")]
        TextLabel = 2,

        //Feuerwehr inkl. Rettung
        [TranslationKey("SE_fire_fighting_incl_rescue")]
        [Image("se_311_firefighter")]
        Firefighter = 11,

        //Rettung aus Höhen und Tiefen
        [TranslationKey("SE_rescue_from_heights_and_depths")]
        [Image("se_312_depth")]
        Depth = 12,

        //Rettung aus Höhen
        [TranslationKey("SE_312_rutten_hohen")]
        [Image("se_312_rutten_hohen")]
        RuttenHohen = 13,

        //Rettung Tiefen
        [TranslationKey("SE_312_rutten_tiefen")]
        [Image("se_312_rutten_tiefen")]
        RuttenHiefen = 14,

        //Wasserförderung und Pumpwesen
        [TranslationKey("SE_water_supply_and_pumping")]
        [Image("se_313_water")]
        Water = 15,

        //Technische Hilfeleistung inkl. Rettung
        [TranslationKey("SE_technical_support_incl_rescue")]
        [Image("se_314_technic")]
        Technic = 16,

        //Lastenheben
        [TranslationKey("SE_lifting_loads")]
        [Image("se_315_crene")]
        Crene = 17,

        //Bergeverfahren
        [TranslationKey("SE_rescue_salvage")]
        [Image("se_316_salvage")]
        Salvage = 18,

        //Räumen Schaffen von Gefahrenabwehrbarrieren
        [TranslationKey("SE_clearing_removing_barriers")]
        [Image("se_317_removal")]
        Removal = 19,

        //Entschärftungsarbeiten im Kampfmittelräumdienst
        [TranslationKey("SE_disarming_weaponry_clearing")]
        [Image("se_318_explosives")]
        Exlplosives = 20,

        //Sprengung
        [TranslationKey("SE_blow_up")]
        [Image("se_319_hit")]
        Hit = 21,

        //Transport von Hilfsmitteln
        [TranslationKey("SE_transport")]
        [Image("se_3110_transport")]
        Transport = 22,

        //Beleuchtung
        [TranslationKey("SE_lighting")]
        [Image("se_3111_light")]
        Lamp = 23,

        //Einsatz von Luftfahrzeugen
        [TranslationKey("SE_use_of_aircrafts")]
        [Image("se_3112_aircraft")]
        Aircraft = 24,

        //Einsatz von Wasserfahrzeugen
        [TranslationKey("SE_use_of_water_vehicles")]
        [Image("se_3113_watertrawel")]
        WaterTrawel = 25,

        //Suche und Ortung mittels Rettungshunden
        [TranslationKey("SE_search_and_locate_using_rescue_dogs")]
        [Image("se_3114_dogs")]
        Dogs = 26,

        //Wasserrettung inkl. Tauchen
        [TranslationKey("SE_water_rescue_incl_diving")]
        [Image("se_3115_water_rescue")]
        WaterRescue = 27,

        //Pumparbeiten, Auspumpen, Klären, Wasserschadensbeseitigung
        [TranslationKey("SE_pumping_pumping_out_clearing_water_damage")]
        [Image("se_3116_pomp")]
        Pomp = 28,

        //Abwehr von Wasserschäden, Deichverteidigung
        [TranslationKey("SE_defense_of_water_damages_dyke_defense")]
        [Image("se_3117_sealing")]
        Sealing = 29,

        //Abwehr von Gefahren durch ABC-Stoffe, ABC-Schutz
        [TranslationKey("SE_defense_of_hazardous_goods_nbc_protection")]
        [Image("se_3118_ABC")]
        ABC = 30,

        //Messen Erkunden
        [TranslationKey("SE_measure_detect")]
        [Image("se_3119_leak")]
        Leak = 31,

        //Dekontamination
        [TranslationKey("SE_decontamination")]
        [Image("se_3120_decontamination")]
        Decontamination = 32,

        //Beseitigung von Umweltschadenslagen
        [TranslationKey("SE_clearing_of_environmental_damages")]
        [Image("se_3121_oilspill")]
        OilSpill = 33,

        //Sirene
        [TranslationKey("SE_siren")]
        [Image("se_siren")]
        Sirene = 34,

        //Lautsprecherwagen
        [TranslationKey("SE_speaker")]
        [Image("se_364_warning_2")]
        Speaker = 35,

        //Zelt
        [TranslationKey("SE_zelt")]
        [Image("se_zelt")]
        Zelt = 36,

        //Spreng
        [TranslationKey("SE_blast")]
        [Image("se_blast")]
        Blast = 37,

        //Überflutung
        [TranslationKey("SE_flood")]
        [Image("se_flood")]
        Flood = 38,

        //Pfeil nach rechts
        [TranslationKey("SE_arrow_right")]
        [Image("se_arrow_right")]
        ArrowRight = 39,

        //Pfeil nach links
        [TranslationKey("SE_arrow_left")]
        [Image("se_arrow_left")]
        ArrowLeft = 40,
    }
}
