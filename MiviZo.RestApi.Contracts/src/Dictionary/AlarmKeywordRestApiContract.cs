using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Dictionary;

/// <summary>
/// Модель AlarmKeyword
/// </summary>
public class AlarmKeywordRestApiContract : BaseRestApiContract
{
    /// <summary>
    /// Название
    /// </summary>
    [Required]
    public string Name { get; set; } = null!;

    /// <summary>
    /// Ключевое слово
    /// </summary>
    [Required]
    public string Keyword { get; set; } = null!;

    /// <summary>
    /// Тип события
    /// </summary>
    [Required]
    [EnumValidator]
    public MissionTypeEnum MissionType { get; set; }

    /// <summary>
    /// Создание миссии на основании сообщения без вызова формы миссии
    /// </summary>
    public bool ImportAsRegularMission { get; set; }

    /// <summary>
    /// Показывать сообщения
    /// </summary>
    public bool ShowInEls { get; set; }
    /// <summary>
    /// Угроза жизни и здоровью
    /// </summary>
    public bool IsLifeInDanger { get; set; }
}
