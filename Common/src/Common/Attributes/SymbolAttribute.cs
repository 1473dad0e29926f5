/*
 * Marker attribute with no data; only its presence carries meaning.
 */
namespace Common.Attributes
{
    public class SymbolAttribute : System.Attribute
    {
        public SymbolAttribute()
        {
        }
    }
}
