/*
 * Checks the order pages against the database. Tests create clients, vehicles, orders and works,
 * either through the test data helpers or with the same raw SQL the pages run, then read them back
 * the way the pages do. fill_print_pagt rebuilds the printed bill from the stored works, so it is
 * the common check after adding, rewriting and confirming an order. The edit test also shows that
 * a rewrite failing inside a transaction is rolled back, and it ends by deleting the order it
 * made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace WpfApp1.Tests
{
    public class OrderPagesTests
    {
        /// <summary>The rows of fill_print_pagt (OrderAddPage, EditOrderPage, ConfirmOrderPage): service of the order's model, cost once plus consumable times count.</summary>
        private static Dictionary<string, int> fill_print_pagt(int id)
        {
            // Maps each distinct service name in the order to the service cost plus the consumable
            // cost times the number of works. For example, an oil change twice at 1500 with oil at
            // 2500 gives 1500 + 2500 * 2 = 6500. An unknown order id gives vehicle 0, no works and
            // an empty dictionary.
            var _context = DBEntities.GetContext();
            int vechicle = _context.Order.Where(order => order.id == id).Select(order => order.vechicle).FirstOrDefault();
            // The model narrows the name lookups below, since the same service name, such as brake
            // pads, exists for more than one car model.
            int car_model = _context.Vehicle.Where(veh => veh.id == vechicle).Select(veh => veh.car_model).FirstOrDefault();
            var rows = new Dictionary<string, int>();
            // Grouping by service name turns repeated works into one row per service.
            var name_service = _context.Database.SqlQuery<string>($"SELECT SER.service FROM Services SER, Works WOR WHERE WOR.id_order = {id} AND WOR.id_service = SER.id GROUP BY SER.service").ToList();
            // The grouping matches the names query, so cost__service[i] is the cost of
            // name_service[i]. The cost arrives as a string and is converted when the row is
            // added.
            var cost__service = _context.Database.SqlQuery<string>($"SELECT SER.cost FROM Services SER, Works WOR WHERE WOR.id_order = {id} AND WOR.id_service = SER.id GROUP BY SER.service").ToList();
            for (int i = 0; i < name_service.Count; i++)
            {
                string temp = name_service[i];
                // A service with a null consumable becomes 0 here. With no matching consumable, cb
                // falls to 0, and the row is the service cost alone, as in the confirm test's 800
                // row.
                int cons_id = _context.Services.Where(serv => serv.service == temp && serv.car_model == car_model).Select(serv => serv.consumable).FirstOrDefault().GetValueOrDefault();
                int cb = _context.Consumables.Where(con => con.id == cons_id).Select(con => con.cost).FirstOrDefault();
                int service_id = _context.Services.Where(serv => serv.service == temp && serv.car_model == car_model).Select(serv => serv.id).FirstOrDefault();
                // This counts how often the service appears in the order. The count multiplies
                // only the consumable cost, never the service cost.
                int count_work = _context.Works.Where(wk => (wk.id_order == id) && (wk.id_service == service_id)).Count();
                // Dictionary.Add throws on a duplicate key, which the grouped names rule out.
                rows.Add(temp, Convert.ToInt32(cost__service[i]) + cb * count_work);
            }
            return rows;
        }

        /// <summary>OrderAddPage.SaveBotton_Click for model 1 (Vesta): oil twice and brake pads once, then fill_print_pagt.</summary>
        [Fact]
        public void OrderAddPage_SaveBotton_Click_stores_the_order_that_fill_print_pagt_prints()
        {
            var _context = DBEntities.GetContext();
            string unique = TestData.Unique();
            // The unique suffix keeps the phone, VIN, state and body numbers apart from earlier
            // runs' rows. The lookups below go by these values.
            string tb_phone_number = "8" + unique.Substring(1), tb_VIN = "XTA" + unique;
            int model = 1;
            // Model 1's distinct services must total 3200: oil 1500, pads 1000 and filter 700 by
            // the costs checked in this file. Any extra model 1 service would fail here first.
            Assert.Equal(3200, _context.Services.Distinct().Where(serv => serv.car_model == model).Sum(serv => serv.cost).Value);

            Client client = new Client() { surname = "Орлов", name = "Ян", patronymic = "Ильич", phone_number = tb_phone_number };
            _context.Client.Add(client);
            // The client is saved first so its id can be read back by phone number for the
            // vehicle.
            _context.SaveChanges();
            var vehicle = new Vehicle()
            {
                client = _context.Client.Where(cl => cl.phone_number == tb_phone_number).Select(cl => cl.id).FirstOrDefault(),
                car_model = model,
                state_number = "О" + unique,
                mileage = 12000,
                VIN = tb_VIN,
                body_number = "K" + unique,
            };
            _context.Vehicle.Add(vehicle);
            // The vehicle must be saved before the raw INSERT below looks it up by VIN.
            _context.SaveChanges();
            Random rnd = new Random();
            // rnd.Next(2, max) gives a worker id from 2 to max - 1. It always gives 2 when max is
            // 2 and throws ArgumentOutOfRangeException when max is below 2.
            int max = _context.Workers.Max(worker => worker.id);
            // The dates are written into the SQL text as yyyy-MM-dd HH:mm:ss literals, so
            // fractions of a second are dropped.
            _context.Database.ExecuteSqlCommand(string.Format(
                "INSERT INTO `Order` (vechicle, worker, `status`, repair_start_date, repair_completion_date, request_date, transfer_date) VALUES({0}, {1}, {2}, '{3:yyyy-MM-dd HH:mm:ss}', '{4:yyyy-MM-dd HH:mm:ss}', '{5:yyyy-MM-dd HH:mm:ss}', '{6:yyyy-MM-dd HH:mm:ss}')",
                _context.Vehicle.Where(veh => veh.VIN == tb_VIN).Select(veh => veh.id).FirstOrDefault(),
                rnd.Next(2, max),
                1,
                DateTime.Now,
                DateTime.Now,
                DateTime.Now,
                DateTime.Now));
            // Each tuple holds a service name, a consumable name and how many works to add.
            foreach (var row in new[] { Tuple.Create("Замена масла", "Масло моторное 5W-30", 2), Tuple.Create("Замена колодок", "Колодки тормозные", 1) })
            {
                int cons_id = _context.Consumables.Where(cons => cons.consumable == row.Item2).Select(cons => cons.id).FirstOrDefault();
                // Each insert attaches to the highest order id, the order just written. It uses
                // the model 1 service that matches both the name and the consumable.
                for (int i = 0; i < row.Item3; i++)
                    _context.Database.ExecuteSqlCommand($@"INSERT INTO Works (id_order, id_service) VALUES({_context.Order.Max(p => p.id)}, {_context.Services.Where(serv => serv.car_model == model && serv.service == row.Item1 && serv.consumable == cons_id).Select(serv => serv.id).Distinct().FirstOrDefault()})");
            }

            // The highest id is taken as the order this test inserted.
            int id = _context.Order.Select(orde => orde.id).Max();
            Assert.Equal(vehicle.id, _context.Order.Where(order => order.id == id).Select(order => order.vechicle).FirstOrDefault());
            Assert.Equal(1, _context.Order.Where(order => order.id == id).Select(order => order.status).FirstOrDefault());
            // request_date was written from DateTime.Now moments earlier, so it must fall within
            // the last five minutes.
            Assert.InRange(_context.Order.Where(order => order.id == id).Select(order => order.request_date).FirstOrDefault(), DateTime.Now.AddMinutes(-5), DateTime.Now);
            var rows = fill_print_pagt(id);
            // Oil gives 1500 + 5000 = 6500 and pads give 1000 + 1200 = 2200, which sum to 8700.
            Assert.Equal(new Dictionary<string, int> { { "Замена масла", 1500 + 2500 * 2 }, { "Замена колодок", 1000 + 1200 } }, rows);
            Assert.Equal(8700, rows.Values.Sum());
        }

        /// <summary>EditOrderPage on a Granta (model 2): btn_serach_Click's lookups, btn_Service_Click's lists, btn_Save_Click's rewrite of the order (brake pads twice) in a transaction with its worker, btn_del_Click's DELETEs.</summary>
        [Fact]
        public void EditOrderPage_finds_the_order_lists_its_services_saves_it_under_its_number_and_deletes_it()
        {
            var _context = DBEntities.GetContext();
            var own = TestData.Vehicle(2);
            // Worker 1 and status 1, with works on services 4, 4 and 5: three works over two
            // Granta services.
            int order_id = TestData.Order(own.id, 1, 1, DateTime.Now, DateTime.Now, 4, 4, 5).id;

            int vechicle_id = _context.Order.Where(order => order.id == order_id).Select(order => order.vechicle).FirstOrDefault();
            int client_id = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.client).FirstOrDefault().Value;
            Assert.Equal(own.client, client_id);
            int model_index = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.car_model).FirstOrDefault();
            // The brand combo box index is car_Brand - 1, so brand 1 maps to index 0.
            Assert.Equal(0, _context.Car_model.Where(model => model.id == model_index).Select(model => model.car_Brand).FirstOrDefault().Value - 1);
            object SelectedItem = _context.Car_model.Where(model => model.id == model_index).Select(model => model.car_Model).FirstOrDefault();
            Assert.Contains(SelectedItem, _context.Database.SqlQuery<string>($"SELECT car_model FROM Car_model WHERE car_brand = {1}").ToList());
            string model_name = Convert.ToString(SelectedItem);
            // Index 0 plus 1 gives brand 1 again. Name and brand together lead back to the
            // vehicle's own model id.
            Assert.Equal(model_index, _context.Car_model.Where(model => model.car_Model == model_name && model.car_Brand == 0 + 1).Select(model => model.id).FirstOrDefault());
            Assert.Equal(own.VIN, _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.VIN).FirstOrDefault());
            Assert.Equal(own.Client1.phone_number, _context.Client.Where(cl => cl.id == client_id).Select(cl => cl.phone_number).FirstOrDefault());

            List<int?> wk_list = _context.Works.Where(work => work.id_order == order_id).Select(work => work.id_service).ToList();
            List<int> services_ids = _context.Services.Where(serv => serv.car_model == model_index).Select(serv => (int)serv.id).ToList();
            // Filtering the model's service ids by the works keeps each id once, in service-table
            // order. The result is 4, 5 even though service 4 has two works.
            Assert.Equal(new[] { 4, 5 }, services_ids.Where(item => wk_list.Contains(item)));
            // wk_list keeps duplicates, so the count of three confirms service 4 appears twice.
            Assert.Equal(3, wk_list.Count);

            // The worker is read before the rewrite so the rewritten order keeps it.
            int worker_id = _context.Order.Where(order => order.id == order_id).Select(order => order.worker).FirstOrDefault().Value;
            // A rewrite that fails part-way leaves the stored order as it was.
            Assert.ThrowsAny<Exception>(() =>
            {
                // Both DELETEs run, then the INSERT for service 0 must throw. Commit is never
                // reached, and disposing the uncommitted transaction undoes the DELETEs.
                using (var transaction = _context.Database.BeginTransaction())
                {
                    _context.Database.ExecuteSqlCommand($"DELETE FROM `Works` WHERE id_order={order_id}");
                    _context.Database.ExecuteSqlCommand($"DELETE FROM `Order` WHERE id={order_id}");
                    _context.Database.ExecuteSqlCommand($"INSERT INTO Works (id_order, id_service) VALUES({order_id}, {0})");
                    transaction.Commit();
                }
            });
            // All three works survive the rolled-back rewrite.
            Assert.Equal(3, _context.Works.Where(work => work.id_order == order_id).Count());
            using (var transaction = _context.Database.BeginTransaction())
            {
                // The works are deleted before the order they point to. Re-inserting with the
                // explicit old id keeps the order number used to search for it.
                _context.Database.ExecuteSqlCommand($"DELETE FROM `Works` WHERE id_order={order_id}");
                _context.Database.ExecuteSqlCommand($"DELETE FROM `Order` WHERE id={order_id}");
                _context.Database.ExecuteSqlCommand($"INSERT INTO `Order` (id, vechicle, worker, `status`, repair_start_date, repair_completion_date, request_date, transfer_date) " +
                    $"VALUES({order_id}, {_context.Vehicle.Where(vehicle => vehicle.VIN == own.VIN).Select(vehicle => vehicle.id).FirstOrDefault()}, {worker_id}, {1}, '{DateTime.Now:yyyy-MM-dd HH:mm:ss}', '{DateTime.Now:yyyy-MM-dd HH:mm:ss}', '{DateTime.Now:yyyy-MM-dd HH:mm:ss}', '{DateTime.Now:yyyy-MM-dd HH:mm:ss}')");
                int cons_id = _context.Consumables.Where(cons => cons.consumable == "Колодки тормозные").Select(cons => cons.id).FirstOrDefault();
                // Two brake pad works make the bill 1000 + 1200 * 2 = 3400.
                for (int i = 0; i < 2; i++)
                    _context.Database.ExecuteSqlCommand($"INSERT INTO Works (id_order, id_service) VALUES({order_id}, {_context.Services.Where(serv => serv.car_model == model_index && serv.service == "Замена колодок" && serv.consumable == cons_id).Select(serv => serv.id).Distinct().FirstOrDefault()})");
                // Without Commit, disposing the transaction at the end of the using block would
                // undo the whole rewrite.
                transaction.Commit();
            }
            // The worker read before the rewrite, 1, is still set.
            Assert.Equal(1, _context.Order.Where(order => order.id == order_id).Select(order => order.worker).FirstOrDefault());
            Assert.Equal(new Dictionary<string, int> { { "Замена колодок", 1000 + 1200 * 2 } }, fill_print_pagt(order_id));

            // The deletions run outside any transaction. The two queries below confirm that no
            // order or work with this id remains.
            _context.Database.ExecuteSqlCommand($"DELETE FROM `Works` WHERE id_order={order_id}");
            _context.Database.ExecuteSqlCommand($"DELETE FROM `Order` WHERE id={order_id}");
            // SqlQuery is used only to see that no rows come back.
            Assert.Empty(_context.Database.SqlQuery<string>("SELECT id FROM `Order` WHERE id = {0}", order_id).ToList());
            Assert.Empty(_context.Database.SqlQuery<string>("SELECT id FROM Works WHERE id_order = {0}", order_id).ToList());
        }

        /// <summary>car_model_id (OrderAddPage, EditOrderPage) for a first-brand model added after another brand's, and the Works service of a row whose consumable two of its services share.</summary>
        [Fact]
        public void car_model_id_and_the_Works_service_follow_the_chosen_model_and_row()
        {
            var _context = DBEntities.GetContext();
            string unique = TestData.Unique();
            // A model of another brand is added before the chosen one. The lookup by name and
            // brand 1 must still return the chosen model's id.
            _context.Car_model.Add(new Car_model { car_Brand = TestData.Brand().id, car_Model = "Другая" + unique });
            _context.SaveChanges();
            var chosen = new Car_model { car_Brand = 1, car_Model = "Модель" + unique };
            _context.Car_model.Add(chosen);
            _context.SaveChanges();
            object SelectedItem = "Модель" + unique;
            Assert.Contains(SelectedItem, _context.Database.SqlQuery<string>($"SELECT car_model FROM Car_model WHERE car_brand = {0 + 1}").ToList());
            string model_name = Convert.ToString(SelectedItem);
            // The brand is given as the combo box index 0 plus 1, the same way the pages compute
            // it.
            int car_model_id = _context.Car_model.Where(model => model.car_Model == model_name && model.car_Brand == 0 + 1).Select(model => model.id).FirstOrDefault();
            Assert.Equal(chosen.id, car_model_id);

            // Both services share model and consumable 1, so only the name tells them apart. The
            // lookup for the second must return second.id, not first.id.
            var first = new Services { service = "Первая" + unique, consumable = 1, cost = 100, car_model = car_model_id };
            var second = new Services { service = "Вторая" + unique, consumable = 1, cost = 200, car_model = car_model_id };
            _context.Services.Add(first);
            _context.Services.Add(second);
            _context.SaveChanges();
            // The row's service name is held as an object and turned back into text with ToString
            // inside the query.
            object Content = second.service;
            int cons_id = 1;
            Assert.Equal(second.id, _context.Services.Where(serv => serv.car_model == car_model_id && serv.service == Content.ToString() && serv.consumable == cons_id).Select(serv => serv.id).Distinct().FirstOrDefault());
        }

        /// <summary>ConfirmOrderPage.btn_serach_Click: status 1 shows client, car and works; another status is not ready; an unknown number is not found.</summary>
        [Fact]
        public void ConfirmOrderPage_btn_serach_Click_shows_only_orders_with_status_1()
        {
            var _context = DBEntities.GetContext();
            var own = TestData.Vehicle(1);
            // Services 2, 3 and 3 give a filter once and brake pads twice on a Vesta.
            int id = TestData.Order(own.id, 2, 1, DateTime.Now, DateTime.Now, 2, 3, 3).id;

            int status = _context.Order.Where(order => order.id == id).Select(order => order.status).FirstOrDefault();
            Assert.NotNull(_context.Order.Where(order => order.id == id).FirstOrDefault());
            Assert.Equal(1, status);
            int vechicle_id = _context.Order.Where(order => order.id == id).Select(order => order.vechicle).FirstOrDefault();
            int CarModel = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.car_model).FirstOrDefault();
            Assert.Equal("Vesta", _context.Car_model.Where(model => model.id == CarModel).Select(model => model.car_Model).FirstOrDefault());
            int CarBrand = _context.Car_model.Where(model => model.id == CarModel).Select(model => model.car_Brand).FirstOrDefault().Value;
            Assert.Equal("Lada", _context.Car_brand.Where(brand => brand.id == CarBrand).Select(brand => brand.car_brand).FirstOrDefault());
            Assert.Equal(own.state_number, _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.state_number).FirstOrDefault());
            int client_id = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.client).FirstOrDefault().Value;
            Assert.Equal(own.Client1.surname, _context.Client.Where(cl => cl.id == client_id).Select(cl => cl.surname).FirstOrDefault());
            var rows = fill_print_pagt(id);
            // The filter gives 700 + 500 = 1200 and the pads give 1000 + 2400 = 3400, 4600 in all.
            Assert.Equal(new Dictionary<string, int> { { "Замена фильтра", 700 + 500 }, { "Замена колодок", 1000 + 1200 * 2 } }, rows);
            Assert.Equal(4600, rows.Values.Sum());
            // A service with no consumable prints its own cost alone.
            var bare = new Services { service = "Диагностика" + TestData.Unique(), cost = 800, car_model = 3 };
            _context.Services.Add(bare);
            _context.SaveChanges();
            // The order is made on a model 3 vehicle to match the service's car_model, which the
            // name lookup filters by.
            Assert.Equal(new Dictionary<string, int> { { bare.service, 800 } }, fill_print_pagt(TestData.Order(TestData.Vehicle(3).id, 2, 1, DateTime.Now, DateTime.Now, bare.id).id));

            // An order with status 2 exists but must not pass as ready.
            int other = TestData.Order(own.id, 2, 2, DateTime.Now, DateTime.Now, 1).id;
            Assert.NotNull(_context.Order.Where(order => order.id == other).FirstOrDefault());
            Assert.Equal(2, _context.Order.Where(order => order.id == other).Select(order => order.status).FirstOrDefault());

            // Adding 1000 to the highest id gives a number no order has yet.
            int unknown = _context.Order.Select(orde => orde.id).Max() + 1000;
            Assert.Null(_context.Order.Where(order => order.id == unknown).FirstOrDefault());
            // With no row, FirstOrDefault on the int status returns 0, not null. Only the null
            // check above tells an unknown order apart.
            Assert.Equal(0, _context.Order.Where(order => order.id == unknown).Select(order => order.status).FirstOrDefault());
        }
    }
}
