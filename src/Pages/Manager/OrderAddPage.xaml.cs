/*
 * Lets a manager enter a client and car, pick services with consumables and counts, save them as a
 * new order, and print an acceptance-transfer act as a PDF. The brand combo fills the model combo;
 * the model fills the service grid; the grid's select button toggles names in list_service; and
 * the consumables button turns that list into one row of controls per service. Saving writes
 * Client, Vehicle, Order and Works rows in that order, each later insert looking up the id of the
 * one before, then sets can_print. Printing needs that flag and re-reads the newest order for its
 * cost table, with summa carrying the total from fill_print_pagt to pdf_generate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.Rendering;
using System.Diagnostics;
using MaterialDesignThemes.Wpf;
using Orientation = System.Windows.Controls.Orientation;
using Style = System.Windows.Style;

namespace WpfApp1.Pages.Manager
{
    /// <summary>
    /// Логика взаимодействия для OrderAddPage.xaml
    /// </summary>
    public partial class OrderAddPage : Page
    {
        /// <summary>
        /// One line of the printed work table; fill_print_pagt sets every field and pdf_generate
        /// reads all of them except number.
        /// </summary>
        public class result_of_work
        {
            public int number { get; set; }
            public string service { get; set; }
            public int cost_service { get; set; }
            public string consumable { get; set; }
            /// <summary>
            /// How many Works rows the newest order has for this service; this same count
            /// multiplies the consumable price.
            /// </summary>
            public int consumable_count { get; set; }
            public int cost_consumable { get; set; }
            /// <summary>
            /// cost_service plus cost_consumable times consumable_count, so the service price is
            /// counted once while the consumable grows with the count.
            /// </summary>
            public int cost_final { get; set; }
        }
        
        /// <summary>
        /// Sum of every cost_final from the last fill_print_pagt call; pdf_generate calls that
        /// method just before it prints this value as the total.
        /// </summary>
        int summa;
        /// <summary>
        /// Set to true only after SaveBotton_Click writes an order, and nothing on this page sets
        /// it back, so after one save every later print is allowed.
        /// </summary>
        bool can_print;
        /// <summary>
        /// Shared context from DBEntities.GetContext; every query, raw SQL command and insert on
        /// this page goes through it.
        /// </summary>
        DBEntities _context = DBEntities.GetContext();
        /// <summary>
        /// Service names toggled on from the grid, in the order they were picked;
        /// btn_consumbles_Click builds one row per entry in this order.
        /// </summary>
        List<string> list_service = new List<string>();
        List<int> list_int = new List<int>();
        /// <summary>
        /// Id of the model chosen in Car_model_cb. The list holds only the chosen brand's models,
        /// so the model is found by its name within that brand.
        /// </summary>
        int car_model_id
        {
            get
            {
                // The getter runs its query on every read, so each use sees the current combo
                // selections; when no model matches, FirstOrDefault gives 0.
                string model_name = Convert.ToString(Car_model_cb.SelectedItem);
                // The brand id is the brand combo's position plus one: the brand at position 0 is
                // looked up as id 1, the third brand as id 3.
                return _context.Car_model.Where(model => model.car_Model == model_name && model.car_Brand == Car_brand_cb.SelectedIndex + 1).Select(model => model.id).FirstOrDefault();
            }
        }

        public OrderAddPage()
        {
            InitializeComponent();
            // Brand names come back in the query's row order, and both
            // Car_brand_cb_SelectionChanged and car_model_id turn a selected position back into an
            // id by adding one, so this order is what links a name to its id.
            var fill_brand = _context.Database.SqlQuery<string>($"SELECT car_brand FROM Car_brand").ToList();
            Car_brand_cb.ItemsSource = fill_brand;
        }

        /// <summary>
        /// Builds the printed service lines for the order with the highest id, which right after a
        /// save is the order just inserted. Services come from that order's Works rows grouped by
        /// service name, and each line's count is how many Works rows the order has for that
        /// service. Also sets summa to the sum of all line totals as a side effect.
        /// </summary>
        public List<result_of_work> fill_print_pagt()
        {
            // Max over an empty sequence throws in LINQ, so at least one order must exist before
            // this runs.
            int id = _context.Order.Select(order => order.id).Max();
            int status = _context.Order.Where(order => order.id == id).Select(order => order.status).FirstOrDefault();
            int vechicle = _context.Order.Where(order => order.id == id).Select(order => order.vechicle).FirstOrDefault();
            // The car model is taken through the order's vehicle, not from the combo box, so the
            // printed prices belong to the saved order's car.
            int car_model = _context.Vehicle.Where(veh => veh.id == vechicle).Select(veh => veh.car_model).FirstOrDefault();
            var test = _context.Order.Where(order => order.id == id).FirstOrDefault();
            int sum = 0;
            List<result_of_work> list_res = new List<result_of_work>();
            // One name per distinct service in the order, however many Works rows it has.
            var name_service = _context.Database.SqlQuery<string>($"SELECT SER.service FROM Services SER, Works WOR WHERE WOR.id_order = {id} AND WOR.id_service = SER.id GROUP BY SER.service").ToList();
            // The loop pairs service_costs[i] with name_service[i], so both grouped queries must
            // return their groups in the same order. The costs are read as strings and parsed with
            // Convert.ToInt32 below.
            var service_costs = _context.Database.SqlQuery<string>($"SELECT SER.cost FROM Services SER, Works WOR WHERE WOR.id_order = {id} AND WOR.id_service = SER.id GROUP BY SER.service").ToList();


            for(int i = 0; i < name_service.Count; i++)
            {
                result_of_work result_model = new result_of_work();
                string temp = name_service[i];
                // Each service has one consumable, taken from its consumable column, for the
                // model of the order's car. ".Value" throws when that column is null, so every
                // service printed here needs a consumable set.
                int cons_id = _context.Services.Where(serv => serv.service == temp && serv.car_model == car_model).Select(serv => serv.consumable).FirstOrDefault().Value;
                // Unit price of the service's consumable; 0 when no consumable row has that id.
                int consumable_cost = _context.Consumables.Where(con => con.id == cons_id).Select(con => con.cost).FirstOrDefault();
                int service_id = _context.Services.Where(serv => serv.service == temp && serv.car_model == car_model).Select(serv => serv.id).FirstOrDefault();
                // A service added with a count of 3 on the consumables tab was saved as three
                // Works rows, so count_work is 3 here.
                int count_work = _context.Works.Where(wk => (wk.id_order == id) && (wk.id_service == service_id)).Count();
                string name_cons = _context.Consumables.Where(con => con.id == cons_id).Select(con => con.consumable).FirstOrDefault();
                result_model.number = i + 1;
                result_model.service = name_service[i];
                result_model.cost_service = Convert.ToInt32(service_costs[i]); 
                result_model.consumable = name_cons;
                result_model.cost_consumable = consumable_cost;
                result_model.consumable_count = count_work;
                // Example: service cost 500, consumable price 120 and 3 Works rows give 500 + 120
                // × 3 = 860.
                result_model.cost_final = Convert.ToInt32(service_costs[i]) + consumable_cost * count_work;
                sum += Convert.ToInt32(service_costs[i]) + consumable_cost * count_work;
                list_res.Add(result_model);
            }

            // pdf_generate reads this for the total line after calling this method.
            summa = sum;
            return list_res;
        }

        private void btn_client_Click(object sender, RoutedEventArgs e)
        {
            // Client, Services and Consumables act as tabs: each of the three buttons shows one
            // panel and hides the other two.
            Client.Visibility = Visibility.Visible;
            Services.Visibility = Visibility.Hidden;
            Consumables.Visibility = Visibility.Hidden;
        }

        private void btn_service_Click(object sender, RoutedEventArgs e)
        {
            Services.Visibility = Visibility.Visible;
            Consumables.Visibility = Visibility.Hidden;
            Client.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Rebuilds the consumables tab from list_service. Each service gets a horizontal row with
        /// its name, a combo of matching consumables, a unit price chip, and a count with plus and
        /// minus buttons. SaveBotton_Click and Print_Click read these rows back by child index. A
        /// failing query shows its message and leaves any rows built before it in place.
        /// </summary>
        private void btn_consumbles_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing first keeps repeated clicks from stacking duplicate rows; consumables
                // and counts chosen earlier are lost.
                if (items_control.Items.Count > 0)
                {
                    items_control.Items.Clear();
                }

                // The brand id is taken as the combo box position plus one. This holds only while
                // Car_brand rows come back in id order starting at 1.
                int sum = _context.Services.Distinct().Where(serv => serv.car_model == car_model_id).Sum(serv => serv.cost).Value;

                // When the chosen model has no services, the nullable Sum above is null and .Value
                // throws, so the catch shows a message before the tab is switched or any row is
                // built.
                Consumables.Visibility = Visibility.Visible;
                Services.Visibility = Visibility.Hidden;
                Client.Visibility = Visibility.Hidden;

                // Shared style for the round plus and minus buttons; FindResource throws if the
                // key cannot be found from this page.
                Style style = this.FindResource("MaterialDesignFloatingActionMiniLightButton") as Style;

                for (int i = 0; i < list_service.Count; i++)
                {
                    var test = _context.Services.SqlQuery("SELECT * FROM Services a, Consumables b WHERE a.consumable = b.id AND a.service = @p0", list_service[i]).ToList();


                    // Outer row. Its children are added at the end in a fixed order: sp1 holds the
                    // service chip, sp2 the consumable combo, sp3 the price chip, and sp4 the plus
                    // button, count chip and minus button. Save and print read them as Children[0]
                    // to Children[3], so this order must stay as it is.
                    StackPanel stack_panel = new StackPanel();
                    stack_panel.Height = 50;
                    stack_panel.Width = 702;
                    stack_panel.Margin = new Thickness(10, 10, 10, 10);
                    stack_panel.Orientation = Orientation.Horizontal;
                    // Each name carries the row index, so no two rows share a control name.
                    stack_panel.Name = $"stack_panel_{i}";

                    StackPanel sp1 = new StackPanel();
                    sp1.Orientation = Orientation.Horizontal;
                    sp1.Height = 50;
                    sp1.Width = 290;

                    StackPanel sp2 = new StackPanel();
                    sp2.Orientation = Orientation.Horizontal;
                    sp2.Height = 50;
                    sp2.Width = 90;

                    StackPanel sp3 = new StackPanel();
                    sp3.Orientation = Orientation.Horizontal;
                    sp3.Height = 50;
                    sp3.Width = 72;

                    StackPanel sp4 = new StackPanel();
                    sp4.Orientation = Orientation.Horizontal;
                    sp4.Height = 50;
                    sp4.Width = 150;




                    Chip chip_name = new Chip();
                    chip_name.Name = $"chip_{i}";
                    // Shows the service name exactly as stored; SaveBotton_Click matches this text
                    // against Services.service for the chosen model.
                    chip_name.Content = list_service[i];
                    chip_name.Margin = new Thickness(20, 0, 0, 0);

                    Chip chip_name1 = new Chip();
                    chip_name1.Name = $"chip1_{i}";
                    // Unit price of the chosen consumable. It starts at "00", which
                    // Convert.ToInt32 reads as 0, so the first pick adds the full price to the
                    // total.
                    chip_name1.Content = "00";
                    chip_name1.Margin = new Thickness(20, 0, 0, 0);

                    ComboBox cb = new ComboBox();
                    cb.Width = 70;
                    cb.Name = $"combo_box_{i}";
                    cb.Margin = new Thickness(20, 0, 0, 0);
                    // Only consumables linked to this service for the chosen model are offered,
                    // one name per matching Services row.
                    cb.ItemsSource = _context.Database.SqlQuery<string>("SELECT b.consumable FROM Services a, Consumables b WHERE a.consumable = b.id AND a.service = @p0 AND a.car_model = @p1", list_service[i], car_model_id).ToList();

                    Chip chip_sum = new Chip();
                    chip_sum.Name = "count_chip_" + i.ToString();
                    // Count for this row, kept between 1 and 10 by the buttons; SaveBotton_Click
                    // inserts one Works row per unit.
                    chip_sum.Content = "1";
                    chip_sum.Margin = new Thickness(15, 0, 0, 0);

                    // Picking a consumable shows its unit price in chip_name1 and moves the running
                    // total from the old price to the new one, times the row's count.
                    cb.SelectionChanged += delegate (object sender1, SelectionChangedEventArgs e1)
                    {
                        // The old price is kept so the total can move by the difference. Example:
                        // total 300 руб., count 2, old price 0, new price 150 gives 300 + (150 −
                        // 0) × 2 = 600 руб.
                        int old_cost = Convert.ToInt32(chip_name1.Content);
                        // The price is looked up by consumable name alone and read as a string;
                        // FirstOrDefault gives null when no row has that name, and ToString then
                        // throws.
                        chip_name1.Content = _context.Database.SqlQuery<string>("SELECT cost FROM Consumables WHERE consumable = @p0", cb.SelectedItem.ToString()).FirstOrDefault().ToString();
                        // The label is parsed only while it ends with the currency suffix;
                        // otherwise it is overwritten with the new price alone.
                        if (sum_ship.Content.ToString().EndsWith(" руб."))
                        {
                            // The suffix is stripped so the number can be parsed, and added back
                            // after the update.
                            sum_ship.Content = sum_ship.Content.ToString().Replace(" руб.", "");
                            int sh = Convert.ToInt32(sum_ship.Content);
                            sh += (Convert.ToInt32(chip_name1.Content) - old_cost) * Convert.ToInt32(chip_sum.Content);
                            sum_ship.Content = $"{sh} руб.";
                        }
                        else
                        {
                            sum_ship.Content = $"{Convert.ToInt32(chip_name1.Content)} руб.";
                        }
                    };

                    Button button_plus = new Button();
                    button_plus.Margin = new Thickness(15, 0, 0, 0);
                    button_plus.Height = 30;
                    button_plus.Width = 30;
                    button_plus.Style = style;
                    button_plus.Content = "+";

                    Button button_minus = new Button();
                    button_minus.Margin = new Thickness(15, 0, 0, 0);
                    button_minus.Height = 30;
                    button_minus.Width = 30;
                    button_minus.Style = style;
                    button_minus.Content = "-";
                    button_plus.Click += delegate (object sender1, RoutedEventArgs e1)
                    {
                        // The count stops at 10; each step up adds one unit price to the total,
                        // e.g. a price of 150 raises 600 руб. to 750 руб.
                        if (Convert.ToInt32(chip_sum.Content) < 10)
                        {
                            chip_sum.Content = Convert.ToInt32(chip_sum.Content) + 1;
                            if (sum_ship.Content.ToString().EndsWith(" руб."))
                            {
                                sum_ship.Content = sum_ship.Content.ToString().Replace(" руб.", "");
                                int sh = Convert.ToInt32(sum_ship.Content);
                                sh += Convert.ToInt32(chip_name1.Content);
                                sum_ship.Content = $"{sh} руб.";
                            }
                            else
                            {
                                sum_ship.Content = $"{Convert.ToInt32(chip_name1.Content)} руб.";
                            }
                        }
                    };
                    button_minus.Click += delegate (object sender1, RoutedEventArgs e1)
                    {
                        stack_panel = (StackPanel)button_minus.Parent;

                        items_control.Items.Refresh();
                        // The count never drops below 1; each step down subtracts one unit price
                        // from the total.
                        if (Convert.ToInt32(chip_sum.Content) > 1)
                        {
                            chip_sum.Content = Convert.ToInt32(chip_sum.Content) - 1;
                            if (sum_ship.Content.ToString().EndsWith(" руб."))
                            {
                                sum_ship.Content = sum_ship.Content.ToString().Replace(" руб.", "");
                                int sh = Convert.ToInt32(sum_ship.Content);
                                sh -= Convert.ToInt32(chip_name1.Content);
                                sum_ship.Content = $"{sh} руб.";
                            }
                            else
                            {
                                sum_ship.Content = $"{Convert.ToInt32(chip_name1.Content)} руб.";
                            }
                        }
                    };

                    sp1.Children.Add(chip_name);
                    sp2.Children.Add(cb);
                    sp3.Children.Add(chip_name1);
                    sp4.Children.Add(button_plus);
                    sp4.Children.Add(chip_sum);
                    sp4.Children.Add(button_minus);

                    stack_panel.Children.Add(sp1);
                    stack_panel.Children.Add(sp2);
                    stack_panel.Children.Add(sp3);
                    stack_panel.Children.Add(sp4);


                    items_control.Items.Add(stack_panel);

                }
                // After a rebuild every combo is empty and every price chip reads 0, so the total
                // starts again at 0 руб.
                sum_ship.Content = $"{0} руб.";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Validates the form, then writes the client, the vehicle, the order and the Works rows in
        /// that order, since each later insert looks up the id of the one before it. On success it
        /// sets can_print so Print_Click will run. Each step commits on its own, so if a later step
        /// throws, the rows written before it stay in the database and the message is shown.
        /// </summary>
        private void SaveBotton_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                if (items_control.Items.Count > 0)
                {
                    bool flag = false;
                    // The phone number must be exactly 11 characters; every other client and car
                    // text field must be non-empty, and both brand and model must be chosen.
                    if (!(tb_surname.Text == "" || tb_name.Text == "" || tb_patronumic.Text == "" || 
                        tb_phone_number.Text == "" || tb_phone_number.Text.Length != 11) && tb_VIN.Text != "" && 
                        Car_brand_cb.SelectedItem != null && Car_model_cb.SelectedItem != null && tb_mileage.Text != "" && 
                        tb_state_number.Text != "" && tb_body_number.Text != "")
                    {
                        
                        // Stops at the first row whose consumable combo has no selection;
                        // Children[1].Children[0] relies on the row layout built in
                        // btn_consumbles_Click.
                        foreach (var item in items_control.Items)
                        {
                            if (((item as StackPanel).Children[1] as StackPanel).Children[0] is ComboBox combo_box)
                            {
                                if (combo_box.SelectedItem == null)
                                {
                                    flag = true;
                                    MessageBox.Show("Указаны не все расходники");
                                    break;
                                }
                            }
                        }
                        if (flag == false)
                        {
                            // A new client row is added on every save, even when a client with
                            // this phone number already exists.
                            Client client = new Client()
                            {
                                surname = tb_surname.Text,
                                name = tb_name.Text,
                                patronymic = tb_patronumic.Text,
                                phone_number = tb_phone_number.Text
                            };

                            _context.Client.Add(client);

                            // Saved here so the vehicle below can look up the new client's id.
                            _context.SaveChanges();

                            var vehicle = new Vehicle()
                            {
                                client = _context.Client.Where(cl => cl.phone_number == tb_phone_number.Text).Select(cl => cl.id).FirstOrDefault(),
                                car_model = car_model_id,
                                state_number = tb_state_number.Text,
                                mileage = Convert.ToInt32(tb_mileage.Text),
                                VIN = tb_VIN.Text,
                                body_number = tb_body_number.Text,
                            };

                            _context.Vehicle.Add(vehicle);

                            // Saved so the order insert below can find the vehicle by its VIN.
                            _context.SaveChanges();

                            Random rnd = new Random();
                            // The highest worker id is the upper bound of the random pick below.
                            int max = _context.Workers.Max(worker => worker.id);

                            // The order is written as raw SQL with status 1 and all four dates set
                            // to now. Random.Next excludes its upper bound, so the worker id falls
                            // from 2 to max minus 1: with worker ids up to 5 it is 2, 3 or 4. Next
                            // throws when max is below 2.
                            _context.Database.ExecuteSqlCommand(string.Format(
                                "INSERT INTO `Order` (vechicle, worker, `status`, repair_start_date, repair_completion_date, request_date, transfer_date) VALUES({0}, {1}, {2}, '{3:yyyy-MM-dd HH:mm:ss}', '{4:yyyy-MM-dd HH:mm:ss}', '{5:yyyy-MM-dd HH:mm:ss}', '{6:yyyy-MM-dd HH:mm:ss}')",
                                _context.Vehicle.Where(veh => veh.VIN == tb_VIN.Text).Select(veh => veh.id).FirstOrDefault(),
                                rnd.Next(2, max),
                                1,
                                DateTime.Now,
                                DateTime.Now,
                                DateTime.Now,
                                DateTime.Now));


                            foreach (var item in items_control.Items)
                            {
                                // Reads each row back by position: child 1 holds the combo, child
                                // 3 the count panel whose child 1 is the count chip, and child 0
                                // holds the service chip.
                                var sp1 = (item as StackPanel).Children[1] as StackPanel;
                                var cb = sp1.Children[0] as ComboBox;
                                sp1 = (item as StackPanel).Children[3] as StackPanel;
                                var chip4 = sp1.Children[1] as Chip;
                                var chip_service = ((item as StackPanel).Children[0] as StackPanel).Children[0] as Chip;
                                // The consumable id is found by the name picked in the combo.
                                int cons_id = _context.Consumables.Where(cons => cons.consumable == cb.SelectedItem.ToString()).Select(cons => cons.id).FirstOrDefault();
                                // A count chip showing 3 inserts three identical Works rows, which
                                // fill_print_pagt later counts back as consumable_count 3.
                                for (int i = 0; i < Convert.ToInt32(chip4.Content); i++)
                                {
                                    // The service id is found by model, the service name shown in
                                    // the row and the consumable. The order id is the highest
                                    // Order id, which is the order inserted just above.
                                    _context.Database.ExecuteSqlCommand($@"INSERT INTO Works (id_order, id_service) VALUES({_context.Order.Max(p => p.id)}, {_context.Services.Where(serv => serv.car_model == car_model_id && serv.service == chip_service.Content.ToString() && serv.consumable == cons_id).Select(serv => serv.id).Distinct().FirstOrDefault()})");
                                }
                            }

                            MessageBox.Show("Заказ добавлен");
                            // Unlocks Print_Click for the rest of the page's life.
                            can_print = true;
                        }
                        
                    }
                    else
                    {
                        MessageBox.Show("Заполнена не вся информация о клиенте и автомобиле");
                    }
                }
                else
                {
                    MessageBox.Show("Не выбраны услуги");
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tb_surname_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Only the first character of each text input is checked; it is rejected when its code
            // is below 1040 or above 1103.
            var text = e.Text[0];
            if (text < 1040 || text > 1103) e.Handled = true;
        }

        private void tb_name_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            var text = e.Text[0];
            // Same character range rule as the surname field.
            if (text < 1040 || text > 1103) e.Handled = true;
        }

        private void tb_patronumic_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            var text = e.Text[0];
            // Same character range rule as the surname field.
            if (text < 1040 || text > 1103) e.Handled = true;
        }

        private void tb_phone_number_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Only the first character is checked, and it must be a digit; the 11-character length
            // is checked only on save and print.
            if (!Char.IsDigit(e.Text, 0)) e.Handled = true;
        }

        private void tb_state_number_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            var text = e.Text[0];
            // The check is inverted compared with the name fields: characters with codes from 65
            // to 122 are blocked and all others pass.
            if (text < 65 || text > 122) e.Handled = false;
            else e.Handled = true;
        }

        private void tb_mileage_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Digits only, so Convert.ToInt32 in SaveBotton_Click gets a number unless the value
            // overflows int.
            if (!Char.IsDigit(e.Text, 0)) e.Handled = true;
        }

        private void tb_VIN_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            var text = e.Text[0];
            // Blocks characters with codes from 1040 to 1103 and lets every other character
            // through.
            if (text < 1040 || text > 1103) e.Handled = false;
            else e.Handled = true;
        }

        private void tb_body_number_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            var text = e.Text[0];
            // Same rule as the VIN field.
            if (text < 1040 || text > 1103) e.Handled = false;
            else e.Handled = true;
        }

        private void Car_model_cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // One row per service name for the chosen model, through GROUP BY, fills the
                // selection grid; service_selected_Click reads the selected row as Services.
                var fill_service = _context.Services.SqlQuery($"SELECT * FROM Services WHERE car_model = {car_model_id} GROUP BY service").ToList();
                dataGRID.ItemsSource = fill_service;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void Car_brand_cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Models for brand id position plus one: picking the second brand in the list
                // queries car_brand = 2.
                var fill_model = _context.Database.SqlQuery<string>($"SELECT car_model FROM Car_model WHERE car_brand = {Car_brand_cb.SelectedIndex + 1}").ToList();
                Car_model_cb.ItemsSource = fill_model;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void Service_cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Fills the client fields from the client whose phone number was typed in tb_serach. The
        /// DoWork body only hands both steps back to the UI thread through Dispatcher.Invoke, so
        /// the queries themselves run on the UI thread while the worker waits.
        /// </summary>
        private void btn_serach_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += delegate (object o, DoWorkEventArgs ea)
                {

                    this.Dispatcher.Invoke(() =>
                    {
                        // The busy indicator is shown before the lookup and hidden in the
                        // completion handler whether or not the lookup failed.
                        BusyIndicator.Visibility = Visibility.Visible;
                    });
                    this.Dispatcher.Invoke(() =>
                    {
                        // When no client has this phone number, FirstOrDefault returns null and
                        // ToString throws. The outer try sits outside the worker, so the completion
                        // handler shows the error.
                        tb_surname.Text = _context.Client.Where(client => client.phone_number == tb_serach.Text).Select(client => client.surname).FirstOrDefault().ToString();
                        // Each field runs its own query with the same phone-number filter.
                        tb_name.Text = _context.Client.Where(client => client.phone_number == tb_serach.Text).Select(client => client.name).FirstOrDefault().ToString();
                        tb_patronumic.Text = _context.Client.Where(client => client.phone_number == tb_serach.Text).Select(client => client.patronymic).FirstOrDefault().ToString();
                        tb_phone_number.Text = _context.Client.Where(client => client.phone_number == tb_serach.Text).Select(client => client.phone_number).FirstOrDefault().ToString();
                    });
                };
                backgroundWorker.RunWorkerCompleted += delegate (object o, RunWorkerCompletedEventArgs ea)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        BusyIndicator.Visibility = Visibility.Hidden;
                    });
                    // An exception from DoWork arrives here as ea.Error and is shown as a message.
                    if (ea.Error != null) MessageBox.Show(ea.Error.Message);
                };
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }

        private void tb_serach_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Only the first character of the input is checked, and it must be a digit.
            if (!Char.IsDigit(e.Text, 0)) e.Handled = true;
        }

        private void service_select_Click(object sender, RoutedEventArgs e)
        {

        }

        private void service_select_Checked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Toggles the grid's selected service in list_service: the first click adds its name and a
        /// second click removes it. The consumables tab reflects the change only after it is
        /// rebuilt. With no grid selection, item is null, the access throws, and the catch shows
        /// the message.
        /// </summary>
        private void service_selected_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var item = dataGRID.SelectedItem as Services;
                if (!list_service.Contains(item.service))
                {
                    list_service.Add(item.service);
                }
                else
                {
                    list_service.Remove(item.service);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        

        /// <summary>
        /// Needs a saved order, then repeats SaveBotton_Click's checks on the current form before
        /// building the PDF. The client and car fields are printed from the form as it is now,
        /// while the cost table comes from the newest order in the database.
        /// </summary>
        private void Print_Click(object sender, RoutedEventArgs e)
        {
            if(can_print == true)
            {
                try
                {
                    // The same checks as saving, so clearing a field or a consumable after saving
                    // blocks printing.
                    if (items_control.Items.Count > 0)
                    {
                        bool flag = false;
                        if (!(tb_surname.Text == "" || tb_name.Text == "" || tb_patronumic.Text == "" ||
                        tb_phone_number.Text == "" || tb_phone_number.Text.Length != 11) && tb_VIN.Text != "" &&
                        Car_brand_cb.SelectedItem != null && Car_model_cb.SelectedItem != null && tb_mileage.Text != "" &&
                        tb_state_number.Text != "" && tb_body_number.Text != "")
                        {
                            foreach (var item in items_control.Items)
                            {
                                if (((item as StackPanel).Children[1] as StackPanel).Children[0] is ComboBox combo_box)
                                {
                                    if (combo_box.SelectedItem == null)
                                    {
                                        flag = true;
                                        MessageBox.Show("Указаны не все расходники");
                                        break;
                                    }
                                }
                            }
                            if (flag == false)
                            {
                                pdf_generate();
                            }
                        }
                        else
                        {
                            MessageBox.Show("Заполнена не вся информация о клиенте и автомобиле");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Не выбраны услуги");
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                MessageBox.Show("Сохраните заказ");
            }
            
        }

        /// <summary>
        /// Builds a two-section A4 act with MigraDoc, renders it to a PDF file and passes that file
        /// to Process.Start. The first section holds the header, the order number and date, the
        /// client and car fields from the form, and a blank equipment checklist. The second holds
        /// an empty damage table, the cost table from fill_print_pagt, the total and the signature
        /// blocks. Each block is a separate table added to the last section in turn, so blocks
        /// print in code order.
        /// </summary>
        public void pdf_generate()
        {
            
            Document doc = new Document();
            // Add a section to the document
            Section section = doc.AddSection();
            // Only top and bottom margins are set here; left and right keep their defaults.
            section.PageSetup.PageFormat = PageFormat.A4;
            section.PageSetup.Orientation = MigraDoc.DocumentObjectModel.Orientation.Portrait;
            section.PageSetup.BottomMargin = Unit.FromPoint(10);
            section.PageSetup.TopMargin = Unit.FromPoint(10);

            Paragraph paragraph = section.AddParagraph();
            // size_ and font are rebuilt before each block; a font affects only the formats it is
            // applied to with ApplyFont.
            double size_ = 36;
            Font font = new Font("Times New Roman", Unit.FromPoint(size_));
            paragraph.Format.Font.ApplyFont(font);
            paragraph.Format.Alignment = ParagraphAlignment.Center;
            paragraph.AddText("Акт приемки-передачи");
            paragraph.AddLineBreak();
            size_ = 14;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            Paragraph paragraph1 = section.AddParagraph();
            paragraph1.Format.Font.ApplyFont(font);
            paragraph1.Format.Alignment = ParagraphAlignment.Center;
            // An empty paragraph with a line break adds space below the title.
            paragraph1.AddText("");
            paragraph1.AddLineBreak();


            // Two 249-point columns: 249 + 249 = 498 points, the width every full-width table
            // below also uses.
            Table tab_header = new Table();

            tab_header.Borders.Width = Unit.FromPoint(1);
            
            tab_header.AddColumn(Unit.FromPoint(249)).Format.Alignment = ParagraphAlignment.Center;
            tab_header.AddColumn(Unit.FromPoint(249)).Format.Alignment = ParagraphAlignment.Center;



            Row row_header = tab_header.AddRow();

            size_ = 18;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            // The left header cell gets a font but no text, so it prints empty.
            Cell cell_header = row_header.Cells[0];
            cell_header.Format.Font.Color = Colors.Black;
            cell_header.Format.Font.ApplyFont(font);

            size_ = 14;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell_header = row_header.Cells[1];
            cell_header.Format.Font.Color = Colors.Black;
            cell_header.Format.Font.ApplyFont(font);
            // The right cell lists fixed organisation, address and phone lines.
            cell_header.AddParagraph("ООО Telneza");
            cell_header.AddParagraph("г. Примерск, ул. Образцовая 1");
            cell_header.AddParagraph("8-900-000-00-01");
            cell_header.AddParagraph("8-900-000-00-02");

            doc.LastSection.Add(tab_header);

            Paragraph paragraph2 = section.AddParagraph();
            size_ = 20;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            paragraph2.Format.Font.ApplyFont(font);
            paragraph2.AddText("Основная информация о клиенте и автомобиле");

            // Three 166-point columns make 498 points; the first cell stays empty, and the order
            // number and date go in the second and third.
            Table table = new Table();
            

            table.Borders.Width = Unit.FromPoint(1);
            table.AddColumn(Unit.FromPoint(166)).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromPoint(166)).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromPoint(166)).Format.Alignment = ParagraphAlignment.Left;

            Row row = table.AddRow();

            size_ = 14;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            Cell cell = row.Cells[1];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Номер заказа");
            // The highest Order id, the same order fill_print_pagt prints, so the number matches
            // the cost table.
            string number_of_order = _context.Order.Select(orde => orde.id).Max().ToString();
            cell.AddParagraph(number_of_order);

            cell = row.Cells[2];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Дата");
            int date = Convert.ToInt32(_context.Order.Select(orde => orde.id).Max());
            // The printed date is today's date, not one read from the order.
            cell.AddParagraph(DateTime.Now.ToString("dd.MM.yy"));
            doc.LastSection.Add(table);

            table = new Table();

            table.Borders.Width = Unit.FromPoint(1);
            table.AddColumn(Unit.FromPoint(498)).Format.Alignment = ParagraphAlignment.Left;

            row = table.AddRow();
            size_ = 14;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row.Cells[0];
            // Hiding the top border keeps this block from drawing a second line against the bottom
            // of the block above.
            cell.Borders.Top.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Идентификационный номер (VIN)");
            cell.AddParagraph(tb_VIN.Text);
            doc.LastSection.Add(table);

            table = new Table();

            table.Borders.Width = Unit.FromPoint(1);
            // 398 + 100 = 498 points, the model name taking most of the row.
            table.AddColumn(Unit.FromPoint(398)).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromPoint(100)).Format.Alignment = ParagraphAlignment.Left;

            row = table.AddRow();
            size_ = 14;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row.Cells[0];
            cell.Borders.Top.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Марка и модель автомобиля");
            // Brand and model names as shown in the combos, joined by a space; ?. gives an empty
            // part when a combo has no selection.
            cell.AddParagraph(Car_brand_cb.SelectedItem?.ToString() + " " + Car_model_cb.SelectedItem?.ToString());

            cell = row.Cells[1];
            cell.Borders.Top.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Год выпуска");


            // The release year is looked up for the same model id as the rest of the screen.
            int test = Convert.ToInt32( _context.Car_model.Where(mdl => mdl.id == car_model_id).Select(mdl => mdl.year_of_release).FirstOrDefault());
            // When no model row matches, the year prints as 0.
            cell.AddParagraph(test.ToString());
            doc.LastSection.Add(table);

            table = new Table();

            table.Borders.Width = Unit.FromPoint(1);
            // 150 + 100 + 120 + 128 = 498 points across the four fields.
            table.AddColumn(Unit.FromPoint(150)).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromPoint(100)).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromPoint(120)).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromPoint(128)).Format.Alignment = ParagraphAlignment.Left;

            row = table.AddRow();
            row.Height = Unit.FromPoint(-40);
            size_ = 14;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row.Cells[0];
            cell.Borders.Top.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Регистрационный знак");
            cell.AddParagraph(tb_state_number.Text);

            cell = row.Cells[1];
            cell.Borders.Top.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Пробег");
            cell.AddParagraph(tb_mileage.Text);

            cell = row.Cells[2];
            cell.Borders.Top.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Количество");
            cell.AddParagraph("топлива");

            cell = row.Cells[3];
            cell.Borders.Top.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);


            // Four 32-point columns labelled 1/4, 1/2, 3/4 and 1; an empty second row is added
            // under the labels.
            Table nested_tab = new Table();
            nested_tab.Borders.Width = Unit.FromPoint(1);
            nested_tab.AddColumn(Unit.FromPoint(32)).Format.Alignment = ParagraphAlignment.Center;
            nested_tab.AddColumn(Unit.FromPoint(32)).Format.Alignment = ParagraphAlignment.Center;
            nested_tab.AddColumn(Unit.FromPoint(32)).Format.Alignment = ParagraphAlignment.Center;
            nested_tab.AddColumn(Unit.FromPoint(32)).Format.Alignment = ParagraphAlignment.Center;

            Row row1 = nested_tab.AddRow();
            Cell cell_n = row1.Cells[0];
            cell_n.Borders.Top.Visible = false;
            cell_n.Format.Font.Color = Colors.Black;
            cell_n.Format.Font.ApplyFont(font);
            cell_n.AddParagraph("1/4");
            cell_n = row1.Cells[1];
            cell_n.Borders.Top.Visible = false;
            cell_n.Format.Font.Color = Colors.Black;
            cell_n.Format.Font.ApplyFont(font);
            cell_n.AddParagraph("1/2");
            cell_n = row1.Cells[2];
            cell_n.Borders.Top.Visible = false;
            cell_n.Format.Font.Color = Colors.Black;
            cell_n.Format.Font.ApplyFont(font);
            cell_n.AddParagraph("3/4");
            cell_n = row1.Cells[3];
            cell_n.Borders.Top.Visible = false;
            cell_n.Format.Font.Color = Colors.Black;
            cell_n.Format.Font.ApplyFont(font);
            cell_n.AddParagraph("1");

            nested_tab.AddRow();
            TextFrame textframe = new TextFrame();
            textframe.Add(nested_tab);
            // The nested table goes into the cell through a TextFrame, inside the last column of
            // this row.
            cell.Add(textframe);

            doc.LastSection.Add(table);

            table = new Table();

            table.Borders.Width = Unit.FromPoint(1);
            table.AddColumn(Unit.FromPoint(498)).Format.Alignment = ParagraphAlignment.Left;

            row = table.AddRow();
            size_ = 14;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row.Cells[0];
            cell.Borders.Top.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Владелец автомобиля");
            // Full name as surname, name and patronymic from the form, separated by spaces.
            cell.AddParagraph(tb_surname.Text + " " + tb_name.Text + " " + tb_patronumic.Text);
            
            doc.LastSection.Add(table);

            table = new Table();

            table.Borders.Width = Unit.FromPoint(1);
            table.AddColumn(Unit.FromPoint(498)).Format.Alignment = ParagraphAlignment.Left;

            row = table.AddRow();
            size_ = 14;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row.Cells[0];
            cell.Borders.Top.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Номер телефона");
            cell.AddParagraph(tb_phone_number.Text);

            doc.LastSection.Add(table);

            table = new Table();

            table.Borders.Width = Unit.FromPoint(1);
            table.AddColumn(Unit.FromPoint(498)).Format.Alignment = ParagraphAlignment.Left;

            row = table.AddRow();
            size_ = 14;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row.Cells[0];
            cell.Borders.Top.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Доверенное лицо");
            // The trustee field prints with no value; the address and phone block below does the
            // same.
            cell.AddParagraph("");

            doc.LastSection.Add(table);

            table = new Table();

            table.Borders.Width = Unit.FromPoint(1);
            table.AddColumn(Unit.FromPoint(498)).Format.Alignment = ParagraphAlignment.Left;

            row = table.AddRow();
            size_ = 14;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row.Cells[0];
            cell.Borders.Top.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Адрес, телефон");
            cell.AddParagraph("");

            doc.LastSection.Add(table);

            table = new Table();

            table.Borders.Width = Unit.FromPoint(1);

            table.AddColumn(Unit.FromPoint(498)).Format.Alignment = ParagraphAlignment.Left;

            row = table.AddRow();
            size_ = 14;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row.Cells[0];
            cell.Borders.Top.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Номера основных агрегатов:");
            // The body number comes from the form, while the engine number line has no value.
            cell.AddParagraph("Номер кузова: " + tb_body_number.Text);
            cell.AddParagraph("Номер двигателя:");
            doc.LastSection.Add(table);


            size_ = 14;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            Paragraph paragraph3 = section.AddParagraph();
            paragraph3.Format.Font.ApplyFont(font);
            paragraph3.Format.Alignment = ParagraphAlignment.Center;
            paragraph3.AddText("");
            paragraph3.AddLineBreak();

            table = new Table();

            // From here on the tables use 2-point borders instead of 1, and rows grow to fit their
            // content.
            table.Borders.Width = Unit.FromPoint(2);
            table.Rows.HeightRule = RowHeightRule.Auto;
            table.AddColumn(Unit.FromPoint(498)).Format.Alignment = ParagraphAlignment.Center;

            row = table.AddRow();
            size_ = 16;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row.Cells[0];
            cell.Borders.Bottom.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Комплектация автомобиля");

            nested_tab = new Table();
            nested_tab.Borders.Width = Unit.FromPoint(2);

            // Two 249-point columns of tick boxes; one hides its right border and the other its
            // left, so the two lists read as one box.
            nested_tab.AddColumn(Unit.FromPoint(249)).Format.Alignment = ParagraphAlignment.Left;
            nested_tab.AddColumn(Unit.FromPoint(249)).Format.Alignment = ParagraphAlignment.Left;

            Row row_nested = nested_tab.AddRow();
            Cell cell_nested = row_nested.Cells[0];
            cell_nested.Borders.Right.Visible = false;
            cell_nested.Format.Font.Color = Colors.Black;
            size_ = 10;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell_nested.Format.Font.ApplyFont(font);
            cell_nested.AddParagraph("");
            cell_nested.AddParagraph("⬜  ⬜  ⬜  Щетки стеклоочистителя");
            cell_nested.AddParagraph("");
            cell_nested.AddParagraph("⬜  ⬜  ⬜  ⬜  Литые диски");
            cell_nested.AddParagraph("");
            cell_nested.AddParagraph("⬜  ⬜  ⬜  ⬜  Колпаки колес");
            cell_nested.AddParagraph("");
            cell_nested.AddParagraph("⬜  ⬜  ⬜  ⬜  Секретные болты");
            cell_nested.AddParagraph("");
            cell_nested.AddParagraph("⬜  Запасное колесо");
            cell_nested.AddParagraph("");
            cell_nested.AddParagraph("⬜  Домкрат");
            cell_nested.AddParagraph("");
            cell_nested.AddParagraph("⬜  Знак аварийной остановки");
            cell_nested.AddParagraph("");
            cell_nested.AddParagraph("⬜  Огнетушитель");
            cell_nested.AddParagraph("");
            cell_nested.AddParagraph("⬜  Аптечка");
            cell_nested.AddParagraph("");
            cell_nested.AddParagraph("⬜  Пробка бензобака");
            cell_nested.AddParagraph("");
            cell_nested.AddParagraph("⬜  Антенна");
            Cell cell_nested1 = row_nested.Cells[1];
            cell_nested1.Borders.Left.Visible = false;

            cell_nested1.Format.Font.Color = Colors.Black;
            size_ = 10;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell_nested1.Format.Font.ApplyFont(font);
            cell_nested1.AddParagraph("");
            cell_nested1.AddParagraph("⬜  Магнитола");
            cell_nested1.AddParagraph("");
            cell_nested1.AddParagraph("⬜  CD, аудиокасеты");
            cell_nested1.AddParagraph("");
            cell_nested1.AddParagraph("⬜  Мобильный телефон");
            cell_nested1.AddParagraph("");
            cell_nested1.AddParagraph("⬜  Зарядное устройство");
            cell_nested1.AddParagraph("");
            cell_nested1.AddParagraph("⬜  Радар-детектор");
            cell_nested1.AddParagraph("");
            cell_nested1.AddParagraph("⬜  Пепельница");
            cell_nested1.AddParagraph("");
            cell_nested1.AddParagraph("⬜  Прикуриватель");
            cell_nested1.AddParagraph("");
            cell_nested1.AddParagraph("⬜  Ключ от машины");
            cell_nested1.AddParagraph("");
            cell_nested1.AddParagraph("⬜  Брелок сигнализации");
            cell_nested1.AddParagraph("");
            cell_nested1.AddParagraph("⬜  __________________________");
            cell_nested1.AddParagraph("");
            cell_nested1.AddParagraph("⬜  __________________________");

            textframe = new TextFrame();
            textframe.Add(nested_tab);
            // The checklist is placed in the same cell as its heading, below it.
            cell.Add(textframe);

            doc.LastSection.Add(table);


            // A new section starts the second page with the same page setup as the first.
            section = doc.AddSection();
            section.PageSetup.PageFormat = PageFormat.A4;
            section.PageSetup.Orientation = MigraDoc.DocumentObjectModel.Orientation.Portrait;
            section.PageSetup.BottomMargin = Unit.FromPoint(10);
            section.PageSetup.TopMargin = Unit.FromPoint(10);

            table = new Table();

            table.Borders.Width = Unit.FromPoint(2);
            table.Rows.HeightRule = RowHeightRule.Auto;
            table.AddColumn(Unit.FromPoint(498)).Format.Alignment = ParagraphAlignment.Center;

            row = table.AddRow();
            size_ = 16;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row.Cells[0];
            cell.Borders.Bottom.Visible = false;
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Повреждения, не подлежащие ремонту");

            doc.LastSection.Add(table);

            table = new Table();

            table.Borders.Width = Unit.FromPoint(2);
            table.Rows.HeightRule = RowHeightRule.Auto;
            // 30 + 210 + 210 + 48 = 498 points; apart from their numbers the five rows below stay
            // empty.
            table.AddColumn(Unit.FromPoint(30)).Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn(Unit.FromPoint(210)).Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn(Unit.FromPoint(210)).Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn(Unit.FromPoint(48)).Format.Alignment = ParagraphAlignment.Center;

            row = table.AddRow();

            row.Borders.Visible = true;
            row.Borders.Width = Unit.FromPoint(2);
            size_ = 12;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row.Cells[0];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("№");

            cell = row.Cells[1];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Процесс");

            cell = row.Cells[2];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Деталь");

            cell = row.Cells[3];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Цена");


            // Five numbered rows, 1 to 5, filled in only with their numbers.
            for (int i = 0; i < 5; i++)
            {
                row = table.AddRow();
                row.Borders.Visible = true;
                row.Borders.Width = Unit.FromPoint(2);
                cell = row.Cells[0];
                cell.Format.Font.Color = Colors.Black;
                cell.Format.Font.ApplyFont(font);
                cell.AddParagraph((i + 1).ToString());

            }
            doc.LastSection.Add(table);

            size_ = 20;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            Paragraph paragraph4 = section.AddParagraph();
            paragraph4.Format.Font.ApplyFont(font);
            paragraph4.Format.Alignment = ParagraphAlignment.Center;
            paragraph4.AddText("");
            paragraph4.AddLineBreak();

            table = new Table();

            table.Borders.Width = Unit.FromPoint(2);
            table.Rows.HeightRule = RowHeightRule.Auto;
            // 21.14 + 131.14 + 49.48 + 152.28 + 45 + 49.48 + 49.48 = 498 points across the seven
            // columns.
            table.AddColumn(Unit.FromPoint(21.14)).Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn(Unit.FromPoint(131.14)).Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn(Unit.FromPoint(49.48)).Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn(Unit.FromPoint(152.28)).Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn(Unit.FromPoint(45)).Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn(Unit.FromPoint(49.48)).Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn(Unit.FromPoint(49.48)).Format.Alignment = ParagraphAlignment.Center;

            row = table.AddRow();

            row.Borders.Visible = true;
            row.Borders.Width = Unit.FromPoint(2);
            size_ = 12;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row.Cells[0];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("№");

            cell = row.Cells[1];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Услуга");

            cell = row.Cells[2];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Цена");

            cell = row.Cells[3];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Расходник");

            cell = row.Cells[4];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Кол-во");

            cell = row.Cells[5];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Цена");

            cell = row.Cells[6];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("Итого");

            // Queries the newest order and sets summa as a side effect; the total line below
            // depends on this call coming first.
            List<result_of_work> data_table = fill_print_pagt();

            for (int i = 0; i < data_table.Count; i++)
            {
                row = table.AddRow();
                row.Borders.Visible = true;
                row.Borders.Width = Unit.FromPoint(2);
                // Data rows use 7-point text, smaller than the 12-point header row.
                size_ = 7;
                font = new Font("Times New Roman", Unit.FromPoint(size_));
                cell = row.Cells[0];
                cell.Format.Font.Color = Colors.Black;
                cell.Format.Font.ApplyFont(font);
                // The printed number is the loop index plus one, the same value as
                // result_of_work.number.
                cell.AddParagraph((i + 1).ToString());

                cell = row.Cells[1];
                cell.Format.Font.Color = Colors.Black;
                cell.Format.Font.ApplyFont(font);
                cell.AddParagraph(data_table[i].service);

                cell = row.Cells[2];
                cell.Format.Font.Color = Colors.Black;
                cell.Format.Font.ApplyFont(font);
                cell.AddParagraph(data_table[i].cost_service.ToString());

                cell = row.Cells[3];
                cell.Format.Font.Color = Colors.Black;
                cell.Format.Font.ApplyFont(font);
                cell.AddParagraph(data_table[i].consumable);

                cell = row.Cells[4];
                cell.Format.Font.Color = Colors.Black;
                cell.Format.Font.ApplyFont(font);
                cell.AddParagraph(data_table[i].consumable_count.ToString());

                cell = row.Cells[5];
                cell.Format.Font.Color = Colors.Black;
                cell.Format.Font.ApplyFont(font);
                cell.AddParagraph(data_table[i].cost_consumable.ToString());

                cell = row.Cells[6];
                cell.Format.Font.Color = Colors.Black;
                cell.Format.Font.ApplyFont(font);
                cell.AddParagraph(data_table[i].cost_final.ToString());
            }
            doc.LastSection.Add(table);


            table = new Table();

            table.Borders.Width = Unit.FromPoint(2);
            table.Rows.HeightRule = RowHeightRule.Auto;
            table.AddColumn(Unit.FromPoint(498)).Format.Alignment = ParagraphAlignment.Right;

            row = table.AddRow();
            row.Borders.Top.Visible = false;
            row.Borders.Visible = true;
            row.Borders.Width = Unit.FromPoint(2);
            size_ = 14;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row.Cells[0];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            // summa equals the sum of the cost_final column printed above, e.g. lines of 860 and
            // 400 give a total of 1260.
            cell.AddParagraph("Итого: " + summa.ToString());
            doc.LastSection.Add(table);
            size_ = 20;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            Paragraph paragraph5 = section.AddParagraph();
            paragraph5.Format.Font.ApplyFont(font);
            paragraph5.Format.Alignment = ParagraphAlignment.Center;
            paragraph5.AddText("");
            paragraph5.AddLineBreak();

            table = new Table();

            table.Borders.Width = Unit.FromPoint(2);
            table.Rows.HeightRule = RowHeightRule.Auto;

            table.AddColumn(Unit.FromPoint(249)).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromPoint(249)).Format.Alignment = ParagraphAlignment.Left;

            row_nested = table.AddRow();
            // Signature rows hide their borders, so only the text and signature lines print.
            row_nested.Borders.Visible = false;
            row_nested.Borders.Width = Unit.FromPoint(2);
            size_ = 10;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row_nested.Cells[0];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("");
            cell.AddParagraph("Автомобиль принял от исполнителя");
            cell.AddParagraph("Сервисный мастер-консультант");
            cell.AddParagraph("");
            cell.AddParagraph("________________________________");


            cell = row_nested.Cells[1];

            cell.Format.Font.Color = Colors.Black;
            size_ = 10;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("");
            cell.AddParagraph("Автомобиль сдал");
            cell.AddParagraph("Заказчик (Либо представитель заказчика по доверенности)");
            cell.AddParagraph("");
            cell.AddParagraph("________________________________");

            row_nested = table.AddRow();
            row_nested.Borders.Visible = false;
            row_nested.Borders.Width = Unit.FromPoint(2);
            size_ = 10;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell = row_nested.Cells[0];
            cell.Format.Font.Color = Colors.Black;
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("");
            cell.AddParagraph("Автомобиль передал от исполнителя");
            cell.AddParagraph("Сервисный мастер-консультант");
            cell.AddParagraph("");
            cell.AddParagraph("________________________________");


            cell = row_nested.Cells[1];

            cell.Format.Font.Color = Colors.Black;
            size_ = 10;
            font = new Font("Times New Roman", Unit.FromPoint(size_));
            cell.Format.Font.ApplyFont(font);
            cell.AddParagraph("");
            cell.AddParagraph("Автомобиль принял, претензий не имею");
            cell.AddParagraph("Заказчик (Либо представитель заказчика по доверенности)");
            cell.AddParagraph("");
            cell.AddParagraph("________________________________");

            // Only the last signature cell gets today's date, written with dashes unlike the
            // dd.MM.yy date on the first page.
            cell.AddParagraph(DateTime.Now.Date.ToString("dd-MM-yyyy"));

            doc.LastSection.Add(table);
            // true makes the renderer embed text as Unicode, which the Cyrillic strings in this
            // document need.
            PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);

            // The document must be fully built before rendering, since the renderer lays out only
            // what doc holds at this point.
            renderer.Document = doc;
            // Layout and render document to PDF
            renderer.RenderDocument();

            // Save the document...
            renderer.PdfDocument.Save("АктПриемаПередачи.pdf");
            // The file has a fixed relative name, so each print overwrites the previous one in the
            // working directory before it is opened.
            Process.Start("АктПриемаПередачи.pdf");
        }
    }
}
