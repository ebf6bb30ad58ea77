/*
 * Stand-in for the Windows desktop: user32's SystemParametersInfo, for running the domain under
 * Mono on Linux, where DllImport("user32.dll") resolves to libuser32.so on LD_LIBRARY_PATH.
 * With CharSet.Auto Mono passes strings as UTF-8 char *. It shows nothing: it keeps the
 * wallpaper path it is given and hands it back when asked.
 */
#include <string.h>

#define SPI_SETDESKWALLPAPER 0x0014
#define SPI_GETDESKWALLPAPER 0x0073

static char wallpaper[4096];

int SystemParametersInfo(unsigned int uiAction, unsigned int uiParam, void *pvParam, unsigned int fWinIni)
{
    (void)fWinIni;
    if (uiAction == SPI_SETDESKWALLPAPER) {
        strncpy(wallpaper, pvParam ? (const char *)pvParam : "", sizeof wallpaper - 1);
        return 1;
    }
    if (uiAction == SPI_GETDESKWALLPAPER && pvParam && uiParam > 0) {
        strncpy((char *)pvParam, wallpaper, uiParam - 1);
        ((char *)pvParam)[uiParam - 1] = '\0';
        return 1;
    }
    return 0;
}
