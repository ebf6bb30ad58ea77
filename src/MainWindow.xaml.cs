/*
 * Builds the main window's per-monitor wallpaper UI and hands the user's choices to the domain
 * layer. Detecting screens creates one WallpaperUISet per connected monitor, numbered in discovery
 * order. Each set's control row goes into the selector list, its scaled preview into MainGrid and
 * its monitor details into the screens list. Saving walks the same list in the same order and
 * turns each set's monitor, path and chosen scaling style into a WallpaperSelection for
 * WallpaperManipulator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WallpaperExtender_Domain;

namespace WallpaperExtender_Presentation
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Filled once by the detect button; its order sets each screen's number and the order of
        /// the saved selections.
        /// </summary>
        private List<WallpaperUISet> WallpaperUISetList = new List<WallpaperUISet>();
        public MainWindow()
        {
            InitializeComponent();
        }

        //Generate a UI set for each connected screen
        private void detectScreensButton_Click(object sender, RoutedEventArgs e)
        {
            // After the first detection the list is non-empty, so repeat clicks add no duplicate
            // rows, previews or info lines.
            if (this.WallpaperUISetList.Count > 0)
                return;

            this.environmentInfo();
            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                // The count before the add becomes the new set's number, so screens are labelled
                // 0, 1, 2 in AllScreens order.
                WallpaperUISetList.Add(new WallpaperUISet(this.WallpaperUISetList.Count, screen));
            }
            this.addUISetChildren();

        }
        
        private void addUISetChildren()
        {
            foreach (WallpaperUISet wuis in this.WallpaperUISetList)
            {
                this.wallpaperSelectorListBox.Items.Add(wuis.Controls.ControlGrid);
                this.MainGrid.Children.Add(wuis.Preview.ScreenGrid);
                this.addMonitorList(wuis.Monitor);
            }
        }
        private void environmentInfo()
        {
            this.screensListBox.Items.Add(System.Environment.OSVersion.Platform.ToString());
            this.screensListBox.Items.Add(System.Environment.OSVersion.Version.ToString());
            this.screensListBox.Items.Add("");
        }

        private void addMonitorList(System.Windows.Forms.Screen monitor)
        {
            this.screensListBox.Items.Add("Name: " + monitor.DeviceName);
            this.screensListBox.Items.Add("Primary: " + monitor.Primary.ToString());
            this.screensListBox.Items.Add("Resolution: " + monitor.Bounds.Width + " x " + monitor.Bounds.Height + "px");
            this.screensListBox.Items.Add("X: " + monitor.Bounds.X.ToString() + " Y: " + monitor.Bounds.Y.ToString());
            this.screensListBox.Items.Add("");
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void saveWallpaperButton_Click(object sender, RoutedEventArgs e)
        {
            WallpaperManipulator wlm = new WallpaperManipulator();
            wlm.SaveWallpaper(this.generateSaveList());
        }

        private List<WallpaperSelection> generateSaveList()
        {
            List<WallpaperSelection> save = new List<WallpaperSelection>();

            foreach (WallpaperUISet item in this.WallpaperUISetList)
            {
                // Combo items are ImageScalingStyle values, so ToString yields the member name and
                // Enum.Parse turns it back into the same value.
                save.Add(new WallpaperSelection(item.Monitor, 
                            item.Controls.PathTextBox.Text, 
                            (ImageScalingStyle)Enum.Parse(typeof(ImageScalingStyle),item.Controls.StyleComboBox.SelectedValue.ToString())));
            }
            return save;
        }


    }
}
