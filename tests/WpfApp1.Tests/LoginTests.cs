/*
 * Checks the login lookup against the seeded accounts. The login and the password are each hashed
 * with the same function and then matched against the stored Users columns. The test then reads
 * the found user's role through navigation and the worker's display name with a second query.
 */
using System.Linq;
using Xunit;

namespace WpfApp1.Tests
{
    public class LoginTests
    {
        /// <summary>MainWindow.login_DoWork: the user query, the Rols navigation and the label query.</summary>
        [Theory]
        [InlineData("admin", "admin", 1, "Иванов Иван")]
        [InlineData("manager", "manager", 2, "Сидорова Анна")]
        [InlineData("mechanic", "mechanic", 3, "Петров Пётр")]
        public void MainWindow_login_DoWork_finds_the_role_and_the_label(string login, string password, int role, string label)
        {
            var _context = DBEntities.GetContext();
            string user_name = Encruption.hashString(login);
            string user_password = Encruption.hashString(password);
            // Both hashed columns must match. FirstOrDefault yields null when no row does, which
            // the wrong-password test relies on.
            Users user = _context.Users.Where(obj => obj.login == user_name && obj.password == user_password).FirstOrDefault();

            Assert.NotNull(user);
            // If the user has no role, the null-conditional gives null instead of throwing, and
            // the comparison then fails.
            Assert.Equal(role, user.Rols?.id);
            Assert.Equal(label, _context.Workers.Where(w => w.user_id == user.id).Select(w => w.surname + " " + w.name).FirstOrDefault());
        }

        [Fact]
        public void MainWindow_login_DoWork_finds_no_user_for_a_wrong_password()
        {
            var _context = DBEntities.GetContext();
            string user_name = Encruption.hashString("admin");
            string user_password = Encruption.hashString("wrong");
            Assert.Null(_context.Users.Where(obj => obj.login == user_name && obj.password == user_password).FirstOrDefault());
        }
    }
}
