/*
 * Holds a map start position and zoom, both nullable, plus view constraints. The constraint zooms
 * start at -1 and the start point at PredefinedSetting unless set.
 */
using System;

namespace DomainServices.Settings.Sites.Types
{
    public class ViewportSetting
    {
        public Double? Latitude { get; set; }
        public Double? Longitude { get; set; }
        public Byte? Zoom { get; set; }
        public MapExtent ConstraintsExtent { get; set; }
        public Int32 ConstraintsMinZoom { get; set; } = -1;
        public Int32 ConstraintsMaxZoom { get; set; } = -1;
        public global::Common.Enums.EntityEnums.DefaultMapStartPointEnum DefaultMapStartPoint { get; set; } = global::Common.Enums.EntityEnums.DefaultMapStartPointEnum.PredefinedSetting;
    }
}
