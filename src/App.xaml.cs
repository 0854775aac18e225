using System.Windows;

namespace 零件输出IFC
{
    public partial class App : Application
    {
    }
}
