/*
 * Hosts a tabbed sub-menu for a plugin and keeps its header styling, the shared navigation history
 * and the host window's layout in step with tab selection. Selection changes flow into
 * tbPluginSubMenu_SelectionChanged, which restyles headers, records a history entry through
 * UpdatePluginHistory and adjusts the window's pluginContent margin. The mouse handlers set
 * isMouseDown while a header is pressed, and selection changes that arrive then are reverted to
 * the history's current entry, so the real switch happens on release. Unloading turns selection
 * handling off until the constructor or InitializePlugin resets the flags, and while the tutorial
 * container is visible, clicks are ignored and selection is pinned to the first tab.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Common;
using System.Windows.Media.Animation;
using System.Windows.Resources;

namespace Ixtelin.Synapse.UI
{ 
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface
    {
        #region Private Variables

        private bool isFirstRun = false;
        /// <summary>
        /// Back/forward indicator passed unchanged to TraceAndUpdateUserNavigationHistory; -1 is
        /// its reset value.
        /// </summary>
        private int isBackForward = -1;
        /// <summary>
        /// Becomes true after the first handled selection; while false, the next selection first
        /// restyles headers with the first tab highlighted.
        /// </summary>
        private bool isMouseUp = false;
        /// <summary>
        /// True between a header press and its release; selection changes that arrive meanwhile are
        /// undone from navigation history.
        /// </summary>
        private bool isMouseDown = false;
        private Grid tutorialContainer = null;
        /// <summary>
        /// When true, tbPluginSubMenu_SelectionChanged ignores every change; it is set on Unloaded
        /// so that the deselection made there is not recorded.
        /// </summary>
        private bool selectedTabIndexInitialized = false;
        #endregion

        #region Constructor
        public MainControl()
        {
            RzLogger.WriteLogs("Synapse UI Plugin Constructor Loading Started");
            this.InitializeComponent();
            SetLanguageDictionary();
            selectedTabIndexInitialized = false;
            isFirstRun = false;
            isBackForward = -1;
            isMouseUp = false;

            this.Loaded += MainControl_Loaded;
            this.Unloaded += MainControl_Unloaded;
            RzLogger.WriteLogs("Synapse UI Plugin Constructor Loading Ended");
        }

        /// <summary>
        /// Resets the selection flags so a restarted plugin handles selection as on first use;
        /// isMouseDown is left as it is.
        /// </summary>
        public void InitializePlugin()
        {
            RzLogger.WriteLogs("Synapse UI Plugin InitializePlugin Started");
            selectedTabIndexInitialized = false;
            isFirstRun = false;
            isBackForward = -1;
            isMouseUp = false;
            RzLogger.WriteLogs("Synapse UI Plugin InitializePlugin Ended");
        }

        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            tutorialContainer = (Grid)window.FindName("tutorialContainer");
            Grid animationDashboard = (Grid)window.FindName("animationDashboard");
            // Places the dashboard animation past the dashboard's midpoint, e.g. an ActualWidth of
            // 800 gives a left margin of 400 + 100 = 500.
            var localMargin = this.DASHBOARD.ActualWidth / 2 + 100;
            animationDashboard.Margin = new Thickness(localMargin, 80, 0, 0);
        }

        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Set before clearing the selection so the SelectionChanged this raises is ignored
            // rather than recorded; it stays true until InitializePlugin or a new instance resets
            // it.
            selectedTabIndexInitialized = true;
            this.tbPluginSubMenu.SelectedIndex = -1;
        }
        #endregion Constructor

        #region Public Properties
        public bool IsMouseDown { get { return isMouseDown; } set { isMouseDown = value; } }

        public bool IsMouseUp { get { return isMouseUp; } set { isMouseUp = value; } }

        public bool IsFirstRun { get { return isFirstRun; } set { isFirstRun = value; } }

        public int IsBackForward { get { return isBackForward; } set { isBackForward = value; } }

        /// <summary>
        /// Write-only; assigning it changes SelectedIndex and so raises the selection handler.
        /// </summary>
        public int SelectedTab
        {
            set
            {
                this.tbPluginSubMenu.SelectedIndex = value;
            }
        }
        /// <summary>
        /// Accepts and discards any value.
        /// </summary>
        public string SelectedGrid { set { } }
        #endregion

        #region Selection Changed Event
        private void tbPluginSubMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // e.Source is checked because SelectionChanged bubbles, so selectors nested inside tab
            // content would otherwise reach this handler too.
            if (e.Source is TabControl && !selectedTabIndexInitialized)
            {
                // While the tutorial overlay is shown, selection is forced back to the first tab;
                // that assignment raises this handler again, which finds index 0 and changes
                // nothing further.
                if (tutorialContainer != null && tutorialContainer.Visibility == Visibility.Visible)
                {
                    (sender as TabControl).SelectedIndex = 0;
                    return;
                }
                else
                {
                    // Only a released or programmatic selection is acted on; a change made while a
                    // header is pressed is undone in the else branch.
                    if (IsMouseDown == false)
                    {
                        if (IsMouseUp == false)
                        {
                            // On the first handled selection every header is restyled with the
                            // first tab highlighted, and the call below then restyles them again
                            // for the actual selection.
                            var firstTab = tbPluginSubMenu.Items[0] as TabItem;
                            updateTabStyle(firstTab, false);
                        }
                        // History is recorded from the new SelectedIndex before the header styling
                        // and IsMouseUp change.
                        UpdatePluginHistory();
                        var selectedItem = ((TabControl)sender).SelectedItem as TabItem;
                        updateTabStyle(selectedItem, false);
                        IsMouseUp = true;

                        Window activeWindow = Window.GetWindow(this);

                        // Falls back to the application's main window when this control is not
                        // inside a window's tree.
                        if (activeWindow == null)
                        {
                            activeWindow = Application.Current.MainWindow;
                        }

                        ContentControl pluginContentControl = (ContentControl)activeWindow.FindName("pluginContent");

                        // Shifts the host's content area 20 units left whenever a tab is selected.
                        pluginContentControl.Margin = new Thickness(-20, 0, 0, 0);
                        // The shortcuts tab gets a newly built panel on each selection, replacing
                        // any earlier one.
                        if (selectedItem.Name == "tabGlobalShortcut")
                        {
                            var userPanel = new Ixtelin.Synapse3.GlobalShortcuts.GlobalShortcuts
                            {
                                Name = "panelGlobalShortcuts"
                            };
                            selectedItem.Content = userPanel;
                        }
                    }
                    else
                    {
                        e.Handled = false;
                        // Restores the index stored in the history entry marked current, so a
                        // press does not move the selection before release.
                        if (UserNavigationHistory.GetInstance().UserNavigation.Count > 0)
                        {
                            this.tbPluginSubMenu.SelectedIndex = UserNavigationHistory.GetInstance().UserNavigation.FirstOrDefault(p => p.IsCurrent).SubMenuItemIndex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Completes a click: clearing isMouseDown first lets the selection handler treat the
        /// IsSelected change as real navigation.
        /// </summary>
        private void TabItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (tutorialContainer != null)
            {
                if (tutorialContainer.Visibility == Visibility.Visible)
                    return;
            }
            isMouseDown = false;
            (sender as TabItem).IsSelected = true;
        }

        private void UpdatePluginHistory()
        {
            try
            {
                // Any tab other than the first ends first-run mode, so while IsFirstRun is true
                // only index 0 or no selection skips recording.
                if (tbPluginSubMenu.SelectedIndex > 0)
                {
                    IsFirstRun = false;
                }
                if (IsFirstRun == false)
                {
                    // DeviceName and MenuItem both take the first pluginListDictionary key mapped
                    // to 0, or null when no key is.
                    var userHistory = new UserNavigationModel()
                    {
                        DeviceName = (from p in UtilityFunctions.pluginListDictionary where p.Value == 0 select p.Key).FirstOrDefault(),
                        MenuItem = (from p in UtilityFunctions.pluginListDictionary where p.Value == 0 select p.Key).FirstOrDefault()
                    };
                    // The sub-menu text is read from the first child of the tab's header Grid; a
                    // header laid out otherwise throws here and ends in the catch below.
                    var subMenu = ((tbPluginSubMenu.SelectedItem as TabItem).Header as Grid).Children[0] as Label;
                    userHistory.SubMenuItem = subMenu.Content.ToString();
                    userHistory.SubMenuItemIndex = tbPluginSubMenu.SelectedIndex;
                    userHistory.IsCurrent = true;
                    UserNavigationHistory.GetInstance().IsHistoryUpdate = false;
                    UtilityFunctions.TraceAndUpdateUserNavigationHistory(userHistory, IsBackForward);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the current device's name and go no further, so a
                // failed history write does not stop the tab change.
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name +
                    Environment.NewLine + "Exception: " + Environment.NewLine + ex.ToString());
            }

        }

        private void TabItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (tutorialContainer != null)
            {
                if (tutorialContainer.Visibility == Visibility.Visible)
                    return;
            }
            isMouseDown = true;
            // Dims the selected header to half opacity when a different header is pressed,
            // comparing labels by Name; updateTabStyle or MouseLeave later puts opacity back to 1.
            var selectedTabSubMenu = ((tbPluginSubMenu.SelectedItem as TabItem).Header as Grid).Children[0] as Label;
            var senderLabel = (Label)sender;
            if (senderLabel.Name != selectedTabSubMenu.Name)
            {
                selectedTabSubMenu.Opacity = 0.5;
            }
               
        }

        /// <summary>
        /// Restyles every header label: the label of ti turns white, all others about 30% opaque
        /// white (alpha 0x4C), and opacity returns to 1, which also undoes the dimming from a
        /// press.
        /// </summary>
        private void updateTabStyle(TabItem ti, bool IsFirstTab)
        {
            foreach (TabItem tab in tbPluginSubMenu.Items)
            {
                var label = (tab.Header as Grid).Children[0] as Label;
                label.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(tab == ti ? "#FFFFFF" : "#4CFFFFFF"));
                label.Opacity = 1;
            }
        }
        #endregion Selection Changed Event

        private void TabItem_MouseEnter(object sender, MouseEventArgs e)
        {
            var label = (Label)sender;
            if (label != null)
            {
                // Hover highlight; MouseLeave undoes it for any label that is not the selected
                // one.
                label.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));

            }
        }

        private void TabItem_MouseLeave(object sender, MouseEventArgs e)
        {
            var selectedTabSubMenu = ((tbPluginSubMenu.SelectedItem as TabItem).Header as Grid).Children[0] as Label;
            var senderTabSubMenu = (Label)sender;
            // Labels are compared by their text here, whereas the press handler compares them by
            // Name.
            if (senderTabSubMenu.Content.ToString() != selectedTabSubMenu.Content.ToString())
            {
                senderTabSubMenu.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4CFFFFFF"));
                senderTabSubMenu.Opacity = 1;
            }
        }

        /// <summary>
        /// Merges the string resources for the current culture, e.g. fr-FR loads
        /// StringResources.fr-FR.xaml; an empty culture merges nothing, and any load error is
        /// caught and ignored, leaving the control's resources unchanged.
        /// </summary>
        private void SetLanguageDictionary()
        {
            try
            {
                var lang = ApplicationSetting.GetApplicationSettingInstance().CurrentCulture;
                if (!String.IsNullOrEmpty(lang))
                {
                    var dict = "pack://application:,,,/Ixtelin.Synapse3.CommonResources;component/Strings/StringResources." + lang + ".xaml";
                    ResourceDictionary rd = new ResourceDictionary();
                    rd.Source = new Uri(dict, UriKind.Absolute);
                    this.Resources.MergedDictionaries.Add(rd);
                }
            }
            catch (Exception)
            {

            }
        }

        private void AnimationIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var senderName = (sender as Grid)?.Name;
            if (string.IsNullOrEmpty(senderName))
            {
                return;
            }
            // The storyboard is found by convention as the element's name plus "Storyboard", e.g.
            // tutorialAnimationStoryboard, held in this control's resources.
            BeginStoryboard beginStoryboard = (BeginStoryboard)this.TryFindResource(senderName + "Storyboard");
            if (beginStoryboard == null)
            {
                return;
            }
            // Begin is called as controllable so the later Stop on the same element can halt it;
            // hiding the element stops the storyboard.
            if ((bool)e.NewValue)
            {
                beginStoryboard.Storyboard.Begin(sender as FrameworkElement, true);
                return;
            }
            beginStoryboard.Storyboard.Stop(sender as FrameworkElement);
        }
    }
}
