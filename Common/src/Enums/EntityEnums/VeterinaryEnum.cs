using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Each database entry (Symbol) for the symbol VeterinaryEnum has an entry in the enumeration in Symbol Table
    /// Any discrepancy will lead to problems in the system
    /// </summary>
    [Symbol]
    public enum VeterinaryEnum
    {
        /// <summary>
        /// The numeric values must match the symbol table rows, so changing them breaks existing
        /// stored symbols.
        /// </summary>
        [TranslationKey("SE_none")]
        [Image("se_None")]
        None = 1,

        [TranslationKey("SE_veterinary")]
        [Image("se_351_veterinary")]
        Veterinary = 2,

        [TranslationKey("SE_slaughter")]
        [Image("se_352_slaughter")]
        Slaughter = 3,
    }
}
