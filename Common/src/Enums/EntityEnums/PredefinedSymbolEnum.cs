/*
 * Predefined map symbols whose values fall into blocks of hundreds: mission symbols 1 to 4,
 * message 100, victim triage 200 to 204, hospital and station 300 and 301, people 400s,
 * radioactive 500s, then 600, 700, departments 800s and base symbols 900 to 911.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum PredefinedSymbolEnum
    {
        MissionRedSymbol = 1,
        MissionYellowSymbol = 2,
        MissionPinkSymbol = 3,
        MissionPrimarySymbol = 4,

        MessageSymbol = 100,

        VictimTriageFirstSymbol = 200,
        VictimTriageSecondSymbol = 201,
        VictimTriageThirdSymbol = 202,
        VictimTriageFourthSymbol = 203,
        VictimTriageDeadSymbol = 204,

        HospitalSymbol = 300,
        StationSymbol = 301,

        PersonWithFreeTextSymbol = 400,
        PersonWithoutFreeTextSymbol = 401,

        RadioactiveCat1Symbol = 500,
        RadioactiveCat2Symbol = 501,
        RadioactiveCat3Symbol = 502,

        PersonSpottedSymbol = 600,

        DamageDefaultSymbol = 700,

        /// <summary>
        /// 100300 lies outside the hundreds blocks, so it does not collide with HospitalSymbol at
        /// 300 or any other value here.
        /// </summary>
        OldHospitalSymbol = 100300,

        Department = 800,             //no min size
        DepartmentHome = 801,         //no min size

        BaseSymbolResourceTypeFire = 900,
        BaseSymbolResourceTypeArmy = 901,
        BaseSymbolResourceTypePolice = 902,
        BaseSymbolResourceTypeEms = 903,
        BaseSymbolResourceTypeUsar = 904,
        BaseSymbolResourceTypeOther = 905,
        BaseSymbolObjectType = 906,
        BaseSymbolDangerType = 907,
        BaseSymbolStagingArea = 908,
        BaseSymbolHospital = 909,
        BaseSymbolStation = 910,
        BaseSymbolResourceTypNull = 911,
    }
}
