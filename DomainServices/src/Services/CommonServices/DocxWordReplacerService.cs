/*
 * Counts and replaces words in a .docx document passed in as bytes, using the Open XML SDK. Both
 * methods copy the bytes into an expandable memory stream and open it for editing. They then walk
 * the Text elements of runs in the body's top-level paragraphs, so text inside tables or other
 * containers is not visited.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Interfaces.CommonServices;

namespace Services.CommonServices;

public class DocxWordReplacerService : IDocxWordReplacerService
{
	public int CountWord(byte[] docxData, string searchWord) {
		var totalCount = 0;

		// An expandable stream is used because the package is opened for editing.
		using (var stream = new System.IO.MemoryStream()) {
			stream.Write(docxData, 0, docxData.Length);
			using (var wordDoc = WordprocessingDocument.Open(stream, true)) {
				var document = wordDoc.MainDocumentPart.Document;
				var body = document.Body;

				var paragraphs = body.Elements<Paragraph>();
				foreach (Paragraph paragraph in paragraphs) {
					foreach (Run run in paragraph.Elements<Run>()) {
						foreach (Text text in run.Elements<Text>()) {
							// For example, "Hello, hello!" splits into Hello and hello, so a
							// search for HELLO adds 2. A word split across runs or Text elements
							// is seen as separate pieces.
							var words = text.Text.Split(new[] { '.', '?', '!', ' ', ';', ':', ',' },
								StringSplitOptions.RemoveEmptyEntries);
							var matchingWords = words.Where(word => word.ToLowerInvariant() == searchWord.ToLowerInvariant());
							var count = matchingWords.Count();

							totalCount += count;
						}
					}
				}
			}
		}

		return totalCount;
	}

	public byte[] ReplaceWords(byte[] docxData, IEnumerable<(string WordToFind, string Replacement)> replacementValues)
    {
        using (var stream = new System.IO.MemoryStream())
        {

            stream.Write(docxData, 0, docxData.Length);
            using (var wordDoc = WordprocessingDocument.Open(stream, true))
            {
                var document = wordDoc.MainDocumentPart.Document;
                var body = document.Body;

                var paragraphs = body.Elements<Paragraph>();

                foreach (Paragraph paragraph in paragraphs)
                {
                    foreach (Run run in paragraph.Elements<Run>())
                    {
                        foreach (Text text in run.Elements<Text>())
                        {
                            // Pairs apply in order to the same text, so a later pair also sees
                            // earlier replacements. String.Replace is ordinal and case-sensitive,
                            // and it also matches inside longer words.
                            foreach (var (searchWord, replaceWord) in replacementValues)
                            {
                                // Pairs with an empty search text or replacement are skipped, so
                                // text cannot be deleted this way.
                                if (!String.IsNullOrEmpty(searchWord) && !String.IsNullOrEmpty(replaceWord))
                                {
                                    text.Text = text.Text.Replace(searchWord, replaceWord);
                                }
                            }
                        }
                    }
                }
            }

            // By this point the document has been disposed, which writes the edits back into the
            // stream before it is copied out.
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            return stream.ToArray();
        }
    }

}
