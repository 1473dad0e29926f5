using System.Collections.Generic;

namespace Interfaces.CommonServices
{
    /// <summary>
    /// Works on raw DOCX bytes and never touches the file system.
    /// </summary>
    public interface IDocxWordReplacerService
    {
        /// <summary>
        /// Counts occurrences of a specific word in DOCX document body text, including content inside tables.
        /// </summary>
        /// <param name="docxData">DOCX document bytes.</param>
        /// <param name="searchWord">Exact word to search for (entire-word match, not substring). Case-insensitive.</param>
        /// <returns>Number of occurrences of the word in the document body, including inside tables.</returns>
        int CountWord(byte[] docxData, string searchWord);

        /// <summary>
        /// Replaces occurrences of words in DOCX document body text, including content inside tables.
        /// </summary>
        /// <param name="docxData">DOCX document bytes.</param>
        /// <param name="replacementValues">Collection of word pairs: Item1 - word to find, Item2 - replacement value. All matching words will be replaced.</param>
        /// <returns>DOCX document bytes with replacements applied.</returns>
        byte[] ReplaceWords(byte[] docxData, IEnumerable<(string WordToFind, string Replacement)> replacementValues);
    }
}
