using System;
using Xunit;

// Every test works on the one context of DBEntities.GetContext(), as the pages do.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WpfApp1.Tests
{
    /// <summary>Rows of a test's own, with values no other test uses.</summary>
    internal static class TestData
    {
        private static int counter;

        public static string Unique()
        {
            return (DateTime.Now.Ticks % 10000000000).ToString("D10") + (counter++ % 10);
        }

        /// <summary>A car brand with a name of its own.</summary>
        public static Car_brand Brand()
        {
            var _context = DBEntities.GetContext();
            var brand = new Car_brand { car_brand = "Brand" + Unique() };
            _context.Car_brand.Add(brand);
            _context.SaveChanges();
            return brand;
        }

        /// <summary>A client with a vehicle of the given model.</summary>
        public static Vehicle Vehicle(int car_model)
        {
            var _context = DBEntities.GetContext();
            string unique = Unique();
            var client = new Client { surname = "Клиент" + unique, name = "Тест", patronymic = "Тестович", phone_number = "8" + unique.Substring(1) };
            _context.Client.Add(client);
            _context.SaveChanges();
            var vehicle = new Vehicle { client = client.id, car_model = car_model, state_number = "Т" + unique, mileage = 1000, VIN = "VIN" + unique, body_number = "B" + unique };
            _context.Vehicle.Add(vehicle);
            _context.SaveChanges();
            return vehicle;
        }

        /// <summary>An order with one Works row for each service id given.</summary>
        public static Order Order(int vechicle, int worker, int status, DateTime request_date, DateTime transfer_date, params int[] services)
        {
            var _context = DBEntities.GetContext();
            var order = new Order { vechicle = vechicle, worker = worker, status = status, repair_start_date = request_date, repair_completion_date = transfer_date, request_date = request_date, transfer_date = transfer_date };
            _context.Order.Add(order);
            _context.SaveChanges();
            foreach (int service in services)
                _context.Works.Add(new Work { id_order = order.id, id_service = service });
            _context.SaveChanges();
            return order;
        }
    }
}
