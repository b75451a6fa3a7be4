using System;
using System.Linq;
using Xunit;

namespace WpfApp1.Tests
{
    /// <summary>The rules and error paths the pages' lookups rest on.</summary>
    public class RulesTests
    {
        /// <summary>An unmatched lookup gives the default value; Value on a missing nullable throws into the page's catch.</summary>
        [Fact]
        public void Unmatched_lookups_give_defaults_and_Value_throws()
        {
            var _context = DBEntities.GetContext();
            string plate = "none" + TestData.Unique();
            int vechicle_id = _context.Vehicle.Where(veh => veh.state_number == plate).Select(veh => veh.id).FirstOrDefault();
            Assert.Equal(0, vechicle_id);
            Assert.Null(_context.Car_model.Where(model => model.id == 0).Select(model => model.car_Model).FirstOrDefault());
            Assert.Throws<InvalidOperationException>(() => _context.Car_model.Where(model => model.id == 0).Select(model => model.car_Brand).FirstOrDefault().Value);
        }

        /// <summary>The name lists join the parts with spaces; a missing part is an empty string, not a missing name.</summary>
        [Fact]
        public void Name_concatenation_treats_a_missing_part_as_empty()
        {
            var _context = DBEntities.GetContext();
            string surname = "Безымянный" + TestData.Unique();
            _context.Workers.Add(new Workers { surname = surname, patronymic = "Отчество" });
            _context.SaveChanges();

            var ListWorkers = _context.Workers.Select(worker => worker.surname + " " + worker.name + " " + worker.patronymic).ToList();
            Assert.Contains(surname + "  Отчество", ListWorkers);
        }

        /// <summary>EditDataBasePage's delete of a row that others refer to fails, and the row stays.</summary>
        [Fact]
        public void Deleting_a_referenced_row_fails_and_keeps_it()
        {
            var _context = DBEntities.GetContext();
            Assert.ThrowsAny<Exception>(() => _context.Car_brand.SqlQuery($"DELETE FROM {"Car_brand"} WHERE id={1}").First());
            Assert.Equal(new[] { "Lada" }, _context.Database.SqlQuery<string>("SELECT car_brand FROM Car_brand WHERE id = {0}", 1).ToList());
        }
    }
}
