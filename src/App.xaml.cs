namespace WallpaperExtender_Presentation {
    using WallpaperExtender_Domain;
    
    
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application {
    }
}
