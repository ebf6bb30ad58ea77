using System.Windows.Forms;

namespace WallpaperExtender_Domain
{
    /// <summary>
    /// Keeps one screen together with the image chosen for it and the style it is scaled by.
    /// </summary>
    public class WallpaperSelection
    {
        public Screen Monitor { get; set; }             //Screen whose bounds the image is drawn into
        public string ImagePath { get; set; }           //Path to the image file, blank when none is chosen
        public ImageScalingStyle Style { get; set; }    //How the image is scaled onto the screen

        public WallpaperSelection(Screen monitor, string imagePath, ImageScalingStyle style)
        {
            this.Monitor = monitor;
            this.ImagePath = imagePath;
            this.Style = style;
        }
    }
}
