/*
 * Creates a user account and its matching worker record from an admin form. Each text box has a
 * PreviewTextInput handler that filters typed characters by code range. Confirm_Click checks that
 * every field is filled, that the two passwords match and that a role is chosen. It then saves a
 * Users row, reads back the highest Users id with raw SQL, and saves a Workers row that points to
 * it through user_id. Both saves go through the shared context from DBEntities.GetContext().
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WpfApp1.Pages.Admin
{
    /// <summary>
    /// Логика взаимодействия для AddProfilePage.xaml
    /// </summary>
    public partial class AddProfilePage : Page
    {
        /// <summary>
        /// The context is taken when the page is constructed, and both inserts in Confirm_Click go
        /// through it.
        /// </summary>
        private DBEntities _context = DBEntities.GetContext();
        public AddProfilePage()
        {
            InitializeComponent();
            // The insertion order decides the stored role value: SelectedIndex 0, 1, 2 is stored as
            // role 1, 2, 3. Confirm_Click requires a selection.
            cb_role.Items.Add("Администратор");
            cb_role.Items.Add("Менеджер");
            cb_role.Items.Add("Механик");
        }

        private void tb_surname_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only the first character of the composed text is checked, and setting Handled to
            // true stops it from reaching the box. Codes 1040 to 1103 inclusive pass; every other
            // character is blocked.
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103) e.Handled = false; else e.Handled = true;
        }

        private void tb_name_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Same filter as the surname box: only codes 1040 to 1103 get through.
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103) e.Handled = false; else e.Handled = true;
        }

        private void tb_patronumic_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Same filter as the surname box: only codes 1040 to 1103 get through.
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103) e.Handled = false; else e.Handled = true;
        }

        private void tb_phone_number_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Input whose first character is not a digit is rejected. Handled is never set back to
            // false here, so digits pass as usual.
            if (!char.IsDigit(e.Text, 0)) e.Handled = true;
        }


        private void tb_post_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Same filter as the surname box: only codes 1040 to 1103 get through.
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103) e.Handled = false; else e.Handled = true;
        }

        private void tb_adress_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // This check is inverted: codes 65 to 122 inclusive are blocked and every other
            // character is accepted.
            char ch = e.Text[0];
            if (ch >= 65 && ch <= 122) e.Handled = true; else e.Handled = false;
        }

        private void tb_login_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            // This is the reverse of the name filter: codes 1040 to 1103 are blocked and
            // everything else passes. The two password handlers below do the same.
            if (ch >= 1040 && ch <= 1103) e.Handled = true; else e.Handled = false;
        }

        private void tb_password_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103) e.Handled = true; else e.Handled = false;
        }

        private void tb_confirm_password_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103) e.Handled = true; else e.Handled = false;
        }

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Every text box and password box must be non-empty and a role must be selected. A
                // single blank field shows the fill-all message and nothing is saved.
                if (tb_adress.Text != "" && tb_confirm_password.Password != "" && tb_login.Text != "" && tb_password.Password != "" && tb_post.Text != "" && tb_phone_number.Text != "" && tb_patronumic.Text != "" && tb_name.Text != "" && tb_surname.Text != "" && cb_role.SelectedItem != null)
                {
                    if (tb_password.Password == tb_confirm_password.Password)
                    {
                        // Login and password are both stored as the output of
                        // Encruption.hashString. The role comes from the combo index: choosing
                        // Менеджер (index 1) stores role 2 and attaches the Rols row with id 2, or
                        // null if no such row exists.
                        Users users = new Users()
                        {
                            login = Encruption.hashString(tb_login.Text),
                            password = Encruption.hashString(tb_password.Password),
                            role = cb_role.SelectedIndex + 1,
                            Rols = _context.Rols.Where(rol => rol.id == cb_role.SelectedIndex + 1).FirstOrDefault(),
                        };
                        _context.Users.Add(users);
                        // Saving here writes the Users row to the database before the worker is
                        // built.
                        _context.SaveChanges();
                        // The largest id in Users is read back as text and turned into an int for
                        // user_id below. It is taken to be the row just saved.
                        var id_users = _context.Database.SqlQuery<string>("SELECT MAX(id) FROM Users").First().ToString();
                        Workers worker = new Workers()
                        {
                            surname = tb_surname.Text,
                            name = tb_name.Text,
                            patronymic = tb_patronumic.Text,
                            phone_number = tb_phone_number.Text,
                            post = tb_post.Text,
                            address = tb_adress.Text,
                            user_id = Convert.ToInt32(id_users),

                        };
                        _context.Workers.Add(worker);
                        // The second save stores the worker. If it throws, the Users row from the
                        // first save stays in the database.
                        _context.SaveChanges();
                        MessageBox.Show("Запись добавленна");
                    }
                    else
                    {
                        MessageBox.Show("Пароли не совпадают!");
                    }

                }
                else
                {
                    MessageBox.Show("Не все поля заполненны");
                }
            }
            catch(Exception ex)
            {
                // Any exception from either save or from the id conversion is shown as its
                // message, and the form is left as it is.
                MessageBox.Show(ex.Message);
            }
        }
    }
    
}
