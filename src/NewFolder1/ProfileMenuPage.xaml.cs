using System.Windows;
using System.Windows.Controls;
using static System.Net.Mime.MediaTypeNames;


namespace WpfApp1.NewFolder1
{
    /// <summary>
    /// Логика взаимодействия для ProfileMenuPage.xaml
    /// </summary>
    ///
    public partial class ProfileMenuPage : Page
    {
        public ProfileMenuPage()
        {
            InitializeComponent();
        }
    }
}
