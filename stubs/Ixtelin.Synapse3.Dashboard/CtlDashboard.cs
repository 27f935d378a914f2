// Stand-in for the host's Ixtelin.Synapse3.Dashboard assembly: the host's device dashboard panel.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.Dashboard
{
    public class CtlDashboard : UserControl
    {
    }
}
