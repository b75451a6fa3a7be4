/*
 * Checks the mechanics' order report. A helper rebuilds the search page's SQL text for a set of
 * checked worker names, and the test runs both that SQL and the report's LINQ filter. Its orders
 * sit in a far-future date range so that only they can match.
 */
using System;
using System.Linq;
using Xunit;

namespace WpfApp1.Tests
{
    public class ReportsOrderTests
    {
        /// <summary>Serch_btn_Click's query, built as the page builds it for the checked mechanics (names as its check boxes show them).</summary>
        private static string Serch_btn_Click_query(DateTime From, DateTime To, params string[] checkedWorkers)
        {
            var _context = DBEntities.GetContext();
            // Each bound is the chosen date plus the current time of day, cut to whole seconds; at
            // 14:30:15, From 1 May becomes 1 May 14:30:15. request_date must be after the shifted
            // From and transfer_date before the shifted To.
            var query = "SELECT * FROM `Order` a, `Vehicle` b, `Workers` c, `Status` d WHERE (a.vechicle = b.id AND a.`status` = d.id AND c.id = a.worker AND request_date > '" + From.AddSeconds(DateTime.Now.TimeOfDay.TotalSeconds).ToString("yyyy-MM-dd HH:mm:ss") + "' AND '" + To.AddSeconds(DateTime.Now.TimeOfDay.TotalSeconds).ToString("yyyy-MM-dd HH:mm:ss") + "' > transfer_date AND c.id = ";
            for (int i = 0; i < checkedWorkers.Length; i++)
            {
                // A checked name splits on spaces into surname, name and patronymic. Fewer than
                // three parts makes ListString[2] throw IndexOutOfRangeException.
                var ListString = checkedWorkers[i].Split(' ');
                string surname = ListString[0];
                string name = ListString[1];
                string patr = ListString[2];
                if (i == 0)
                {
                    // The first worker's id completes the opening clause. An unmatched name
                    // appends 0, the default id from FirstOrDefault.
                    query += _context.Workers.Where(worker => worker.surname == surname && worker.name == name && worker.patronymic == patr).Select(worker => worker.id).FirstOrDefault();
                }
                else
                {
                    // Each further worker closes the previous clause and opens an OR clause with
                    // the same joins and date bounds and its own id.
                    query += ") OR (a.vechicle = b.id AND a.`status` = d.id AND c.id = a.worker AND request_date > '" + From.AddSeconds(DateTime.Now.TimeOfDay.TotalSeconds).ToString("yyyy-MM-dd HH:mm:ss") + "' AND '" + To.AddSeconds(DateTime.Now.TimeOfDay.TotalSeconds).ToString("yyyy-MM-dd HH:mm:ss") + "' > transfer_date AND c.id = " + _context.Workers.Where(worker => worker.surname == surname && worker.name == name && worker.patronymic == patr).Select(worker => worker.id).FirstOrDefault();
                }
            }
            // The final parenthesis closes the last clause, so two workers give (… c.id = A) OR (…
            // c.id = B).
            return query + ")";
        }

        [Fact]
        public void Serch_btn_Click_and_report_generate_find_the_mechanics_orders_in_the_range()
        {
            var _context = DBEntities.GetContext();
            var workers = _context.Workers.Select(worker => worker.surname + " " + worker.name + " " + worker.patronymic).ToList();
            Assert.Contains("Петров Пётр Петрович", workers);
            // A range of its own, far from every other order; the page adds the time of day to both bounds.
            int year = 2040 + DateTime.Now.Second;
            DateTime From = new DateTime(year, 5, 1), To = new DateTime(year, 5, 10);
            var own = TestData.Vehicle(1);
            // This order was requested on 3 May and transferred on 5 May. Whatever the time of
            // day, the shifted bounds stay between 1 May and just before 11 May, so it lies
            // inside.
            int mechanic = TestData.Order(own.id, 2, 1, new DateTime(year, 5, 3, 10, 0, 0), new DateTime(year, 5, 5, 12, 0, 0), 1).id;
            // This order has worker 3, status 2 and dates inside the range. It appears only when
            // the second name is checked.
            int manager = TestData.Order(own.id, 3, 2, new DateTime(year, 5, 4, 10, 0, 0), new DateTime(year, 5, 6, 12, 0, 0), 2).id;
            // This order was transferred on 20 May, after To, so neither query may return it.
            TestData.Order(own.id, 2, 1, new DateTime(year, 5, 3, 10, 0, 0), new DateTime(year, 5, 20, 12, 0, 0), 1);

            var one = _context.Order.SqlQuery(Serch_btn_Click_query(From, To, "Петров Пётр Петрович")).ToList();
            Assert.Equal(new[] { mechanic }, one.Select(o => o.id));
            Assert.Equal(1, one[0].status);
            var two = _context.Order.SqlQuery(Serch_btn_Click_query(From, To, "Петров Пётр Петрович", "Сидорова Анна Сергеевна")).ToList();
            // Sorting is needed because the OR query returns rows in no set order.
            Assert.Equal(new[] { mechanic, manager }, two.Select(o => o.id).OrderBy(o => o));

            int id = _context.Workers.Where(wrk => wrk.surname == "Петров" && wrk.name == "Пётр" && wrk.patronymic == "Петрович").Select(wrk => wrk.id).FirstOrDefault();
            // The report filter uses the bare dates, with no time of day and the same strict
            // bounds, and still finds only the mechanic's order.
            var repair_order = _context.Order.Where(order => order.worker == id && order.request_date > From && order.transfer_date < To).Select(order => order.id).ToList();
            Assert.Equal(new[] { mechanic }, repair_order);
            // The first date given to the order helper also comes back as repair_start_date.
            Assert.Equal(new DateTime(year, 5, 3, 10, 0, 0), _context.Order.Where(order => order.id == mechanic).Select(order => order.repair_start_date).FirstOrDefault());
        }
    }
}
