/*
 * Replays the queries and save sequences of EditDataBasePage's handlers directly on the database
 * context and asserts on what a later query returns. Reads go through raw SQL, either through a
 * DbSet, which gives entities, or through Database.SqlQuery, which gives plain values straight
 * from the database. Edits load or add entities and call SaveChanges, so the change tracker
 * decides what is written. Most tests create their own rows through TestData and make names
 * distinct with TestData.Unique(), so the assertions can look up exactly those rows; the first
 * three instead read rows that must already be in the database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace WpfApp1.Tests
{
    public class EditDataBasePageTests
    {
        /// <summary>table_switcher loads every table_generate query through the matching DbSet.</summary>
        [Fact]
        public void table_switcher_loads_every_table()
        {
            var _context = DBEntities.GetContext();
            // Each entry runs SELECT * through its DbSet, so rows come back as entity types; the
            // key only labels the assertion message. The Order table is quoted with backticks in
            // every query because ORDER is a reserved word in MySQL.
            var tables = new Dictionary<string, IList>
            {
                { "Car_brand", _context.Car_brand.SqlQuery("SELECT * FROM `Car_brand`").ToList() },
                { "Car_model", _context.Car_model.SqlQuery("SELECT * FROM `Car_model`").ToList() },
                { "Client", _context.Client.SqlQuery("SELECT * FROM `Client`").ToList() },
                { "Consumables", _context.Consumables.SqlQuery("SELECT * FROM `Consumables`").ToList() },
                { "Order", _context.Order.SqlQuery("SELECT * FROM `Order`").ToList() },
                { "Rols", _context.Rols.SqlQuery("SELECT * FROM `Rols`").ToList() },
                { "Services", _context.Services.SqlQuery("SELECT * FROM `Services`").ToList() },
                { "Status", _context.Status.SqlQuery("SELECT * FROM `Status`").ToList() },
                { "Users", _context.Users.SqlQuery("SELECT * FROM `Users`").ToList() },
                { "Vehicle", _context.Vehicle.SqlQuery("SELECT * FROM `Vehicle`").ToList() },
                { "Works", _context.Works.SqlQuery("SELECT * FROM `Works`").ToList() },
                { "Workers", _context.Workers.SqlQuery("SELECT * FROM `Workers`").ToList() },
            };
            // Every table must already hold at least one row, so this test needs a seeded
            // database; an empty table fails with its name as the message.
            foreach (var table in tables)
                Assert.True(table.Value.Count > 0, table.Key);
            // Also pins one seeded order by id and full request time, so a datetime column must be
            // read back with its time of day.
            Assert.Contains(_context.Order.SqlQuery("SELECT * FROM `Order`").ToList(), o => o.id == 1 && o.request_date == new DateTime(2026, 3, 1, 9, 0, 0));
        }

        /// <summary>serach_string_generate and filtr_generate read the columns and their types from INFORMATION_SCHEMA.</summary>
        [Fact]
        public void Schema_lookups_give_the_columns_and_their_types()
        {
            var _context = DBEntities.GetContext();
            // The table name is passed as {0}, which EF sends as a command parameter; the names
            // are lower-cased before comparing so the check holds whatever case the schema stores
            // them in.
            List<string> col = _context.Database.SqlQuery<string>("SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = 'example_autorepair' AND TABLE_NAME = {0}", "Car_model").ToList();
            Assert.Equal(new[] { "id", "car_brand", "car_model", "year_of_release" }, col.Select(c => c.ToLower()));

            // Concatenates the table and column names into quoted literals and returns the first
            // DATA_TYPE; First throws when the pair names no column.
            string DataType(string en_table, string column) => _context.Database.SqlQuery<string>("SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = 'example_autorepair' AND TABLE_NAME = '" + en_table + "' AND COLUMN_NAME = '" + column + "'").First();
            Assert.Equal("text", DataType("Car_brand", "car_brand"));
            Assert.Equal("datetime", DataType("Order", "request_date"));
            Assert.Equal("int", DataType("Order", "status"));
        }

        /// <summary>DataGridFill with search text and a filter, on a text field and on a numeric field.</summary>
        [Fact]
        public void DataGridFill_search_and_filter_queries_return_the_matching_rows()
        {
            var _context = DBEntities.GetContext();
            // The search text is matched with LIKE across every column, the numeric id included,
            // and the filter clause is joined with AND, so a row must pass both; only Lada does.
            var text = _context.Car_brand.SqlQuery("SELECT * FROM `Car_brand` WHERE (`id` LIKE '%ad%' OR `car_brand` LIKE '%ad%') AND (`car_brand` = 'Lada')").ToList();
            Assert.Equal(new[] { "Lada" }, text.Select(b => b.car_brand));

            // On the numeric column the filter values are written unquoted and joined with OR, so
            // models of either year pass; LIKE on year_of_release compares the number as text in
            // MySQL.
            var numeric = _context.Car_model.SqlQuery("SELECT * FROM `Car_model` WHERE (`id` LIKE '%a%' OR `car_brand` LIKE '%a%' OR `car_model` LIKE '%a%' OR `year_of_release` LIKE '%a%') AND (`year_of_release` = 2019 OR `year_of_release` = 2020)").ToList();
            // The names are sorted before comparing because the SQL has no ORDER BY, so the row
            // order is not fixed.
            Assert.Equal(new[] { "Granta", "Vesta" }, numeric.Select(m => m.car_Model).OrderBy(m => m));

            // Filter choices for a datetime column come as CHAR casts of the grouped values, one
            // string per distinct value.
            List<string> filtr = _context.Database.SqlQuery<string>("SELECT CAST(`request_date` AS CHAR) FROM `Order` GROUP BY `request_date`").ToList();
            // The chosen string is pasted back as a quoted literal, so the comparison is against
            // the same text the database produced for that value.
            var date = _context.Order.SqlQuery($"SELECT * FROM `Order` WHERE (`request_date` = '{filtr.First(value => value.StartsWith("2026-03-01"))}')").ToList();
            Assert.Equal(new[] { 1 }, date.Select(o => o.id));
        }

        /// <summary>btn_add_Order_Click in edit mode after the edit prefill: each repair date keeps its day and gets the present time of day.</summary>
        [Fact]
        public void btn_add_Order_Click_edit_keeps_the_repair_days()
        {
            var _context = DBEntities.GetContext();
            var day = new DateTime(2031, 7, 23);
            // The two dates given fall on consecutive days, and the assertions expect the repair
            // start on the first and the completion on the second, whatever time each had.
            int ID = TestData.Order(TestData.Vehicle(1).id, 2, 1, day.AddHours(22).AddMinutes(4), day.AddDays(1).AddHours(8), 1).id;
            Order order = _context.Order.SqlQuery("SELECT * FROM `Order`").ToList().First(o => o.id == ID);
            // The prefill keeps only the date part of each stored value, dropping its time of day.
            DateTime? dp_request_date = Convert.ToDateTime(order.repair_start_date).Date;
            DateTime? dp_repair_completion_date = Convert.ToDateTime(order.repair_completion_date).Date;

            DateTime dtr = System.DateTime.Now;
            Order isr = _context.Order.Where(work => work.id == ID).Select(work => work).FirstOrDefault();
            isr.status = 2;
            // The present time of day is added back as seconds, so the date stays and only the
            // time changes; for example, a day at midnight plus 50400 seconds gives 14:00 that
            // day.
            isr.repair_start_date = Convert.ToDateTime(dp_request_date.Value.AddSeconds(System.DateTime.Now.TimeOfDay.TotalSeconds));
            isr.repair_completion_date = Convert.ToDateTime(dp_repair_completion_date.Value.AddSeconds(System.DateTime.Now.TimeOfDay.TotalSeconds));
            // Both dates get dtr, one reading of the clock taken before the edit, so they are
            // equal to each other.
            isr.request_date = dtr;
            isr.transfer_date = dtr;
            _context.SaveChanges();

            DateTime after = DateTime.Now;
            // Each stored value must lie between the clock readings before and after the save,
            // widened by one second each side to allow for fractional seconds the column may round
            // or drop.
            Assert.InRange(_context.Order.Where(o => o.id == ID).Select(o => o.repair_start_date).FirstOrDefault(), day.Add(dtr.TimeOfDay).AddSeconds(-1), day.Add(after.TimeOfDay).AddSeconds(1));
            Assert.InRange(_context.Order.Where(o => o.id == ID).Select(o => o.repair_completion_date).FirstOrDefault(), day.AddDays(1).Add(dtr.TimeOfDay).AddSeconds(-1), day.AddDays(1).Add(after.TimeOfDay).AddSeconds(1));
        }

        /// <summary>btn_add_car_brand_Click: Add, SaveChanges, then DataGridFill's query.</summary>
        [Fact]
        public void btn_add_car_brand_Click_adds_a_row_the_next_query_shows()
        {
            var _context = DBEntities.GetContext();
            string brand = "Brand" + TestData.Unique();
            Car_brand isr = new Car_brand()
            {
                car_brand = brand,
            };
            _context.Car_brand.Add(isr);
            // The following raw SELECT reads the database, so it shows the new brand only if
            // SaveChanges wrote it.
            _context.SaveChanges();

            Assert.Contains(_context.Car_brand.SqlQuery("SELECT * FROM `Car_brand`").ToList(), b => b.car_brand == brand);
        }

        /// <summary>btn_add_car_brand_Click in edit mode changes the tracked row and saves it.</summary>
        [Fact]
        public void btn_add_car_brand_Click_saves_an_edited_row()
        {
            var _context = DBEntities.GetContext();
            var brand = TestData.Brand();
            int ID = brand.id;
            string edited = "Edited" + TestData.Unique();

            // The row is loaded through LINQ so the context tracks it; assigning to its property
            // is what SaveChanges detects and writes as an UPDATE. FirstOrDefault gives null when
            // no row has ID, and the assignment then throws NullReferenceException.
            _context.Car_brand
                .Where(work => work.id == ID)
                .Select(work => work).FirstOrDefault().car_brand = edited;
            _context.SaveChanges();

            // Reads the column through Database.SqlQuery, so the check sees the database value and
            // not the tracked entity.
            Assert.Equal(edited, _context.Database.SqlQuery<string>("SELECT car_brand FROM Car_brand WHERE id = {0}", ID).Single());
        }

        /// <summary>btn_add_Car_model_Click: a save that the database refuses (a brand that is gone) throws into the handler's catch.</summary>
        [Fact]
        public void btn_add_Car_model_Click_shows_a_refused_save()
        {
            var _context = DBEntities.GetContext();
            int gone = TestData.Brand().id;
            // The brand is deleted with raw SQL, outside change tracking, so the model below
            // refers to a brand id that no longer exists in the database.
            _context.Database.ExecuteSqlCommand("DELETE FROM Car_brand WHERE id = {0}", gone);
            Car_model isr = new Car_model() { car_Brand = gone, car_Model = "Модель", year_of_release = 2020 };
            _context.Car_model.Add(isr);
            // The refused insert surfaces as an exception from SaveChanges; any exception type
            // passes.
            Assert.ThrowsAny<Exception>(() => _context.SaveChanges());
            // Detaching the rejected entity drops it from the context, so a later SaveChanges on
            // this context does not try the insert again.
            _context.Entry(isr).State = System.Data.Entity.EntityState.Detached;
        }

        /// <summary>btn_add_Users_Click in edit mode after the edit prefill: the stored hashes left as they are still log in.</summary>
        [Fact]
        public void btn_add_Users_Click_edit_keeps_unchanged_hashes()
        {
            var _context = DBEntities.GetContext();
            string login = "user" + TestData.Unique();
            var user = new Users { login = Encruption.hashString(login), password = Encruption.hashString("secret"), role = 3 };
            _context.Users.Add(user);
            _context.SaveChanges();
            // The text boxes are prefilled with the stored hashes themselves, not with the plain
            // login and password.
            string tb_login = user.login, tb_password = user.password;

            int ID = user.id;
            var edit = _context.Users.Where(u => u.id == ID).Select(u => u).FirstOrDefault();
            // Each field is hashed again only when its text differs from the stored value; since
            // the prefill equals the stored hash, neither is hashed twice and the original login
            // still matches.
            if (tb_login != edit.login) edit.login = Encruption.hashString(tb_login);
            if (tb_password != edit.password) edit.password = Encruption.hashString(tb_password);
            edit.role = 2;
            _context.SaveChanges();

            string user_name = Encruption.hashString(login), user_password = Encruption.hashString("secret");
            // FirstOrDefault gives 0 when no row matches, so a login that no longer works makes
            // the ids differ instead of throwing.
            Assert.Equal(ID, _context.Users.Where(obj => obj.login == user_name && obj.password == user_password).Select(obj => obj.id).FirstOrDefault());
        }

        /// <summary>btn_add_Work_Click: the order id chosen in cb_id_order is stored, also after a deleted order left a gap.</summary>
        [Fact]
        public void btn_add_Work_Click_stores_the_ids_shown()
        {
            var _context = DBEntities.GetContext();
            var own = TestData.Vehicle(1);
            // An order is created and deleted first so the ids in Order have a gap and need not
            // match their positions in the list below; the test stores the listed id itself.
            int deleted = TestData.Order(own.id, 2, 1, DateTime.Now, DateTime.Now).id;
            _context.Database.ExecuteSqlCommand($"DELETE FROM `Order` WHERE id={deleted}");
            int order_id = TestData.Order(own.id, 2, 1, DateTime.Now, DateTime.Now).id;
            // Single picks the entry equal to the new order's id and throws when that id is
            // missing or listed twice.
            List<string> cb_id_order = _context.Database.SqlQuery<string>("SELECT id FROM `Order`").ToList();
            object SelectedItem = cb_id_order.Single(id => id == order_id.ToString());

            // The service id is parsed from text, here 3, and the assertion expects exactly one
            // Works row for the order with that service.
            Work isr = new Work() { id_order = Convert.ToInt32(SelectedItem), id_service = Convert.ToInt32("3") };
            _context.Works.Add(isr);
            _context.SaveChanges();
            Assert.Equal(new[] { "3" }, _context.Database.SqlQuery<string>("SELECT id_service FROM Works WHERE id_order = {0}", order_id).ToList());
        }

        /// <summary>btn_delete_Click: the DELETE runs though First() throws on its empty result.</summary>
        [Fact]
        public void btn_delete_Click_removes_the_row()
        {
            var _context = DBEntities.GetContext();
            var brand = TestData.Brand();

            // SqlQuery runs nothing until it is enumerated, so First is what sends the DELETE;
            // ThrowsAny accepts whatever exception the empty result raises.
            Assert.ThrowsAny<Exception>(() => _context.Car_brand.SqlQuery($"DELETE FROM {"Car_brand"} WHERE id={brand.id}").First());
            // The brand is checked absent with raw SQL, which reads the database and not any
            // tracked copy of the row.
            Assert.Empty(_context.Database.SqlQuery<string>("SELECT car_brand FROM Car_brand WHERE id = {0}", brand.id).ToList());
        }
    }
}
