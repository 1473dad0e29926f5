/*
 * Turns a JSON report of one of three kinds into a PDF, uploads it to the mission's document
 * archive and records it as an InputForms row. createReportPDF deserializes the input by form type
 * and sets the mission on the system-variables service before any placeholder is resolved. It then
 * picks the next form number from earlier rows of the same mission and category. Each string field
 * and, for BMH, each dictionary entry is kept both raw and after substitution in two parallel
 * objects, which are stored as JSON next to the PDF. getLatestReportData reads the
 * highest-numbered stored row back.
 */
using DocumentArchive.Abstractions;
using Interfaces.CommonServices;
using Interfaces.Messages.Internal;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SixLabors.Fonts;

namespace Services.Messages.Internal.Reskriver
{
    public class ReskriverService : IReskriverService
    {
        /// <summary>
        /// Holds the mission chosen through setMission, which later convertSystemVariables calls
        /// use to resolve placeholders.
        /// </summary>
        private readonly ISystemVariablesService SystemVariablesService;
        private readonly DomainServices.Interfaces.DocumentArchive.IDocumentArchiveFileService documentArchiveFileService;
        /// <summary>
        /// InputForms rows are both the source of the next form number and the store that
        /// getLatestReportData reads from.
        /// </summary>
        private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.InputForms> inputFormsRepository;
        private readonly DomainServices.Interfaces.DocumentArchive.IDocumentArchiveDirectoryService documentArchiveDirectoryService;

        public ReskriverService(
            Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.InputForms> inputFormsRepository,
            ISystemVariablesService systemVariablesService,
            DomainServices.Interfaces.DocumentArchive.IDocumentArchiveFileService documentArchiveFileService,
            DomainServices.Interfaces.DocumentArchive.IDocumentArchiveDirectoryService documentArchiveDirectoryService
        )
        {
            this.inputFormsRepository = inputFormsRepository;
            SystemVariablesService = systemVariablesService;
            this.documentArchiveFileService = documentArchiveFileService;
            this.documentArchiveDirectoryService = documentArchiveDirectoryService;
        }

        /// <summary>
        /// Next status report number (category 0) for the mission is the highest existing
        /// FormNumber plus one, e.g. rows 0, 1 and 3 give 4. With no rows it is 0. The overload is
        /// picked at runtime from the dynamic report object's type.
        /// </summary>
        private int getNewFormnumber(ReskriverStatusReportObject obj)
        {
            var forms = inputFormsRepository.GetMany(f => f.MissionId == obj.missionID && f.FormCategory == 0);

            // Max of an empty set has no value to return, so the empty case is caught first and
            // yields 0.
            if (forms.Count() > 0)
            {
                var LatestForm = forms.Max(f => f.FormNumber);
                return LatestForm + 1;
            }
            return 0;
        }

        /// <summary>
        /// Same numbering as the status overload, but over press report rows (category 1).
        /// </summary>
        private int getNewFormnumber(ReskriverPressReportObject obj)
        {
            var forms = inputFormsRepository.GetMany(f => f.MissionId == obj.missionID && f.FormCategory == 1);

            if (forms.Count() > 0)
            {
                var LatestForm = forms.Max(f => f.FormNumber);
                return LatestForm + 1;
            }
            return 0;
        }

        /// <summary>
        /// Same numbering again, over BMH rows (category 2).
        /// </summary>
        private int getNewFormnumber(FormBMHReportObject obj)
        {
            var forms = inputFormsRepository.GetMany(f => f.MissionId == obj.missionID && f.FormCategory == 2);

            if (forms.Count() > 0)
            {
                var LatestForm = forms.Max(f => f.FormNumber);
                return LatestForm + 1;
            }
            return 0;
        }

        /// <summary>
        /// FormType 0 is a status report, 1 a press report and 2 a BMH form. The result carries the
        /// archive file id and entry, the printed text, and the raw and converted field JSON.
        /// </summary>
        public async Task<SuccessfulPDFCreationResult> createReportPDF(int FormType, string input)
        {
            // dynamic lets the overload call, missionID and Meldungsart bind at runtime to
            // whichever report type was deserialized.
            dynamic? obj = null;

            dynamic? ConvertedJson = null;
            dynamic? RawJson = null;

            string FormName = "";

            switch (FormType)
            {
                case 0:
                    {
                        obj = JsonConvert.DeserializeObject<ReskriverStatusReportObject>(input);
                        FormName = "Statusbericht";

                        // Both copies start with empty strings. RawJson is overwritten for every
                        // string field, even with null. ConvertedJson keeps "" for fields that
                        // arrive null or empty.
                        ConvertedJson = new ReskriverStatusReportObject() { AllgemeineLage = "", Gefahrenlage = "", EigeneLage = "", Prognose = "", PresseLage = "", Sonstiges = "" };
                        RawJson = new ReskriverStatusReportObject() { AllgemeineLage = "", Gefahrenlage = "", EigeneLage = "", Prognose = "", PresseLage = "", Sonstiges = "" };
                    }
                    break;

                case 1:
                    {
                        obj = JsonConvert.DeserializeObject<ReskriverPressReportObject>(input);
                        FormName = "Pressebericht";

                        ConvertedJson = new ReskriverPressReportObject() { Einleitung = "", Betroffene = "", Einsatz = "", Partnerbehörden = "", Straßensperrung = "", PresseKontakt = "" };
                        RawJson = new ReskriverPressReportObject() { Einleitung = "", Betroffene = "", Einsatz = "", Partnerbehörden = "", Straßensperrung = "", PresseKontakt = "" };
                    }
                    break;

                case 2:
                    {
                        obj = JsonConvert.DeserializeObject<FormBMHReportObject>(input);
                        FormName = "BMH";

                        // BMH copies start with empty dictionaries, which the dictionary loop
                        // below fills key by key.
                        ConvertedJson = new FormBMHReportObject() { Fields = new Dictionary<string, string>() };
                        RawJson = new FormBMHReportObject() { Fields = new Dictionary<string, string>() };
                    }
                    break;
            }

            if (obj != null)
            {
                // Setting the mission first makes every later substitution, including the mission
                // number in the file name, resolve against this mission.
                SystemVariablesService.setMission(obj.missionID);

                int FormNumber = getNewFormnumber(obj);

                // E.g. press report number 3 becomes "Pressebericht_3_" followed by the resolved
                // mission number and ".pdf".
                string filename = string.Format("{0}_{1}_{2}.pdf", FormName, FormNumber, SystemVariablesService.convertSystemVariables("[%Einsatznummer%]"));

                // Hier werden die Elemente des Dokuments für die PDF ausgelesen
                foreach (var field in obj.GetType().GetFields())
                {
                    // Only public string fields are handled here. Properties, including the BMH
                    // dictionary, are left to the next loop.
                    if (field.FieldType == typeof(string))
                    {
                        // The raw value is recorded before conversion. The converted value is then
                        // written back into obj, so the text loop below prints substituted text.
                        string? fieldValue = field.GetValue(obj) as string;

                        //HIER DIE WERTE VOR DER BEARBEITUNG IN JSON UMWANDELN
                        RawJson.GetType().GetField(field.Name).SetValue(RawJson, fieldValue);

                        // Null or empty values are neither converted nor copied into
                        // ConvertedJson.
                        if (!string.IsNullOrEmpty(fieldValue))
                        {
                            string convertedValue = SystemVariablesService.convertSystemVariables(fieldValue);

                            field.SetValue(obj, convertedValue);

                            //HIER DIE WERTE NACH DER BEARBEITUNG ABSPEICHERN
                            ConvertedJson.GetType().GetField(field.Name).SetValue(ConvertedJson, convertedValue);
                        }
                    }
                }

                //HIER DIE DICTIONARY VARIABLE CHECKEN (NUR BEI BMH)
                foreach (var props in obj.GetType().GetProperties())
                {
                    // Only Dictionary<string, string> properties qualify, and of the three types
                    // only BMH has empty dictionaries created above for them.
                    if (props.PropertyType == typeof(Dictionary<string, string>))
                    {
                        // Any exception while copying entries is caught and ignored, leaving the
                        // dictionaries filled only up to that point.
                        try
                        {
                            Dictionary<string, string>? dictionary = props.GetValue(obj) as Dictionary<string, string>;

                            if (dictionary != null)
                            {
                                // The same PropertyInfo works on RawJson and ConvertedJson because
                                // they are the same type as obj. Unlike string fields, obj's own
                                // dictionary is never rewritten, so converted values live only in
                                // convertedDictionary.
                                Dictionary<string, string>? rawDictionary = props.GetValue(RawJson) as Dictionary<string, string>;
                                Dictionary<string, string>? convertedDictionary = props.GetValue(ConvertedJson) as Dictionary<string, string>;

                                // HIER DIE SYSTEMVARIABLEN AUFLÖSEN
                                foreach (var item in dictionary)
                                {
                                    rawDictionary[item.Key] = item.Value;

                                    // A null entry stays in the raw dictionary but gets no key in
                                    // the converted one.
                                    if (item.Value != null)
                                    {
                                        var convertedValue = SystemVariablesService.convertSystemVariables(item.Value);

                                        convertedDictionary[item.Key] = convertedValue;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }

                string Header = "";

                string Meldungsart = "";
                // Values 0 to 2 map to a label. Any other value leaves the label empty in the
                // header.
                switch (obj.Meldungsart)
                {
                    case 0:
                        Meldungsart = "Erstmeldung";
                        break;

                    case 1:
                        Meldungsart = "Folgemeldung";
                        break;

                    case 2:
                        Meldungsart = "Abschlussmeldung";
                        break;
                }

                // The header reads form name, number, message kind and local time, followed by a
                // blank line.
                string msg = "{0} {1} - {2} - {3}\n\n";
                Header = string.Format(msg, FormName, FormNumber, Meldungsart, DateTime.Now);

                // PDFText is the header plus each entry as "Label:\nValue\n". It is returned to
                // the caller and is built apart from the page text below.
                string PDFText = Header;
                List<string> fields = new List<string>();

                // Hier wird dann noch vom Objekt der Text für die PDF-Datei befüllt
                foreach (var field in obj.GetType().GetFields())
                {
                    if (field.FieldType == typeof(string))
                    {
                        string? fieldValue = field.GetValue(obj) as string;
                        if (!string.IsNullOrEmpty(fieldValue))
                        {
                            try
                            {
                                // The label is the JsonProperty name when the field has that
                                // attribute, otherwise the field name.
                                dynamic jsonProperty = field.GetCustomAttributes(typeof(JsonPropertyAttribute), true);
                                dynamic fieldName = jsonProperty != null && jsonProperty.Length > 0 ? jsonProperty[0].PropertyName : field.Name;

                                fields.Add(fieldName + ":\n" + fieldValue);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex);
                            }
                        }
                    }
                }
                // Dictionary entries come after the string fields. They are read from
                // ConvertedJson, and empty values are skipped.
                foreach (var props in obj.GetType().GetProperties())
                {
                    if (props.PropertyType == typeof(Dictionary<string, string>))
                    {
                        Dictionary<string, string>? dictionary = props.GetValue(ConvertedJson) as Dictionary<string, string>;
                        if (dictionary != null)
                        {
                            foreach (var field in dictionary)
                            {
                                if (!string.IsNullOrEmpty(field.Value))
                                {
                                    fields.Add(field.Key + ":\n" + field.Value);
                                }
                            }
                        }
                    }
                }

                for (int i = 0; i < fields.Count; i++)
                {
                    string field = fields[i];
                    string fieldText = field + "\n";

                    PDFText += fieldText;
                }

                // PDF wird hier erstellt
                var document = new PdfSharp.Pdf.PdfDocument();
                var page = document.AddPage();
                var gfx = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                var font = new PdfSharp.Drawing.XFont("Arial", 11, PdfSharp.Drawing.XFontStyleEx.Regular);
                var tf = new PdfSharp.Drawing.Layout.XTextFormatter(gfx);

                // Entries are joined with a blank line between them, then hard-wrapped at 85
                // characters and paged at 60 lines.
                string allFields = string.Join("\n\n", fields);
                int maxCharsPerLine = 85;
                int maxLinesPerPage = 60;

                List<string> lines = new List<string>();
                foreach (var line in allFields.Split('\n'))
                {
                    // Each line is cut into 85-character chunks, so a 200-character line gives 85,
                    // 85 and 30. An empty line gives no chunk, so blank separator lines do not
                    // reach the pages.
                    for (int i = 0; i < line.Length; i += maxCharsPerLine)
                    {
                        lines.Add(line.Substring(i, Math.Min(maxCharsPerLine, line.Length - i)));
                    }
                }

                // Lines fill the current page string until 60 are in it, then a new one starts.
                // For example, 130 lines give pages of 60, 60 and 10.
                int lineIndex = 0;
                int pageIndex = 0;
                List<string> pages = new List<string> { "" };

                foreach (var line in lines)
                {
                    pages[pageIndex] += line + "\n";
                    lineIndex++;

                    if (lineIndex >= maxLinesPerPage)
                    {
                        pages.Add("");
                        pageIndex++;
                        lineIndex = 0;
                    }
                }

                // The first page reuses the page created above, and later pages are added as they
                // come. The header is repeated at the top of each page.
                for (pageIndex = 0; pageIndex < pages.Count; pageIndex++)
                {
                    string textToPrint = Header + pages[pageIndex];

                    if (pageIndex > 0)
                    {
                        page = document.AddPage();
                        gfx = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                        tf = new PdfSharp.Drawing.Layout.XTextFormatter(gfx);
                    }

                    tf.DrawString(textToPrint, font, PdfSharp.Drawing.XBrushes.Black, new PdfSharp.Drawing.XRect(5, 0, page.Width, page.Height));
                }

                // PDF wird heir dann gespeichert im documentarchive
                DomainServices.Contracts.DocumentArchive.Files.UploadFileContract FileToUpload = new DomainServices.Contracts.DocumentArchive.Files.UploadFileContract();

                // Saving with closeStream false keeps the stream open, so the FormFile can read
                // it. The upload is awaited inside the using block while the stream still exists.
                using (MemoryStream stream = new MemoryStream())
                {
                    document.Save(stream, false);

                    FormFile file = new FormFile(stream, 0, stream.Length, null, filename)
                    {
                        Headers = new HeaderDictionary(),
                        ContentType = "application/pdf",
                    };

                    FileToUpload.File = file;
                    FileToUpload.MissionId = obj.missionID;

                    var res = await documentArchiveFileService.UploadFile(FileToUpload);

                    // The mission directory is listed to find the archive entry whose id matches
                    // the uploaded file. FirstOrDefault gives null if it is not listed.
                    var info = await documentArchiveDirectoryService.ListMissionDirectory(new DomainServices.Contracts.DocumentArchive.Directories.MissionDirectoryContract()
                    {
                        MissionId = obj.missionID,
                        MapContentType = DocumentArchiveConstantsContentTypes.MapNone,
                    });

                    var CreatedFileId = res.CreatedFileId;
                    var firstFile = info.Files.FirstOrDefault(u => u.FileId == CreatedFileId);

                    var ConvertedTextJson = JsonConvert.SerializeObject(ConvertedJson);
                    var RawTextJson = JsonConvert.SerializeObject(RawJson);

                    // FormCategory stores the requested form type, which the numbering methods and
                    // getLatestReportData filter on. FormType stores the message kind instead.
                    DomainModel.Entitites.InputForms form = new DomainModel.Entitites.InputForms()
                    {
                        MissionId = obj.missionID,
                        DateCreated = DateTime.UtcNow,
                        DateModified = DateTime.UtcNow,
                        FormType = obj.Meldungsart,
                        FormCategory = FormType,
                        FormNumber = FormNumber,
                        FileName = filename,
                        RawText = RawTextJson,
                        ConvertedText = ConvertedTextJson,
                    };

                    var id = await inputFormsRepository.AddAsync(form);

                    SuccessfulPDFCreationResult result = new SuccessfulPDFCreationResult()
                    {
                        CreatedFileId = CreatedFileId,
                        CreatedFile = firstFile,
                        PDFText = PDFText,
                        ConvertedText = ConvertedTextJson,
                        RawText = RawTextJson,
                    };

                    return result;
                }
            }

            // Reached when FormType is not 0, 1 or 2, or when the JSON deserializes to null.
            return null;
        }

        /// <summary>
        /// Takes the row with the highest FormNumber for the mission and category. Nothing is
        /// uploaded, so the file id is Guid.Empty and the file is null. PDFText holds the stored
        /// converted JSON, not the formatted text, and every text is "" when no row exists.
        /// </summary>
        public SuccessfulPDFCreationResult getLatestReportData(Guid MissionId, int FormCategory)
        {
            var forms = inputFormsRepository.GetMany(i => i.MissionId == MissionId && i.FormCategory == FormCategory);
            var form = forms.OrderByDescending(x => x.FormNumber).FirstOrDefault();

            SuccessfulPDFCreationResult result = new SuccessfulPDFCreationResult()
            {
                CreatedFileId = Guid.Empty,
                CreatedFile = null,
                PDFText = form?.ConvertedText ?? "",
                ConvertedText = form?.ConvertedText ?? "",
                RawText = form?.RawText ?? "",
            };

            return result;
        }
    }
}
