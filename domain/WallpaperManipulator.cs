using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace WallpaperExtender_Domain
{
    /// <summary>
    /// How an image is scaled onto its screen; the first value is the one the style box shows.
    /// </summary>
    public enum ImageScalingStyle
    {
        Fill,       //Cover the screen keeping proportions, centred and cropped
        Fit,        //Fit inside the screen keeping proportions, centred, black around
        Stretch,    //Scale to exactly the screen
        Tile,       //Repeat at its own size from the screen's top-left
        Center      //Own size in the middle of the screen, cropped if larger
    }

    /// <summary>
    /// Draws the chosen images onto screen previews and onto one wallpaper spanning all screens.
    /// </summary>
    public class WallpaperManipulator
    {
        private const int SPI_SETDESKWALLPAPER = 0x0014;
        private const int SPIF_UPDATEINIFILE = 0x01;
        private const int SPIF_SENDWININICHANGE = 0x02;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SystemParametersInfo(int uiAction, int uiParam, string pvParam, int fWinIni);

        /// <summary>
        /// Builds a width x height preview of the image scaled by its style on a black screen.
        /// </summary>
        public System.Windows.Controls.Image CreatePreviewImage(string path, ImageScalingStyle style, int width, int height)
        {
            BitmapImage source = new BitmapImage();
            using (Bitmap preview = new Bitmap(width, height))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(preview))
                {
                    graphics.Clear(Color.Black);
                    this.drawImage(graphics, path, style, new Rectangle(0, 0, width, height));
                }
                preview.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                source.BeginInit();
                source.CacheOption = BitmapCacheOption.OnLoad;
                source.StreamSource = stream;
                source.EndInit();
            }

            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            image.Width = width;
            image.Height = height;
            image.Source = source;
            return image;
        }

        /// <summary>
        /// Draws every selection into its screen's place on one bitmap covering all screens, saves
        /// it and sets it as the desktop wallpaper spanning all screens.
        /// </summary>
        public void SaveWallpaper(List<WallpaperSelection> selections)
        {
            // Before the screens are detected there is nothing to save.
            if (selections.Count == 0)
                return;

            Rectangle desktop = selections[0].Monitor.Bounds;
            foreach (WallpaperSelection selection in selections)
                desktop = Rectangle.Union(desktop, selection.Monitor.Bounds);

            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WallpaperExtender");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "wallpaper.bmp");

            using (Bitmap wallpaper = new Bitmap(desktop.Width, desktop.Height, PixelFormat.Format24bppRgb))
            {
                using (Graphics graphics = Graphics.FromImage(wallpaper))
                {
                    graphics.Clear(Color.Black);
                    foreach (WallpaperSelection selection in selections)
                    {
                        // A blank path leaves the screen black, as its preview does.
                        if (selection.ImagePath.Trim() == "")
                            continue;
                        Rectangle area = selection.Monitor.Bounds;
                        area.Offset(-desktop.X, -desktop.Y);
                        this.drawImage(graphics, selection.ImagePath, selection.Style, area);
                    }
                }
                wallpaper.Save(path, ImageFormat.Bmp);
            }

            // Style 22 spans the one image over all screens.
            using (RegistryKey desktopKey = Registry.CurrentUser.CreateSubKey(@"Control Panel\Desktop"))
            {
                desktopKey.SetValue("WallpaperStyle", "22");
                desktopKey.SetValue("TileWallpaper", "0");
            }
            SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, path, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
        }

        //Draws the image file into the area by its style, clipped to the area
        private void drawImage(Graphics graphics, string path, ImageScalingStyle style, Rectangle area)
        {
            // Disposing the image releases the file, so it is not left locked.
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(path))
            {
                graphics.SetClip(area);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                switch (style)
                {
                    case ImageScalingStyle.Fill:
                    case ImageScalingStyle.Fit:
                        double widthScale = (double)area.Width / image.Width;
                        double heightScale = (double)area.Height / image.Height;
                        double scale = style == ImageScalingStyle.Fill ? Math.Max(widthScale, heightScale) : Math.Min(widthScale, heightScale);
                        int width = (int)Math.Round(image.Width * scale);
                        int height = (int)Math.Round(image.Height * scale);
                        graphics.DrawImage(image, area.X + (area.Width - width) / 2, area.Y + (area.Height - height) / 2, width, height);
                        break;
                    case ImageScalingStyle.Stretch:
                        graphics.DrawImage(image, area);
                        break;
                    case ImageScalingStyle.Tile:
                        for (int y = area.Top; y < area.Bottom; y += image.Height)
                            for (int x = area.Left; x < area.Right; x += image.Width)
                                graphics.DrawImage(image, x, y, image.Width, image.Height);
                        break;
                    case ImageScalingStyle.Center:
                        graphics.DrawImage(image, area.X + (area.Width - image.Width) / 2, area.Y + (area.Height - image.Height) / 2, image.Width, image.Height);
                        break;
                }
                graphics.ResetClip();
            }
        }
    }
}
