// Does the host's part: sets the settings the panel reads, starts the plug-in and shows its panel
// in a window that holds the names the panel looks up.
using System;
using System.Windows;
using System.Windows.Controls;
using Ixtelin.Synapse.UI;
using Ixtelin.Synapse3.Common;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// WPF builds its windows and controls only on a single-threaded apartment thread, so Main
        /// must carry this attribute.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            var settings = ApplicationSetting.GetApplicationSettingInstance();
            settings.CurrentCulture = "en-US";
            settings.CurrentDevice = new Device { Name = "Example Device" };
            UtilityFunctions.pluginListDictionary["Ixtelin.Synapse.UI"] = 0;

            var plugin = new RzSynapseUI();
            plugin.OnPluginStart();

            var window = new Window { Title = "Ixtelin.Synapse.UI", Width = 1024, Height = 768 };
            // A window built in code gets no name scope of its own, so the RegisterName calls
            // below would throw without this one.
            NameScope.SetNameScope(window, new NameScope());
            var pluginContent = new ContentControl { Content = plugin.GetUiContent() };
            var tutorialContainer = new Grid { Visibility = Visibility.Collapsed };
            var animationDashboard = new Grid();
            window.RegisterName("pluginContent", pluginContent);
            window.RegisterName("tutorialContainer", tutorialContainer);
            window.RegisterName("animationDashboard", animationDashboard);
            // With no rows or columns set, all three children share one cell and overlap, each
            // later one drawn on top. The two empty grids have no background, so clicks still
            // reach the panel beneath them.
            var root = new Grid();
            root.Children.Add(pluginContent);
            root.Children.Add(tutorialContainer);
            root.Children.Add(animationDashboard);
            window.Content = root;
            // Run shows the window and returns only after the application shuts down.
            app.Run(window);
        }
    }
}
