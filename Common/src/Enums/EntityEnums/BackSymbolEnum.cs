/*
 * Lists the background symbols, each pairing a translation key with an image name. Members are
 * numbered explicitly from 1 to 37, with None at -1, so default(BackSymbolEnum), which is 0,
 * matches no member. Many entries repeat the key and image of members of the separate base enums,
 * such as AircraftBaseEnum.Aircraft, but under different integers, so a value cannot be carried
 * between those enums by casting.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{

    [Symbol]
    public enum BackSymbolEnum
    {

        /// <summary>
        /// Because None is -1, a value of 0 is neither None nor any symbol; check for it separately
        /// when reading raw integers.
        /// </summary>
        [TranslationKey("SE_none")]
        [Image("se_None")]
        None = -1,

        /// <summary>
        /// Command shares its key and image with CommandBaseEnum.Command, and its value is 1 in
        /// both enums.
        /// </summary>
        [TranslationKey("SE_Command")]
        [Image("se_12_command")]
        Command = 1,


        [TranslationKey("SE_base_resource")]
        [Image("se_11_resource")]
        BaseResource = 2,


        [TranslationKey("SE_supply_resource")]
        [Image("se_314_suply_resource")]
        SuplyResource = 3,


        /// <summary>
        /// HqResource and Helicopter are the only members here that carry the Tab attribute.
        /// </summary>
        [Tab]
        [TranslationKey("SE_hq_resource")]
        [Image("se_361_hq_resource")]
        HqResource = 4,


        [TranslationKey("SE_vehicle")]
        [Image("se_611_vehicle")]
        Vehicle = 5,


        [TranslationKey("SE_vehicles_onshore")]
        [Image("se_612_car")]
        Car = 6,


        [TranslationKey("SE_vehicles_multitrack_cross_country")]
        [Image("se_613_offroad")]
        Offroad = 7,


        [TranslationKey("SE_vehicle_switch_loaded")]
        [Image("se_614_containercar")]
        Containercar = 8,


        [TranslationKey("SE_swap_container_container")]
        [Image("se_615_container")]
        Container = 9,


        [TranslationKey("SE_trailer")]
        [Image("se_616_trailer")]
        Triler = 10,


        [TranslationKey("SE_rail_vehicle")]
        [Image("se_619_traincar")]
        Traincar = 11,


        [TranslationKey("SE_tracked_vehicle")]
        [Image("se_618_tracked")]
        Tracked = 12,


        [TranslationKey("SE_motorcycle")]
        [Image("se_619_motorbike")]
        Motorbike = 13,


        [TranslationKey("SE_bicycle")]
        [Image("se_6110_bike")]
        Bike = 14,


        /// <summary>
        /// Boat matches BoatBaseEnum.Boat by key and image, but it is 1 there and 15 here.
        /// </summary>
        [TranslationKey("SE_vehicles_offshore")]
        [Image("se_621_boat")]
        Boat = 15,


        /// <summary>
        /// Aircraft and Helicopter share key and image with AircraftBaseEnum members 1 and 2, but
        /// here they are 16 and 17.
        /// </summary>
        [TranslationKey("SE_aircraft")]
        [Image("se_631_aircraft")]
        Aircraft = 16,


        [Tab]
        [TranslationKey("SE_plane")]
        [Image("se_632_helicopter")]
        Helicopter = 17,


        /// <summary>
        /// Building matches BuildingBaseEnum.Building by key and image, but it is 1 there and 18
        /// here.
        /// </summary>
        [TranslationKey("SE_building")]
        [Image("se_110_building")]
        Building = 18,


        [TranslationKey("SE_point")]
        [Image("se_13_point")]
        Point = 19,


        [TranslationKey("SE_HQ_point")]
        [Image("se_000_hq_point")]
        HqPoint = 20,


        [TranslationKey("SE_Supply_point")]
        [Image("se_000_suply_point")]
        SupplyPoint = 21,


        [TranslationKey("SE_person")]
        [Image("se_14_person")]
        Person = 22,

        /// <summary>
        /// Danger is the only member here with Range and Rect attributes, and their arguments are
        /// the same as on DangerBaseEnum.Danger; the other danger-group entries below carry only a
        /// key and an image.
        /// </summary>
        [TranslationKey("dangerGroup")]
        [Range(115f, 179f, 204f, 175f)]
        [Rect(290f, 145f, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [Image("se_18_danger")]
        Danger = 23,


        /// <summary>
        /// Cause through Fire3 take the keys and images of DangerBaseEnum members 2 to 10, with
        /// values shifted by 22 to 24 to 32; for example Fire1 is 8 there and 30 here.
        /// </summary>
        [TranslationKey("SE_cause")]
        [Image("se_17_cause")]
        Cause = 24,


        [TranslationKey("SE_demage1")]
        [Image("se_19_demag1")]
        Demage1 = 25,


        [TranslationKey("SE_demage2")]
        [Image("se_19_demag2")]
        Demage2 = 26,


        [TranslationKey("SE_demage3")]
        [Image("se_19_demag3")]
        Demage3 = 27,


        [TranslationKey("SE_blocked1")]
        [Image("se_19_blocked1")]
        Blocked1 = 28,


        [TranslationKey("SE_blocked2")]
        [Image("se_19_blocked2")]
        Blocked2 = 29,


        [TranslationKey("SE_fireGroup1")]
        [Image("se_19_fire1")]
        Fire1 = 30,


        [TranslationKey("SE_fireGroup2")]
        [Image("se_19_fire2")]
        Fire2 = 31,


        [TranslationKey("SE_fireGroup3")]
        [Image("se_19_fire3")]
        Fire3 = 32,


        [TranslationKey("SE_Sonstige")]
        [Image("se_18_other")]
        Other = 33,


        [TranslationKey("SE_clearing")]
        [Image("se_317_removal_big")]
        Removal = 34,


        [TranslationKey("SE_lifting")]
        [Image("se_315_crene_big")]
        Crane = 35,


        [TranslationKey("SE_excavator")]
        [Image("se_315_crene_angle")]
        Excavator = 36,


        [TranslationKey("SE_bridge")]
        [Image("se_bridge")]
        Bridge = 37,
    }

}
