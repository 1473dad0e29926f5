/*
 * Migration kinds: None is 0, values 1 to 4 name one action each, and 5 to 8 combine one CommandX
 * action with one DocumentArchive action.
 */
namespace Common.Enums
{
    public enum MigrationTypeEnum
    {
        None = 0,
        CreateCommandX = 1,
        UpdateCommandX = 2,
        CreateDocumentArchive = 3,
        UpdateDocumentArchive = 4,
        CreateCommandX_CreateDocumentArchive = 5,
        CreateCommandX_UpdateDocumentArchive = 6,
        UpdateCommandX_CreateDocumentArchive = 7,
        UpdateCommandX_UpdateDocumentArchive = 8
    }
}
