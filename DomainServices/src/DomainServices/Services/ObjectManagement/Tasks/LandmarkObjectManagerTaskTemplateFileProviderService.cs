/*
 * Serves the authorization and correction task templates, stored as Word documents embedded in the
 * assembly. Each result pairs the file bytes with the Word MIME type and the template file name.
 * One correction overload fills the template's placeholders with the injected replacer service
 * before returning it. Every call reads the resource again into a fresh byte array.
 */
using DomainServices.Contracts.ObjectManagement.Tasks;
using DomainServices.Interfaces.ObjectManagement.Tasks;
using Interfaces.CommonServices;
using System;
using System.IO;
using System.Reflection;

namespace DomainServices.Services.ObjectManagement.Tasks
{
    public class LandmarkObjectManagerTaskTemplateFileProviderService : ILandmarkObjectManagerTaskTemplateFileProviderService
    {
        /// <summary>
        /// The file names serve both as the suffix of the embedded resource name and as the name
        /// given back to the caller.
        /// </summary>
        private const string AuthorizationTemplateFileName = "Authorization_Template.docx";
        private const string CorrectionTemplateFileName = "Correction_Template.docx";
        private const string DocMimeType = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";

        private readonly IDocxWordReplacerService docxWordReplacerService;

        public LandmarkObjectManagerTaskTemplateFileProviderService(IDocxWordReplacerService docxWordReplacerService)
        {
            this.docxWordReplacerService = docxWordReplacerService;
        }

        public LandmarkObjectManagerTaskTemplateFileContract GetAuthorizationTemplateFile()
            => new LandmarkObjectManagerTaskTemplateFileContract(
                GetFileContents(AuthorizationTemplateFileName),
                DocMimeType,
                AuthorizationTemplateFileName);

        public LandmarkObjectManagerTaskTemplateFileContract GetCorrectionTemplateFile()
            => new LandmarkObjectManagerTaskTemplateFileContract(
                GetFileContents(CorrectionTemplateFileName),
                DocMimeType,
                CorrectionTemplateFileName);

        /// <summary>
        /// Each argument replaces one fixed placeholder of the correction template. Example: date
        /// fills "&lt;dd.mm.YYYY&gt;" and city fills "&lt;City&gt;".
        /// </summary>
        public LandmarkObjectManagerTaskTemplateFileContract GetCorrectionTemplateFile(string date, string objectId, string name, string address, string zipCode, string city)
        {
            var wordsToReplace = new System.Collections.Generic.List<(string SearchText, string ReplacementText)>
            {
                ("<dd.mm.YYYY>", date),
                ("<ObjectID>", objectId),
                ("<Name>", name),
                ("<Address>", address),
                ("<ZIPCode>", zipCode),
                ("<City>", city)
            };
            // GetFileContents returns a new array on each call, so the filled copy never changes
            // what later calls read.
            var modifiedFileData = docxWordReplacerService.ReplaceWords(GetFileContents(CorrectionTemplateFileName), wordsToReplace);
            return new LandmarkObjectManagerTaskTemplateFileContract(
                modifiedFileData,
                DocMimeType,
                CorrectionTemplateFileName);            
        }

        private byte[] GetFileContents(string fileName)
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
            using Stream stream = executingAssembly.GetManifestResourceStream("DomainServices.EmbeddedFiles.ObjectManagement.Tasks." + fileName);
            {
                // The buffer is sized to the whole stream, and the length is cast to int for Read.
                var serializedXml = new byte[stream.Length];
                int readLength = stream.Read(serializedXml, 0, (int)stream.Length);
                // The file is read with a single Read call. If it returns fewer bytes than the
                // stream length, an exception is thrown instead of returning a truncated file.
                if (readLength != stream.Length)
                {
                    throw new Exception("Invalid file length");
                }
                return serializedXml;
            }
        }

    }
}
