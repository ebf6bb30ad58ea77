/*
 * Draws a one-tenth scale picture of one monitor, placed where that monitor sits in the desktop
 * layout, with the chosen wallpaper inside it. The constructor sizes and positions ScreenGrid from
 * the screen bounds, then draws once; later redraws are triggered by the sibling controls. Each
 * redraw clears the grid, asks WallpaperManipulator for a preview image sized to the grid when a
 * path is set, and adds a border on top.
 */
using System;
using System.Linq;
using WallpaperExtender_Domain;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Media;

namespace WallpaperExtender_Presentation
{
    class WallpaperPreview
    {
        public Image WallpaperPreviewImage { get; set; }
        public Grid ScreenGrid { get; set; }
        public Rectangle ScreenBorder { get; set; }
        public WallpaperUISet ParentUISet { get; set; }
        /// <summary>
        /// Property initializers run before the constructor body, so these offsets are already set
        /// when createScreenGrid uses them.
        /// </summary>
        public int UIX { get; set; } = 100;    //Number to offset the preview grid from the Left of the containing grid
        public int UIY { get; set; } = 240;    //number to offset the preview grid from the Top of thr containing grid

        public WallpaperPreview(System.Windows.Forms.Screen screen,WallpaperUISet parent)
        {
            this.ParentUISet = parent;
            this.createScreenGrid(screen);
            // Reads the parent's Controls, so the parent must create its controls before this
            // preview.
            this.ChangeWallpaperPreview();
        }

     
        private void createScreenBorder()
        {
            this.ScreenBorder = new Rectangle();
            this.ScreenBorder.Fill = System.Windows.Media.Brushes.Transparent;
            this.ScreenBorder.Stroke = System.Windows.Media.Brushes.Gray;
            this.ScreenBorder.VerticalAlignment = VerticalAlignment.Center;
            this.ScreenBorder.HorizontalAlignment = HorizontalAlignment.Center;
            this.ScreenBorder.StrokeThickness = 3;
            this.ScreenBorder.Margin = new Thickness(0, 0, 0, 0);

            this.ScreenGrid.Children.Add(this.ScreenBorder);
        }

        private void createScreenGrid(System.Windows.Forms.Screen screen)
        {
            this.ScreenGrid = new Grid();
            this.ScreenGrid.Background = System.Windows.Media.Brushes.Black;
            this.ScreenGrid.HorizontalAlignment = HorizontalAlignment.Left;
            this.ScreenGrid.VerticalAlignment = VerticalAlignment.Top;
            // Integer division by 10: a 1920x1080 screen at X 1920, Y 0 gives a 192x108 grid at
            // left 100+192=292, top 240; a screen at X -1280 gives left -28.
            this.ScreenGrid.Margin = new Thickness((this.UIX + (screen.Bounds.X / 10)), (this.UIY + (screen.Bounds.Y / 10)), 0, 0);
            this.ScreenGrid.Height = screen.Bounds.Height / 10;
            this.ScreenGrid.Width = screen.Bounds.Width / 10;
        }

        //Redraws Preview and Preview Image
        public void ChangeWallpaperPreview()
        {
            if (this.ScreenGrid.Children.Count > 0)
                this.ScreenGrid.Children.RemoveRange(0,this.ScreenGrid.Children.Count);

            // An empty or whitespace path draws only the border on the black background.
            if (ParentUISet.Controls.PathTextBox.Text.Trim() != "") { 
            
                this.createWallpaperPreviewImage();
            }
            // Added after the image so the border is drawn over its edges.
            this.createScreenBorder();
            
            
        }
        private void createWallpaperPreviewImage()
        {
            WallpaperManipulator wm = new WallpaperManipulator();
            this.WallpaperPreviewImage = wm.CreatePreviewImage(this.ParentUISet.Controls.PathTextBox.Text,
                                                                (ImageScalingStyle)Enum.Parse(typeof(ImageScalingStyle),this.ParentUISet.Controls.StyleComboBox.SelectedValue.ToString()),
                                                                (int)this.ScreenGrid.Width,
                                                                (int)this.ScreenGrid.Height
                                                               );
            this.ScreenGrid.Children.Add(this.WallpaperPreviewImage);
        }
    }
}
