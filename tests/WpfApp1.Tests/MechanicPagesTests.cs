/*
 * Checks the mechanic pages' order lookups. Each test first creates a vehicle and orders with the
 * shared test data helpers, whose trailing arguments become the order's works by service id. It
 * then runs the pages' raw SQL for the newest order, pairs the service and consumable lists by
 * index, and follows the vehicle to its model and brand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace WpfApp1.Tests
{
    public class MechanicPagesTests
    {
        /// <summary>Select_Order and ChangeOrder: the latest order of worker 2, its services with their consumables and its car.</summary>
        [Fact]
        public void Select_Order_shows_the_latest_order_of_worker_2_and_its_car()
        {
            var _context = DBEntities.GetContext();
            var own = TestData.Vehicle(3);
            // Services 7, 7 and 9 make three works over two distinct services. Created last, this
            // order should have the highest id for worker 2.
            TestData.Order(own.id, 2, 1, DateTime.Now, DateTime.Now, 7, 7, 9);

            // The subquery picks worker 2's highest order id. Grouping by s.service collapses the
            // repeated service and the cross-joined tables to one row per service.
            List<string> services = _context.Database.SqlQuery<String>($"SELECT s.service FROM Works w, `Order` o, Services s, Workers v, Consumables con WHERE w.id_order = (SELECT Max(id) FROM `Order` WHERE worker = 2) AND s.id = w.id_service AND s.consumable = con.id GROUP BY s.service").ToList();
            // This uses the same joins and grouping as the services query, so the j-th consumable
            // row belongs to the j-th service.
            List<string> consumables = _context.Database.SqlQuery<String>($"SELECT con.consumable FROM Works w, `Order` o, Services s, Workers v, Consumables con WHERE w.id_order = (SELECT Max(id) FROM `Order` WHERE worker = 2) AND s.id = w.id_service AND s.consumable = con.id GROUP BY s.service").ToList();
            // Sorting keeps the assertion independent of the row order the database returns.
            var shown = services.Select((service, j) => $"{service} ({consumables[j]})").OrderBy(s => s);
            Assert.Equal(new[] { "Замена колодок (Колодки тормозные)", "Замена масла (Масло моторное 5W-30)" }, shown);

            // The vehicle id comes back through a string query and Convert.ToInt32, which maps a
            // null string to 0.
            int vechicle_id = Convert.ToInt32(_context.Database.SqlQuery<String>($"SELECT vechicle FROM `Order` WHERE id = (SELECT Max(id) FROM `Order` WHERE worker = {2})").FirstOrDefault());
            int CarModel = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.car_model).FirstOrDefault();
            Assert.Equal("Niva", _context.Car_model.Where(model => model.id == CarModel).Select(model => model.car_Model).FirstOrDefault());
            // car_Brand is nullable, so .Value throws InvalidOperationException when the model has
            // no brand.
            int CarBrand = _context.Car_model.Where(model => model.id == CarModel).Select(model => model.car_Brand).FirstOrDefault().Value;
            Assert.Equal("Lada", _context.Car_brand.Where(brand => brand.id == CarBrand).Select(brand => brand.car_brand).FirstOrDefault());
            Assert.Equal(own.state_number, _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.state_number).FirstOrDefault());
            Assert.Equal(1000, _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.mileage).FirstOrDefault());
        }

        /// <summary>ChangeOrder.cb_car_number_sc for a chosen state number: the services of the car's latest order.</summary>
        [Fact]
        public void ChangeOrder_cb_car_number_sc_lists_the_services_of_the_chosen_car()
        {
            var _context = DBEntities.GetContext();
            var own = TestData.Vehicle(2);
            // The second order on the same car gets the higher id. The page must therefore show
            // its service 5, not the earlier order's service 6.
            TestData.Order(own.id, 2, 1, DateTime.Now, DateTime.Now, 6);
            TestData.Order(own.id, 2, 1, DateTime.Now, DateTime.Now, 5);
            Assert.Contains(own.state_number, _context.Database.SqlQuery<String>("SELECT state_number FROM Vehicle").ToList());

            string SelectedItem = own.state_number;
            int vechicle_id = _context.Vehicle.Where(veh => veh.state_number == SelectedItem).Select(veh => veh.id).FirstOrDefault();
            // Here the vehicle id is passed as an argument for the {0} placeholder rather than
            // written into the SQL text.
            List<string> services = _context.Database.SqlQuery<String>("SELECT s.service FROM Works w, `Order` o, Services s, Workers v, Consumables con WHERE w.id_order = (SELECT Max(id) FROM `Order` WHERE vechicle = {0}) AND s.id = w.id_service AND s.consumable = con.id GROUP BY s.service", vechicle_id).ToList();
            List<string> consumables = _context.Database.SqlQuery<String>("SELECT con.consumable FROM Works w, `Order` o, Services s, Workers v, Consumables con WHERE w.id_order = (SELECT Max(id) FROM `Order` WHERE vechicle = {0}) AND s.id = w.id_service AND s.consumable = con.id GROUP BY s.service", vechicle_id).ToList();
            Assert.Equal(new[] { "Замена фильтра" }, services);
            Assert.Equal(new[] { "Фильтр масляный" }, consumables);
            int CarModel = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.car_model).FirstOrDefault();
            Assert.Equal("Granta", _context.Car_model.Where(model => model.id == CarModel).Select(model => model.car_Model).FirstOrDefault());
        }
    }
}
