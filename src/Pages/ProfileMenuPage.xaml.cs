using System.Windows;
using System.Windows.Controls;

namespace WpfApp1.Pages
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
