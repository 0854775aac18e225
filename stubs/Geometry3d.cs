// Stand-in for the Tekla Open API (Tekla.Structures.Geometry3d), so that the program builds and
// runs without Tekla Structures.
namespace Tekla.Structures.Geometry3d
{
    // The stand-in computes nothing with a point, so its coordinates are not kept.
    public class Point
    {
        public Point(double x, double y, double z)
        {
        }
    }
}
