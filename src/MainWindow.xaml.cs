/*
 * The main window hosts a login overlay, three left-hand menus for the admin, manager and mechanic
 * roles, and a frame that shows the working pages. Login runs on a BackgroundWorker. It hashes the
 * typed login and password and looks for a Users row that holds both hashes. When it finds one, it
 * shows the linked worker's name and only the menu for that user's role id. A failed login turns
 * on a snackbar, and a three-second timer turns it off again. Each menu button opens a fresh page
 * in MainFrame and stores that frame in Manager.MainFrame. Each logout button raises the overlay
 * again and clears both fields.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using WpfApp1.Pages.Manager;
using WpfApp1.Pages.Admin;
using WpfApp1.Pages.Mechanic;
using System.Windows.Threading;

namespace WpfApp1
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The same instance that every GetContext caller receives, so the login query shares its
        /// tracked entities.
        /// </summary>
        private DBEntities _context = DBEntities.GetContext();
        public MainWindow()
        {
            InitializeComponent();
            // The timer ticks every 3 seconds for as long as the window lives, so a failed-login
            // snackbar stays up anywhere from 0 to 3 seconds, depending on when the next tick
            // lands.
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(3) };
            timer.Tick += timerTick;
            timer.Start();
        }

        private void ProfileMenuOpen(object sender, RoutedEventArgs e)
        {

        }

        private void btn_addorder_Click(object sender, RoutedEventArgs e)
        {
            MainFrame.Navigate(new OrderAddPage());
            // The new page's constructor runs before this assignment, so on the first click
            // Manager.MainFrame is still unset while the constructor runs. Later clicks keep
            // setting it to the same frame.
            Manager.MainFrame = MainFrame;
        }

        private void btn_editorder_Click(object sender, RoutedEventArgs e)
        {
            MainFrame.Navigate(new EditOrderPage());
            Manager.MainFrame = MainFrame;
        }

        private void btn_confirmorder_Click(object sender, RoutedEventArgs e)
        {
            MainFrame.Navigate(new ConfirmOrderPage());
            Manager.MainFrame = MainFrame;
        }

        private void btn_reports_Click(object sender, RoutedEventArgs e)
        {
            MainFrame.Navigate(new ReportsOrder());
            Manager.MainFrame = MainFrame;
        }

        private void exit2_Click(object sender, RoutedEventArgs e)
        {
            App.Current.Shutdown();
        }

        private void btn_login_Click(object sender, RoutedEventArgs e)
        {
            // A new worker on each click keeps the database query off the UI thread. The completed
            // handler always hides the busy indicator and shows the message of any exception
            // thrown in login_DoWork, such as a failed connection.
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += login_DoWork;
            backgroundWorker.RunWorkerCompleted += (object o, RunWorkerCompletedEventArgs ea) =>
            {
                this.Dispatcher.Invoke(() => BusyIndicator.Visibility = Visibility.Hidden);
                if (ea.Error != null) MessageBox.Show(ea.Error.Message);
            };

            backgroundWorker.RunWorkerAsync();
        }

        private void timerTick(object sender, EventArgs e)
        {
            // DispatcherTimer raises Tick on the window's dispatcher thread, so the snackbar can
            // be changed here without Invoke.
            SnackbarTwo.IsActive = false;
        }


        private void AddProfile_Click(object sender, RoutedEventArgs e)
        {
            MainFrame.Navigate(new AddProfilePage());
            Manager.MainFrame = MainFrame;
        }

        private void AdminEditDB_Click(object sender, RoutedEventArgs e)
        {
            MainFrame.Navigate(new EditDataBasePage());
            Manager.MainFrame = MainFrame;
        }

        private void btn_cancel_login_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void exit1_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void exit3_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void Logout3_btn_Click(object sender, RoutedEventArgs e)
        {
            // Only the overlay and the fields are reset. The role menus keep their current
            // visibility until the next login sets them.
            LoginWindowBlack.Visibility = Visibility.Visible;
            LoginWindow.Visibility = Visibility.Visible;

            tb_login.Text = "";
            tb_password.Password = "";
        }

        private void Logout2_btn_Click(object sender, RoutedEventArgs e)
        {
            LoginWindowBlack.Visibility = Visibility.Visible;
            LoginWindow.Visibility = Visibility.Visible;

            tb_login.Text = "";
            tb_password.Password = "";
        }

        private void Logout1_btn_Click(object sender, RoutedEventArgs e)
        {
            LoginWindowBlack.Visibility = Visibility.Visible;
            LoginWindow.Visibility = Visibility.Visible;

            tb_login.Text = "";
            tb_password.Password = "";
        }

        private void btn_ChangeAuto_click(object sender, RoutedEventArgs e)
        {
            MainFrame.Navigate(new ChangeOrder());
            Manager.MainFrame = MainFrame;
        }

        private void btn_CurentAuto_click(object sender, RoutedEventArgs e)
        {
            MainFrame.Navigate(new Select_Order());
            Manager.MainFrame = MainFrame;
        }
        /// <summary>
        /// Runs on the worker thread, so each read or write of a control goes through
        /// Dispatcher.Invoke, while the database queries run here directly.
        /// </summary>
        private void login_DoWork(object o, DoWorkEventArgs ea)
        {
            this.Dispatcher.Invoke(() => BusyIndicator.Visibility = Visibility.Visible);
            // Both values are hashed, so a row matches only when its login and password columns
            // hold the exact hex strings that Encruption.hashString produces for the typed text.
            string user_name = this.Dispatcher.Invoke(() => Encruption.hashString(tb_login.Text));
            string user_password = this.Dispatcher.Invoke(() => Encruption.hashString(tb_password.Password));
            Users user = _context.Users.Where(obj => obj.login == user_name && obj.password == user_password).FirstOrDefault();
            if (user != null)
            {
                // The label shows the surname and name of the worker whose user_id points at this
                // account. If no worker is linked, the query yields null and the label is left
                // empty.
                this.Dispatcher.Invoke(() => Lable_surname.Content = _context.Workers.Where(label => label.user_id == user.id).Select(label => label.surname + " " + label.name).FirstOrDefault());
                // The role id decides which menu is shown: 1 shows the admin menu, 2 the manager
                // menu and 3 the mechanic menu. A user with no role gives null through ?. and
                // falls to default like any other id. In that case the overlay stays up and the
                // name label has already been set.
                switch (user.Rols?.id)
                {
                    case 1:
                        this.Dispatcher.Invoke(() =>
                    {
                        LoginWindowBlack.Visibility = Visibility.Hidden;
                        LoginWindow.Visibility = Visibility.Hidden;
                        MechanicLeftMenu.Visibility = Visibility.Hidden;
                        ManagerLeftMenu.Visibility = Visibility.Hidden;
                        AdminLeftMenu.Visibility = Visibility.Visible;
                    });
                        break;
                    case 2:
                        this.Dispatcher.Invoke(() =>
                    {
                        LoginWindowBlack.Visibility = Visibility.Hidden;
                        LoginWindow.Visibility = Visibility.Hidden;
                        MechanicLeftMenu.Visibility = Visibility.Hidden;
                        ManagerLeftMenu.Visibility = Visibility.Visible;
                        AdminLeftMenu.Visibility = Visibility.Hidden;
                    });
                        break;
                    case 3:
                        this.Dispatcher.Invoke(() =>
                    {
                        LoginWindowBlack.Visibility = Visibility.Hidden;
                        LoginWindow.Visibility = Visibility.Hidden;
                        MechanicLeftMenu.Visibility = Visibility.Visible;
                        ManagerLeftMenu.Visibility = Visibility.Hidden;
                        AdminLeftMenu.Visibility = Visibility.Hidden;
                    });
                        break;
                    default:
                        this.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("У вас не заданны права доступа");
                    });
                        break;

                }
            }
            else
            {
                // No matching row, so the snackbar is switched on. timerTick switches it off
                // again.
                this.Dispatcher.Invoke(() => SnackbarTwo.IsActive = true);
            }
        }
    }
}
