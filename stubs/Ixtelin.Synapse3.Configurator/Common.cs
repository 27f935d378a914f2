// Stand-in for the host's shared navigation state and settings (Ixtelin.Synapse3.Common).
using System.Collections.Generic;

namespace Ixtelin.Synapse3.Common
{
    public interface CommonNavigationalPropertiesInterface
    {
        bool IsMouseDown { get; set; }
        bool IsMouseUp { get; set; }
        bool IsFirstRun { get; set; }
        int IsBackForward { get; set; }
        int SelectedTab { set; }
        string SelectedGrid { set; }
    }

    public class UserNavigationModel
    {
        public string DeviceName { get; set; }
        public string MenuItem { get; set; }
        public string SubMenuItem { get; set; }
        public int SubMenuItemIndex { get; set; }
        public bool IsCurrent { get; set; }
    }

    public class UserNavigationHistory
    {
        private static readonly UserNavigationHistory instance = new UserNavigationHistory();

        public static UserNavigationHistory GetInstance()
        {
            return instance;
        }

        public List<UserNavigationModel> UserNavigation { get; } = new List<UserNavigationModel>();

        public bool IsHistoryUpdate { get; set; }
    }

    public static class UtilityFunctions
    {
        /// <summary>Plug-in name to its index in the host's menu.</summary>
        public static Dictionary<string, int> pluginListDictionary = new Dictionary<string, int>();

        /// <summary>Appends the entry as the only current one, unless the history is being replayed.</summary>
        public static void TraceAndUpdateUserNavigationHistory(UserNavigationModel model, int isBackForward)
        {
            var history = UserNavigationHistory.GetInstance();
            if (history.IsHistoryUpdate)
            {
                return;
            }
            history.UserNavigation.ForEach(p => p.IsCurrent = false);
            model.IsCurrent = true;
            history.UserNavigation.Add(model);
        }
    }

    public class Device
    {
        public string Name { get; set; }
    }

    public class ApplicationSetting
    {
        private static readonly ApplicationSetting instance = new ApplicationSetting();

        public static ApplicationSetting GetApplicationSettingInstance()
        {
            return instance;
        }

        public Device CurrentDevice { get; set; }

        public string CurrentCulture { get; set; }
    }
}
