/*
 * Places rectangles on an enum's members through attributes: RangeAttribute gives a member one
 * bounding area, and the repeatable RectAttribute gives rectangles that are either at absolute
 * coordinates or anchored to a corner or the center of that area. GetRectProps gathers a member's
 * rectangles, puts Center ones first, and gives each anchored one the member's range, whose setter
 * computes top and left. Setting RectProps.size fixes width and height, so size and rangePos must
 * be set before rangeProps for anchoring to use the right values; both RectAttribute constructors
 * do this.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Attributes
{
    /// <summary>
    /// Where a range-anchored rectangle sits inside its range; TL keeps the range's top and left,
    /// BR aligns to its bottom and right edges, and numbering starts at 1, so 0 is unset.
    /// </summary>
    public enum RangePosEnum
    {
        TL = 1,
        TR,
        BL,
        BR,
        Center
    }
    /// <summary>
    /// Preset rectangle sizes; setting RectProps.size to any value but Free overwrites width and
    /// height.
    /// </summary>
    public enum SizeEnum
    {
        Standard = 1,
        Center,
        Head,
        Free,
        HeadLarge
    }
    /// <summary>
    /// Copied into RectProps.resizerPosition by both RectAttribute constructors; values start at 1.
    /// </summary>
    public enum ResizerPosEnum
    {
        TL = 1,
        TR,
        BL,
        BR,
        Center,
        BRNoRatio,
    }
    /// <summary>
    /// Gives an enum member one bounding area; arguments run top, left, width, height.
    /// </summary>
    public class RangeAttribute : Attribute
    {
        public RangeProps RangeProps;
        public RangeAttribute(double top, double left, double width, double height)
        {

            RangeProps = new RangeProps();
            RangeProps.top = top;
            RangeProps.left = left;
            RangeProps.width = width;
            RangeProps.height = height;
        }
    }
    public static class RangeEnumExtensions
    {
        /// <summary>
        /// Returns the RangeAttribute's own RangeProps for this enum value, or null when the member
        /// has none; Single cannot meet two, since RangeAttribute keeps the default of one per
        /// member. A value with no single named member, such as an undefined number, makes GetField
        /// return null and the next line throw NullReferenceException.
        /// </summary>
        public static RangeProps GetRangeProps(this Enum genericEnum)
        {
            var field = genericEnum.GetType().GetField(genericEnum.ToString());
            object[] attrs = field.GetCustomAttributes(typeof(RangeAttribute), false);
            if (attrs.Any())
            {
                RangeAttribute attr = (RangeAttribute)attrs.Single();
                return attr.RangeProps;
            }
            return null;

        }
    }
    /// <summary>
    /// Bounding area read by the RectProps.rangeProps setter; all four values start at 0.
    /// </summary>
    public class RangeProps
    {
        public double left = 0;
        public double top = 0;
        public double width = 0;
        public double height = 0;
        public RangeProps()
        {
        }
    }
    /// <summary>
    /// Repeatable on enum fields, so one member can describe several rectangles.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class RectAttribute : Attribute
    {
        public RectProps RectProps { get; set; }
        /// <summary>
        /// Absolute placement: top and left as given, with top first; isStandard stays false so
        /// GetRectProps never assigns a range, and rangePos Center puts it among the first in that
        /// method's ordering.
        /// </summary>
        public RectAttribute(double top, double left, ResizerPosEnum resizerPos, SizeEnum size)
        {

            RectProps = new RectProps();
            RectProps.left = left;
            RectProps.top = top;
            RectProps.resizerPosition = resizerPos;
            RectProps.size = size;
            RectProps.rangePos = RangePosEnum.Center;
        }
        /// <summary>
        /// Range-anchored placement: top and left stay 0 here and are computed when GetRectProps
        /// assigns the member's range; rangePos and size are set first, as that setter needs.
        /// </summary>
        public RectAttribute(RangePosEnum range, ResizerPosEnum resizerPos, SizeEnum size)
        {

            RectProps = new RectProps();
            RectProps.isStandard = true;
            RectProps.rangePos = range;
            RectProps.resizerPosition = resizerPos;
            RectProps.size = size;

        }
    }
    public static class RectEnumExtensions
    {
        /// <summary>
        /// Builds the rectangle list for an enum value from all its RectAttribute entries and
        /// returns their RectProps objects, not copies. An enum value with no single named member
        /// makes GetField return null and the next line throw.
        /// </summary>
        public static List<RectProps> GetRectProps(this Enum genericEnum)
        {
            var field = genericEnum.GetType().GetField(genericEnum.ToString());
            object[] attrs = field.GetCustomAttributes(typeof(RectAttribute), false);
            var attrsRect = new List<RectAttribute>();
            foreach (var attrr in attrs)
            {
                attrsRect.Add(attrr as RectAttribute);
            }
            // OrderByDescending on a bool puts true first, so Center rectangles, which include
            // every absolute one, come before corner-anchored ones; the sort is stable, so ties
            // keep the order reflection returned.
            attrsRect = attrsRect.OrderByDescending(x => x.RectProps.rangePos == RangePosEnum.Center).ToList();
            var rectsEnd = new List<RectProps>();
            foreach (var attr in attrsRect)
            {
                // The member's first RangeAttribute or null; with null, anchored rectangles keep
                // top and left at 0.
                var range = GetAttributeOfType<RangeAttribute>(genericEnum);
                if (attr.RectProps.isStandard && range != null)
                {
                    attr.RectProps.rangeProps = range.RangeProps;
                }
                rectsEnd.Add(attr.RectProps);
            }
            return rectsEnd;
        }
        /// <summary>
        /// First attribute of type T on the member named by the enum value, or null if it has none;
        /// an undefined value gives GetMember an empty array, so memInfo[0] throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static T GetAttributeOfType<T>(this System.Enum enumVal) where T : System.Attribute
        {
            var type = enumVal.GetType();
            var memInfo = type.GetMember(enumVal.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            return (attributes.Length > 0) ? (T)attributes[0] : null;
        }

    }
    /// <summary>
    /// One rectangle's placement: setting size fixes width and height, and setting rangeProps
    /// computes top and left from rangePos and the current width and height.
    /// </summary>
    public class RectProps
    {
        private SizeEnum _size;
        public SizeEnum size
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
                // Presets: HeadLarge 219x156, Head 175x125, Standard 70x50, Center 105x75; Free,
                // or any unlisted number, keeps the current values, which start at 0.
                switch (value)
                {
                    case SizeEnum.HeadLarge:
                        this.width = 219;
                        this.height = 156;
                        break;
                    case SizeEnum.Head:
                        this.width = 175;
                        this.height = 125;
                        break;
                    case SizeEnum.Standard:
                        this.width = 70;
                        this.height = 50;
                        break;
                    case SizeEnum.Center:
                        this.width = 105;
                        this.height = 75;
                        break;
                    case SizeEnum.Free:
                        break;
                }
            }
        }
        private RangeProps _rangeProps;
        public RangeProps rangeProps
        {
            get
            {
                return _rangeProps;
            }
            set
            {
                _rangeProps = value;
                // Aligns the rectangle inside the range using the current width and height.
                // Example: range top 100, left 200, width 300, height 150 with Standard 70x50
                // gives Center top 100+75-25=150, left 200+150-35=315, and BR top 100+150-50=200,
                // left 200+300-70=430. An unset rangePos matches no case and changes nothing; a
                // null value throws for every listed case.
                switch (this.rangePos)
                {
                    case RangePosEnum.TL:
                        this.top = value.top;
                        this.left = value.left;
                        break;
                    case RangePosEnum.TR:
                        this.top = value.top;
                        this.left = value.left + value.width - this.width;
                        break;
                    case RangePosEnum.Center:
                        this.top = value.top + value.height / 2 - this.height / 2;
                        this.left = value.left + value.width / 2 - this.width / 2;
                        break;
                    case RangePosEnum.BL:
                        this.top = value.top + value.height - this.height;
                        this.left = value.left;
                        break;
                    case RangePosEnum.BR:
                        this.top = value.top + value.height - this.height;
                        this.left = value.left + value.width - this.width;
                        break;

                }
            }
        }
        public string name = null;
        public string label = null;
        public Guid? guid = null;
        /// <summary>
        /// True only for rectangles from the range-anchored RectAttribute constructor; only those
        /// receive a range in GetRectProps.
        /// </summary>
        public bool isStandard = false;
        public double left = 0;
        public double top = 0;
        public double width = 0;
        public double height = 0;
        public bool canMove = false;
        public ResizerPosEnum resizerPosition;
        /// <summary>
        /// Read by the rangeProps setter, so it must be set before rangeProps is assigned.
        /// </summary>
        public RangePosEnum rangePos;
    }
}
