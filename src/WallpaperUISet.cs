namespace WallpaperExtender_Presentation
{
    /// <summary>
    /// Ties one screen to its controls and its preview so they stay matched by index.
    /// </summary>
    class WallpaperUISet
    {
        public System.Windows.Forms.Screen Monitor { get; set; }      //To ensure the connection of the three below items is maintained, and thier distribution known
        public WallpaperPreview Preview { get; set; }                 //Screen preview, and wallpaper Preview
        public WallpaperControls Controls { get; set; }               //Controls for path, image style, and which screen it is
        
        public WallpaperUISet(int number, System.Windows.Forms.Screen screen)
        {
            this.Monitor = screen;
            // Controls are built before Preview because the preview reads the path and style
            // controls while it is being constructed.
            this.Controls = new WallpaperControls(number, this);
            this.Preview = new WallpaperPreview(this.Monitor, this);
        }
    }
}
