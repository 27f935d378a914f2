/*
 * Exposes MainControl to the plugin host: one panel is created with the plugin, GetUiContent
 * returns that same instance, and OnPluginStart resets its selection state after the base start.
 */
using Ixtelin.Synapse3.Configurator.Plugins;
using System.Windows.Threading;

namespace Ixtelin.Synapse.UI
{
    public class RzSynapseUI : PluginBase
    {
        private MainControl _Panel = null;
        public RzSynapseUI()
            : base()
        {
            _Panel = new MainControl();
        }

        public override System.Windows.Controls.UserControl GetUiContent()
        {
            return _Panel;
        }

        public override void OnPluginStart()
        {
            base.OnPluginStart();

            _Panel.InitializePlugin();

        }

        public override void OnPluginStop()
        {
            base.OnPluginStop();
        }

        /// <summary>
        /// Lets callers marshal work onto the panel's UI thread.
        /// </summary>
        public Dispatcher GetDispatcher()
        {
            return _Panel.Dispatcher;
        }
    }
}
