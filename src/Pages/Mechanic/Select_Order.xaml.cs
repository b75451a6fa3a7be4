/*
 * Fills a mechanic's view of the latest order of worker 2, with one check box per service labelled
 * with its consumable, and chips for the car's model, brand, state number and mileage. It runs the
 * same queries as the ChangeOrder constructor but writes to itemsContol and to the chips without
 * the 1 suffix.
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
    /// Логика взаимодействия для Select_Order.xaml
    /// </summary>
    public partial class Select_Order : Page
    {
        private DBEntities _context = DBEntities.GetContext();
        public Select_Order()
        {
            InitializeComponent();
            try
            {
                // Both lists come from the order with the largest id for worker 2, grouped by
                // service, and index j below pairs them by position.
                List<string> services = _context.Database.SqlQuery<String>($"SELECT s.service FROM Works w, `Order` o, Services s, Workers v, Consumables con WHERE w.id_order = (SELECT Max(id) FROM `Order` WHERE worker = 2) AND s.id = w.id_service AND s.consumable = con.id GROUP BY s.service").ToList();
                List<string> consumables = _context.Database.SqlQuery<String>($"SELECT con.consumable FROM Works w, `Order` o, Services s, Workers v, Consumables con WHERE w.id_order = (SELECT Max(id) FROM `Order` WHERE worker = 2) AND s.id = w.id_service AND s.consumable = con.id GROUP BY s.service").ToList();
                for (int j = 0; j < services.Count; j++)
                {
                    CheckBox check_box = new CheckBox()
                    {
                        Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 197, 231, 243)),
                        Name = $"check_box_{j}",
                    };
                    check_box.Content = $"{services[j]} ({consumables[j]})";
                    itemsContol.Items.Add(check_box);
                }
                // Convert.ToInt32 turns a null result, when worker 2 has no order, into vehicle id
                // 0.
                int vechicle_id = Convert.ToInt32(_context.Database.SqlQuery<String>($"SELECT vechicle FROM `Order` WHERE id = (SELECT Max(id) FROM `Order` WHERE worker = {2})").FirstOrDefault());
                int CarModel = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.car_model).FirstOrDefault();
                CarModelChip.Content = _context.Car_model.Where(model => model.id == CarModel).Select(model => model.car_Model).FirstOrDefault();
                // With no brand on the model, or no model found, Value throws and the catch shows
                // the message, leaving the model chip already set.
                int CarBrand = _context.Car_model.Where(model => model.id == CarModel).Select(model => model.car_Brand).FirstOrDefault().Value;
                CarBrandChip.Content = _context.Car_brand.Where(brand => brand.id == CarBrand).Select(brand => brand.car_brand).FirstOrDefault();
                CarStateNumberChip.Content = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.state_number).FirstOrDefault();
                CarMileageChip.Content = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.mileage).FirstOrDefault();
            }
            catch (Exception er)
            {
                // Any exception from the loading above is shown to the user instead of stopping
                // the page from opening.
                MessageBox.Show(er.Message);
            }
        }

        /// <summary>
        /// The body is empty, so a selection change on this page changes nothing shown.
        /// </summary>
        private void cb_car_number_sc(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
