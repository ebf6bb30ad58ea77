using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using WallpaperExtender_Domain;
using Xunit;

namespace WallpaperExtender_Tests
{
    /// <summary>
    /// Saves wallpapers as the Save button does, on the two screens of the stand-in X server
    /// (1280x1024 at 0,0 and 800x600 at 1280,200), and reads back what the desktop was given.
    /// </summary>
    public class SaveWallpaperTests
    {
        private const int SPI_GETDESKWALLPAPER = 0x0073;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SystemParametersInfo(int uiAction, int uiParam, StringBuilder pvParam, int fWinIni);

        private static readonly Screen[] Screens = Screen.AllScreens;

        //Writes a width x height image, red left of splitX and blue from it on
        private static string drawImage(string name, int width, int height, int splitX)
        {
            string path = Path.Combine(Path.GetTempPath(), "wallpaper-test-" + name + ".png");
            using (Bitmap image = new Bitmap(width, height))
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.Blue);
                graphics.FillRectangle(Brushes.Red, 0, 0, splitX, height);
                image.Save(path, ImageFormat.Png);
            }
            return path;
        }

        //Saves the selections and returns the colours of the desktop's wallpaper at the points
        private static Color[] saveAndRead(string path0, ImageScalingStyle style0, string path1, ImageScalingStyle style1, params Point[] points)
        {
            new WallpaperManipulator().SaveWallpaper(new List<WallpaperSelection>
            {
                new WallpaperSelection(Screens[0], path0, style0),
                new WallpaperSelection(Screens[1], path1, style1)
            });
            StringBuilder wallpaperPath = new StringBuilder(1024);
            Assert.Equal(1, SystemParametersInfo(SPI_GETDESKWALLPAPER, wallpaperPath.Capacity, wallpaperPath, 0));
            using (Bitmap wallpaper = new Bitmap(wallpaperPath.ToString()))
            {
                Assert.Equal(new Size(2080, 1024), wallpaper.Size);
                Color[] colours = new Color[points.Length];
                for (int i = 0; i < points.Length; i++)
                    colours[i] = wallpaper.GetPixel(points[i].X, points[i].Y);
                return colours;
            }
        }

        private static void assertColours(Color[] expected, Color[] actual)
        {
            Assert.Equal(System.Array.ConvertAll(expected, c => c.ToArgb()), System.Array.ConvertAll(actual, c => c.ToArgb()));
        }

        [Fact]
        public void SaveSpansBothScreensAndSetsTheDesktop()
        {
            Assert.Equal(2, Screens.Length);
            string red = drawImage("red", 64, 64, 64);
            string blue = drawImage("blue", 40, 30, 0);

            Color[] colours = saveAndRead(red, ImageScalingStyle.Stretch, blue, ImageScalingStyle.Fill,
                new Point(640, 512), new Point(1680, 500), new Point(1680, 100), new Point(1680, 900));

            assertColours(new[] { Color.Red, Color.Blue, Color.Black, Color.Black }, colours);
            using (RegistryKey desktop = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop"))
            {
                Assert.Equal("22", desktop.GetValue("WallpaperStyle"));
                Assert.Equal("0", desktop.GetValue("TileWallpaper"));
            }
        }

        [Fact]
        public void BlankPathLeavesItsScreenBlack()
        {
            string red = drawImage("red", 64, 64, 64);

            Color[] colours = saveAndRead(" ", ImageScalingStyle.Fill, red, ImageScalingStyle.Stretch,
                new Point(640, 512), new Point(1680, 500));

            assertColours(new[] { Color.Black, Color.Red }, colours);
        }

        [Fact]
        public void EachStyleScalesTheImageByItsRule()
        {
            // 200x100, red in its left quarter: on the 1280x1024 screen Fill covers it 2048 wide
            // from x -384 (red to x 128), Fit and Stretch make it 1280 wide (red to x 320), Fit
            // only 640 tall from y 192, Tile repeats it every 200x100 and Center puts it at 540,462.
            string image = drawImage("quarter", 200, 100, 50);
            var cases = new (ImageScalingStyle Style, Point[] Points, Color[] Colours)[]
            {
                (ImageScalingStyle.Fill, new[] { new Point(64, 50), new Point(300, 512) }, new[] { Color.Red, Color.Blue }),
                (ImageScalingStyle.Fit, new[] { new Point(300, 50), new Point(300, 512) }, new[] { Color.Black, Color.Red }),
                (ImageScalingStyle.Stretch, new[] { new Point(300, 50), new Point(1000, 512) }, new[] { Color.Red, Color.Blue }),
                (ImageScalingStyle.Tile, new[] { new Point(225, 125), new Point(100, 25) }, new[] { Color.Red, Color.Blue }),
                (ImageScalingStyle.Center, new[] { new Point(25, 25), new Point(565, 512) }, new[] { Color.Black, Color.Red })
            };

            foreach (var check in cases)
                assertColours(check.Colours, saveAndRead(image, check.Style, "", ImageScalingStyle.Fill, check.Points));
        }
    }
}
