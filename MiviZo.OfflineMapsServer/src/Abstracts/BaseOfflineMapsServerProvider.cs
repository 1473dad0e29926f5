/*
 * Base for a handler of one map file type. Derived classes name their enum value, and the
 * constructor derives the extension, search pattern and processable flag from attributes on that
 * value. The file service uses these to match files, including entries inside zips, and to decide
 * whether a processing result is expected.
 */
using MiviZo.OfflineMapsServer.Common;
using MiviZo.OfflineMapsServer.Contracts.Requests;
using MiviZo.OfflineMapsServer.Dto;
using Microsoft.Extensions.Configuration;
using System;
using System.Threading.Tasks;

namespace MiviZo.OfflineMapsServer.Abstracts
{
    public abstract class BaseOfflineMapsServerProvider<TFileTypeEnum> where TFileTypeEnum : Enum
    {
        #region vars
        private const string backendUrlKey = "BackendUrl";
        #endregion vars
        #region properties
        public string FileTypeExtension { get; }
        public string FileTypeSearchPattern { get; }
        public bool IsProcessable { get; }
        public string BackendUrl { get; }
        /// <summary>
        /// Read from the base constructor before any derived constructor body runs. An override
        /// must therefore return a value that does not depend on state set in the derived
        /// constructor.
        /// </summary>
        public abstract TFileTypeEnum FileType { get; }
        /// <summary>
        /// Used by GetFilesInfoAsync to include or exclude this provider according to the
        /// static-map filter.
        /// </summary>
        public virtual bool IsStaticMapProvider => false;
        #endregion properties
        #region virtual methods
        public abstract Task<OfflineMapsServerRepositoryItemDto> CreateItemInstanceAsync(string siteCode, string itemFileNameWithExtension, string fileToLoadPath, OfflineMapsServerProcessingResultDto offlineMapsServerProcessingResultDto);
        public abstract Task<byte[]> GetRawSubFileContentAsync(GetSubFileContract contract, OfflineMapsServerRepositoryItemDto itemObject);
        public abstract Task ProcessFileAsync(OfflineMapsServerProcessingItemDto item);
        #endregion virtual methods

        #region public methods
        public BaseOfflineMapsServerProvider(IConfiguration configuration)
        {
            this.FileTypeExtension = OfflineMapsServerEnumHelper.GetFileNameExtensionAttribute(this.FileType);
            this.FileTypeSearchPattern = FileExtensionHelper.GetFileExtensionSearchPattern(this.FileTypeExtension);
            this.IsProcessable = OfflineMapsServerEnumHelper.GetFileTypeProcessableAttribute(this.FileType);

            // Null when the configuration has no BackendUrl entry.
            this.BackendUrl = configuration.GetValue<string>(backendUrlKey);
        }

        #endregion public methods

    }
}
