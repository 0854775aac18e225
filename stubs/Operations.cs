// Stand-in for the Tekla Open API (Tekla.Structures.Model.Operations), so that the program builds
// and runs without Tekla Structures.
namespace Tekla.Structures.Model.Operations
{
    public static class Operation
    {
    }
}
