/*
 * Builds the row of WPF controls through which the user picks an image file and a scaling style
 * for one screen. The constructor creates each control, then puts them all into ControlGrid, which
 * the main window shows in its selector list. Choosing a file in the dialog and changing the style
 * both call back into the parent set's preview to redraw it, so the parent's Preview must be
 * assigned before the user can act.
 */
using System;
using System.Linq;
using WallpaperExtender_Domain;
using System.Windows.Controls;
using Microsoft.Win32;      //For OpenFileDialog
using System.Windows;
using System.ComponentModel;

namespace WallpaperExtender_Presentation
{
    class WallpaperControls
    {
        public TextBox PathTextBox { get; set; }        //Manual text of path to image file, and output from browsing
        public Button BrowseButton { get; set; }        //Start browse dialog
        public Label ScreenLabel { get; set; }          //Screen Number Label for each UI selection
        public ComboBox StyleComboBox { get; set; }     //Dropdown for images style, using the ImageScalingStyle from WallpaperManipulator in domain
        public OpenFileDialog BrowseDialog { get; set; }    //To Browse for Image File
        public Grid ControlGrid { get; set; }           //Grid to hold all controls for one screen
        public WallpaperUISet ParentUISet { get; set; } //Parent UIset

        /// <summary>
        /// number is the screen's index and only feeds the label; parent is kept so the event
        /// handlers can reach the sibling preview.
        /// </summary>
        public WallpaperControls(int number, WallpaperUISet parent)
        {
            this.ParentUISet = parent;
            this.createPathTextBox();
            this.createBrowseButton();
            this.createScreenLabel(number);
            this.createStyleComboBox();
            this.createBrowseDialog();

            // Runs last because it places the controls created by the earlier calls.
            this.createControlGrid();
        }

        /// <summary>
        /// All four controls share the grid's single cell, right-aligned and kept apart only by
        /// right margins: button at 10, text box from 65 to 365 (width 300), combo from 370 to 440
        /// (width 70), label at 445 px from the right edge.
        /// </summary>
        private void createControlGrid()
        {
            this.ControlGrid = new Grid();
            this.ControlGrid.Height = 30;
            this.ControlGrid.Children.Add(this.PathTextBox);
            this.ControlGrid.Children.Add(this.BrowseButton);
            this.ControlGrid.Children.Add(this.ScreenLabel);
            this.ControlGrid.Children.Add(this.StyleComboBox);
        }
        private void createBrowseDialog()
        {
            this.BrowseDialog = new OpenFileDialog();
            this.BrowseDialog.Filter = "Image files(*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
            // FileOk is raised only when the user accepts a file, so cancelling the dialog leaves
            // the path and preview unchanged.
            this.BrowseDialog.FileOk += BrowseDialog_FileOk;

        }

        private void BrowseDialog_FileOk(object sender, CancelEventArgs e)
        {
            this.PathTextBox.Text = this.BrowseDialog.FileName;
            // The text box is read-only, so this handler is where the path gets set; the preview
            // then reads it back from the text box to redraw.
            this.ParentUISet.Preview.ChangeWallpaperPreview();
            
        }

        private void createStyleComboBox()
        {
            this.StyleComboBox = new ComboBox();
            this.StyleComboBox.HorizontalAlignment = HorizontalAlignment.Right;
            this.StyleComboBox.VerticalAlignment = VerticalAlignment.Center;
            this.StyleComboBox.Margin = new Thickness(0,0,370,0);
            this.StyleComboBox.Width = 70;
            // Items are the enum values themselves, which lets callers round-trip SelectedValue
            // through ToString and Enum.Parse.
            this.StyleComboBox.ItemsSource = Enum.GetValues(typeof(ImageScalingStyle));
            this.StyleComboBox.SelectedIndex = 0;
            // Subscribed after SelectedIndex is set, so the initial selection does not call into
            // the parent's Preview, which the parent creates only after these controls.
            this.StyleComboBox.SelectionChanged += StyleComboBox_SelectionChanged;

        }

        private void StyleComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.ParentUISet.Preview.ChangeWallpaperPreview();
        }

        private void createScreenLabel(int number)
        {
            this.ScreenLabel = new Label();
            this.ScreenLabel.Content = number.ToString() + ":";
            this.ScreenLabel.HorizontalAlignment = HorizontalAlignment.Right;
            this.ScreenLabel.VerticalAlignment = VerticalAlignment.Center;
            this.ScreenLabel.Margin = new Thickness(0,0,445,0);

        }

        private void createBrowseButton()
        {
            this.BrowseButton = new Button();
            this.BrowseButton.Content = "Browse";
            this.BrowseButton.HorizontalAlignment = HorizontalAlignment.Right;
            this.BrowseButton.VerticalAlignment = VerticalAlignment.Center;
            this.BrowseButton.Margin = new Thickness(0, 0, 10, 0);
            this.BrowseButton.Padding = new Thickness(5, 1, 5, 1);
            this.BrowseButton.Height = 22;
            this.BrowseButton.Click += BrowseButton_Click;
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            // Return value is ignored; the chosen file arrives through the FileOk handler.
            this.BrowseDialog.ShowDialog();
        }

        private void createPathTextBox()
        {
            this.PathTextBox = new TextBox();
            this.PathTextBox.Margin = new Thickness(0,0,65,0);
            this.PathTextBox.VerticalAlignment = VerticalAlignment.Center;
            this.PathTextBox.HorizontalAlignment = HorizontalAlignment.Right;
            this.PathTextBox.VerticalContentAlignment = VerticalAlignment.Center;
            this.PathTextBox.IsReadOnly = true;
            this.PathTextBox.TextWrapping = TextWrapping.NoWrap;
            this.PathTextBox.Width = 300;
            this.PathTextBox.Height = 22;
        }
    }
}
