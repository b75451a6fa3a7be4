using System.Windows;

namespace WpfApp1
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Runs before any window opens, so the font setting is in place for every PDF built later.
        /// </summary>
        public App()
        {
            // The platform-independent PDFsharp build finds Times New Roman, the font of every act
            // and report, among the Windows fonts only when told to.
            PdfSharp.Fonts.GlobalFontSettings.UseWindowsFontsUnderWindows = true;
        }
    }

}
