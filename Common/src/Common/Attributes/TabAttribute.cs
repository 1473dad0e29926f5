/*
 * Marker attribute with no data; only its presence carries meaning.
 */
namespace Common.Attributes
{
    public class TabAttribute : System.Attribute
    {
        public TabAttribute()
        {
        }
    }
}
