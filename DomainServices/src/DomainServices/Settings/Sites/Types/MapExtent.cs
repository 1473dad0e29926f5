/*
 * Rectangle given by minimum and maximum X and Y, with a Wkid defaulting to 3857.
 */
namespace DomainServices.Settings.Sites.Types
{
    public class MapExtent
    {
        public double Xmin { get; set; }
        public double Ymin { get; set; }
        public double Xmax { get; set; }
        public double Ymax { get; set; }
        public int Wkid { get; set; } = 3857;
    }
}
