using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Each value names the kind of record a CSV import maps its columns to.
    /// </summary>
    [GenerateClientEnum]
    /// <summary>
    /// Модели сопоставления
    /// </summary>
    public enum CsvImportObjectTypeEnum
    {
        /// <summary>
        /// РадиоКанал
        /// </summary>
        RadioChannel = 1,

        /// <summary>
        /// КомуДев
        /// </summary>
        CommunicationDevice = 2,

        /// <summary>
        /// СигСлов
        /// </summary>
        AlarmKeyword = 3,

        /// <summary>
        /// Ресурс
        /// </summary>
        Resource = 4,

        /// <summary>
        /// Персонал
        /// </summary>
        Personnel = 5,

        /// <summary>
        /// ТипРесурса
        /// </summary>
        ResourceType = 6,

        /// <summary>
        /// Ориентир
        /// </summary>
        LandmarkObject = 7,

        /// <summary>
        /// Ориентир_Контакт_лицо
        /// </summary>
        LandmarkObject_Contact_Person = 8,

        /// <summary>
        /// Ориентир_Контакт_Отдел
        /// </summary>
        LandmarkObject_Contact_Department = 9,

        /// <summary>
        /// СокрСооб
        /// </summary>
        MessageAbbreviation = 10,

        /// <summary>
        /// Item_Отчет
        /// </summary>
        Report = 11,
        
        /// <summary>
        /// Жертвы
        /// </summary>
        Victim = 12,

        /// <summary>
        /// Активные пользователи
        /// </summary>
        ActiveUsers = 13,
    
        /// <summary>
        /// Inventory Items
        /// </summary>
        InventoryItems = 14,
    }
}
