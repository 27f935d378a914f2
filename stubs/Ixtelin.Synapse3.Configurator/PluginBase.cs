// Stand-in for the host program's plug-in base class: the host creates the plug-in, starts and
// stops it, and shows its UI content.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.Configurator.Plugins
{
    public abstract class PluginBase
    {
        public abstract UserControl GetUiContent();

        public virtual void OnPluginStart()
        {
        }

        public virtual void OnPluginStop()
        {
        }
    }
}
