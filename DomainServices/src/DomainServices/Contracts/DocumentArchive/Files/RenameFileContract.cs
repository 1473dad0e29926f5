/*
 * File location plus the new name to give that file.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.DocumentArchive.Files
{
    public class RenameFileContract : FileLocationContract
    {
        public string NewName { get; set; }
    }
}
