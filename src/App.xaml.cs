using System.Windows;

namespace Weekly_Report_Generator_2
{
    public partial class App : Application
    {
    }
}
