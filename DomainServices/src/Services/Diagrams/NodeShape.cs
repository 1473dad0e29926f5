/*
 * Shapes available for drawing diagram nodes.
 */
namespace Services.Diagrams
{
    public enum NodeShape
    {
        Box,
        Diamond,
        Hexagon
    }
}
