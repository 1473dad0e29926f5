using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Each database entry (Symbol) for the symbol VerbandEnum has an entry in the enumeration in Symbol Table
    /// Any discrepancy will lead to problems in the system
    /// </summary>
    [Symbol]
    public enum VernbandEnum
    {
        /// <summary>
        /// The numeric values are tied to rows in the symbol table, so renumbering or inserting
        /// members would break that mapping.
        /// </summary>
        [TranslationKey("SE_none")]
        [Image("se_None")]
        None = 1,

        /// <summary>
        /// Members from Verband1 onward are numbered from 2 because 1 is taken by None.
        /// </summary>
        [TranslationKey("SE_platoon_level_i")]
        [Image("se_421_verband1")]
        Verband1 = 2,

        [TranslationKey("SE_platoon_level_ii")]
        [Image("se_422_verband2")]
        Verband2 = 3,

        [TranslationKey("SE_platoon_level_iii")]
        [Image("se_423_verband3")]
        Verband3 = 4,
    }
}
