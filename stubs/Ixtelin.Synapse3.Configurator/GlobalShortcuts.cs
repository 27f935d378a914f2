// Stand-in for the host's global shortcuts panel.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.GlobalShortcuts
{
    public class GlobalShortcuts : UserControl
    {
    }
}
