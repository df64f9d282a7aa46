/*
 * Contract for platform services used by shared code. It covers logging, version strings, screen
 * and status bar sizes, dp and pixel conversion, the clipboard, settings, a loading indicator and
 * image resizing.
 */
using System;
using System.IO;

namespace GardeRel
{
    public interface IUtilities
    {
        void WriteLine(String str);
        String bundleVersion();

        double screenWidth();
        double screenHeight();
        void hideStatusBar(Boolean hide);

        double getStatusBarHeight();

        double nonStaticConvertDpToPixels(double dp);
        double nonStaticConvertPixelsToDp(double pixels);
        string getHardwareVersion();
        String baseAppUrl();
        void CopyToClipboard(string text);
        double NavigationPageHeight();
        void OpenSettings();
        void StartLoading();
        void StopLoading();
        Stream resizeImage(string path, float maxWidth, float maxHeight);
    }
}
