/*
 * Shows the services of a repair order as check boxes, each labelled with its consumable, beside
 * chips for the car's model, brand, state number and mileage. The constructor loads the latest
 * order of worker 2 and fills the state-number combo box with every vehicle. Picking a number
 * there reloads the check boxes and chips from that vehicle's latest order. Both paths use the
 * same context field and build the check boxes from two raw SQL lists paired by position.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace WpfApp1.Pages.Mechanic
{
    /// <summary>
    /// Логика взаимодействия для ChangeOrder.xaml
    /// </summary>
    public partial class ChangeOrder : Page
    {
        /// <summary>
        /// The context from DBEntities.GetContext serves both the raw SQL queries and the LINQ
        /// lookups on this page.
        /// </summary>
        private DBEntities _context = DBEntities.GetContext();
        public ChangeOrder()
        {
            InitializeComponent();
            try
            {
                cb_car_number.ItemsSource = _context.Database.SqlQuery<String>("SELECT state_number FROM Vehicle").ToList();
                // Grouping by s.service gives one row per service of the order, so the services
                // and consumables lists have the same length, and the joined Order and Workers
                // tables add no filter.
                List<string> services = _context.Database.SqlQuery<String>($"SELECT s.service FROM Works w, `Order` o, Services s, Workers v, Consumables con WHERE w.id_order = (SELECT Max(id) FROM `Order` WHERE worker = 2) AND s.id = w.id_service AND s.consumable = con.id GROUP BY s.service").ToList();
                List<string> consumables = _context.Database.SqlQuery<String>($"SELECT con.consumable FROM Works w, `Order` o, Services s, Workers v, Consumables con WHERE w.id_order = (SELECT Max(id) FROM `Order` WHERE worker = 2) AND s.id = w.id_service AND s.consumable = con.id GROUP BY s.service").ToList();
                // Index j pairs the two lists, relying on both grouped queries returning their
                // rows in the same order; a service S with consumable C at j = 0 becomes
                // check_box_0 with the content "S (C)".
                for (int j = 0; j < services.Count; j++)
                {
                    CheckBox check_box = new CheckBox()
                    {
                        Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 197, 231, 243)),
                        Name = $"check_box_{j}",
                    };
                    check_box.Content = $"{services[j]} ({consumables[j]})";
                    itemsContol1.Items.Add(check_box);
                }
                // Reads the car of the same latest order as the lists above, as Select_Order does.
                int vechicle_id = Convert.ToInt32(_context.Database.SqlQuery<String>($"SELECT vechicle FROM `Order` WHERE id = (SELECT Max(id) FROM `Order` WHERE worker = {2})").FirstOrDefault());
                int CarModel = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.car_model).FirstOrDefault();
                CarModelChip1.Content = _context.Car_model.Where(model => model.id == CarModel).Select(model => model.car_Model).FirstOrDefault();
                // Value throws when the model has no brand or no model row is found, which sends
                // control to the catch below.
                int CarBrand = _context.Car_model.Where(model => model.id == CarModel).Select(model => model.car_Brand).FirstOrDefault().Value;
                CarBrandChip1.Content = _context.Car_brand.Where(brand => brand.id == CarBrand).Select(brand => brand.car_brand).FirstOrDefault();
                CarStateNumberChip1.Content = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.state_number).FirstOrDefault();
                CarMileageChip1.Content = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.mileage).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // A failure at any step ends the loading here with its message, and the controls
                // keep whatever the earlier steps set.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs when the combo box selection changes and has no try block, so a failing query, or a
        /// null SelectedItem at the ToString call, propagates out of the handler.
        /// </summary>
        private void cb_car_number_sc(object sender, RoutedEventArgs e)
        {
            // A state number with no matching vehicle gives id 0 through FirstOrDefault.
            int vechicle_id = _context.Vehicle.Where(veh => veh.state_number == cb_car_number.SelectedItem.ToString()).Select(veh => veh.id).FirstOrDefault();
            // The subquery takes the latest order of the vehicle, as the constructor does for
            // worker 2.
            List<string> services = _context.Database.SqlQuery<String>("SELECT s.service FROM Works w, `Order` o, Services s, Workers v, Consumables con WHERE w.id_order = (SELECT Max(id) FROM `Order` WHERE vechicle = {0}) AND s.id = w.id_service AND s.consumable = con.id GROUP BY s.service", vechicle_id).ToList();
            List<string> consumables = _context.Database.SqlQuery<String>("SELECT con.consumable FROM Works w, `Order` o, Services s, Workers v, Consumables con WHERE w.id_order = (SELECT Max(id) FROM `Order` WHERE vechicle = {0}) AND s.id = w.id_service AND s.consumable = con.id GROUP BY s.service", vechicle_id).ToList();
            // Clearing first removes the previous vehicle's boxes, and the new boxes are numbered
            // again from check_box_0.
            itemsContol1.Items.Clear();
            for (int j = 0; j < services.Count; j++)
            {
                CheckBox check_box = new CheckBox()
                {
                    Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 197, 231, 243)),
                    Name = $"check_box_{j}",
                };
                check_box.Content = $"{services[j]} ({consumables[j]})";
                itemsContol1.Items.Add(check_box);
            }
            // A missing vehicle yields model 0 here, and the model and brand chips then get null
            // content.
            int CarModel = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.car_model).FirstOrDefault();
            CarModelChip1.Content = _context.Car_model.Where(model => model.id == CarModel).Select(model => model.car_Model).FirstOrDefault();
            // A model without a brand gives brand 0, so the brand chip stays empty.
            int CarBrand = _context.Car_model.Where(model => model.id == CarModel).Select(model => model.car_Brand).FirstOrDefault().GetValueOrDefault();
            CarBrandChip1.Content = _context.Car_brand.Where(brand => brand.id == CarBrand).Select(brand => brand.car_brand).FirstOrDefault();
            // The state number is read back from the vehicle row rather than taken from the combo
            // box.
            CarStateNumberChip1.Content = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.state_number).FirstOrDefault();
            CarMileageChip1.Content = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.mileage).FirstOrDefault();
        }
    }
}
