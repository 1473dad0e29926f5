/*
 * Carries one optional keyword criterion for filtering alarm keywords.
 */
namespace MiviZo.RestApi.FilterModels;

public class AlarmKeywordFilterModel()
{
    public string? Keyword { get; set; }
}
