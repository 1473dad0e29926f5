/*
 * Pairs a display text with a value of any type, for example a store location.
 */
namespace MiviZo.Configurator.Dto
{
    public class TextValueDto<T>
    {
        public string Text { get; set; }
        public T Value { get; set; }

        public TextValueDto(string text, T value)
        {
            Text = text;
            Value = value;
        }
    }
}
