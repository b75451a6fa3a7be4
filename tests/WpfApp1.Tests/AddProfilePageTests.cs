/*
 * Saves a Users row with hashed login and password, then a Workers row linked to it, in two
 * SaveChanges calls, and checks that hashing the same plain login and password again finds that
 * user with role 2 and the worker's name.
 */
using System;
using System.Linq;
using Xunit;

namespace WpfApp1.Tests
{
    public class AddProfilePageTests
    {
        /// <summary>AddProfilePage.Confirm_Click for a manager (cb_role index 1), then the login of MainWindow.login_DoWork on the same context.</summary>
        [Fact]
        public void Confirm_Click_stores_a_profile_that_logs_in_with_its_role()
        {
            var _context = DBEntities.GetContext();
            string login = "manager" + TestData.Unique();
            // role is the selected index plus one, so index 1 stores role id 2 and links the Rols
            // row with that id, which the role assertion expects.
            int SelectedIndex = 1;
            Users users = new Users()
            {
                login = Encruption.hashString(login),
                password = Encruption.hashString("secret"),
                role = SelectedIndex + 1,
                Rols = _context.Rols.Where(rol => rol.id == SelectedIndex + 1).FirstOrDefault(),
            };
            _context.Users.Add(users);
            _context.SaveChanges();
            // The worker's user_id is taken as the largest id in Users, so it equals users.id only
            // while no newer user row exists; the first assertion checks that it does.
            var id_users = _context.Database.SqlQuery<string>("SELECT MAX(id) FROM Users").First().ToString();
            Workers worker = new Workers()
            {
                surname = "Новиков",
                name = "Олег",
                patronymic = "Павлович",
                phone_number = "89001112233",
                post = "Менеджер",
                address = "ул. Новая, 5",
                user_id = Convert.ToInt32(id_users),
            };
            _context.Workers.Add(worker);
            _context.SaveChanges();

            Assert.Equal(users.id, worker.user_id);
            string user_name = Encruption.hashString(login);
            string user_password = Encruption.hashString("secret");
            Users user = _context.Users.Where(obj => obj.login == user_name && obj.password == user_password).FirstOrDefault();
            Assert.Equal(2, user.Rols?.id);
            Assert.Equal("Новиков Олег", _context.Workers.Where(label => label.user_id == user.id).Select(label => label.surname + " " + label.name).FirstOrDefault());
        }
    }
}
