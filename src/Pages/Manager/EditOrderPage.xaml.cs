/*
 * Loads an existing repair order by the number typed into serach_textbox, lets a manager edit the
 * client, the vehicle and the order's services, and then saves, deletes or prints it as a PDF act.
 * The calls run in order: btn_serach_Click fills the fields and the brand and model boxes,
 * btn_Service_Click lists the model's services in data_grid, and service1_selected_Click records
 * ticks in list_service and first_list_service. btn_Consumbles_Click then turns those two lists
 * into editable rows with a consumable, a price and a quantity, and btn_Save_Click and Print_Click
 * read those rows back by their position in the layout. Every step goes through the page's single
 * _context. Printing calls pdf_generate, which takes the service table and its total from the
 * stored order through fill_print_pagt, and the header fields from the text boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;
using Orientation = System.Windows.Controls.Orientation;
using Style = System.Windows.Style;

namespace WpfApp1.Pages.Manager
{
    public partial class EditOrderPage : Page
    {
        /// <summary>
        /// Names of services ticked in the grid that the loaded order does not yet have.
        /// service1_selected_Click fills it, btn_Service_Click clears it, and btn_Consumbles_Click
        /// builds one row per entry with quantity 1 and no consumable chosen.
        /// </summary>
        List<string> list_service = new List<string>();
        /// <summary>
        /// Names of services the loaded order already has in Works, filled by btn_Service_Click.
        /// Unticking such a service in the grid removes it here. btn_Consumbles_Click builds these
        /// rows first, with the stored quantity and consumable preset.
        /// </summary>
        List<string> first_list_service = new List<string>();
        /// <summary>
        /// Grand total of the printed act. fill_print_pagt sets it and pdf_generate prints it, so
        /// it holds the figure from the most recent fill_print_pagt call.
        /// </summary>
        int summa;
        /// <summary>
        /// One context taken once when the page is built. Every query, entity edit, raw SQL command
        /// and transaction on this page runs through it, so the client and vehicle entities changed
        /// in btn_Save_Click are tracked here until SaveChanges.
        /// </summary>
        private DBEntities _context = DBEntities.GetContext();
        /// <summary>
        /// Id of the model chosen in Car_model_cb. The list holds only the chosen brand's models, so
        /// the model is found by its name within that brand.
        /// </summary>
        int car_model_id
        {
            get
            {
                string model_name = Convert.ToString(Car_model_cb.SelectedItem);
                // The brand id is taken as SelectedIndex + 1, so the brand list must come back in
                // id order starting at 1. With no brand chosen the index is -1 and the brand id
                // becomes 0. When no model matches, FirstOrDefault on the int id gives 0, and
                // later lookups by model then find nothing.
                return _context.Car_model.Where(model => model.car_Model == model_name && model.car_Brand == Car_brand_cb.SelectedIndex + 1).Select(model => model.id).FirstOrDefault();
            }
        }
        /// <summary>
        /// Fills only the brand list here. The model list waits for a brand choice
        /// (Car_brand_cb_SelectionChanged) or a loaded order (btn_serach_Click).
        /// </summary>
        public EditOrderPage()
        {
            InitializeComponent();
            
            // Brand names are listed in the order the query returns them, and that position is
            // what car_model_id and btn_serach_Click turn into a brand id by adding or subtracting
            // 1.
            Car_brand_cb.ItemsSource = _context.Database.SqlQuery<string>("SELECT car_brand FROM Car_brand").ToList();
        }
        /// <summary>
        /// One line of data_grid in btn_Service_Click. HasThisService is true when the loaded order
        /// already has a service of that name, which is how stored services show as ticked.
        /// </summary>
        public class ServiceRow
        {
           
            public bool HasThisService { get; set; }
            public string service { get; set; }
            public int cost { get; set; }
            
        }
        /// <summary>
        /// One line of the services table in the printed act, built by fill_print_pagt from the
        /// stored order and written cell by cell in pdf_generate.
        /// </summary>
        public class result_of_work
        {
            public int number { get; set; }
            public string service { get; set; }
            public int cost_service { get; set; }
            public string consumable { get; set; }
            public int consumable_count { get; set; }
            public int cost_consumable { get; set; }
            /// <summary>
            /// The line total is the service price plus the consumable's unit price times the
            /// count. For example, a 1000 service with a 300 consumable used twice gives 1000 + 300
            /// × 2 = 1600.
            /// </summary>
            public int cost_final { get; set; }
        }

        /// <summary>
        /// Builds the act's service lines from the database, not from the rows on screen, so the
        /// printed table shows the order as it was last saved. It gives one line per distinct
        /// service name in the order's Works rows. The count is the number of Works rows for that
        /// service, and the sum of all line totals goes into summa.
        /// </summary>
        public List<result_of_work> fill_print_pagt()
        {
            // The order number is parsed from the search box. Text that is not a number throws,
            // and the exception reaches the catch in Print_Click, which shows its message.
            int order_id = Convert.ToInt32(serach_textbox.Text);
            // For a missing order both lookups give 0 through FirstOrDefault on int, and the later
            // service queries then find nothing for that model.
            int vechicle_id = _context.Order.Where(order => order.id == order_id).Select(order => order.vechicle).FirstOrDefault();
            int car_model = _context.Vehicle.Where(veh => veh.id == vechicle_id).Select(veh => veh.car_model).FirstOrDefault();

            int result_sum = 0;
            List<result_of_work> list_result_of_work = new List<result_of_work>();
            // Grouping by name lists each service name once, however many Works rows the order has
            // for it. The quantity is counted separately further down.
            List<string> services_result = _context.Database.SqlQuery<string>($"SELECT SER.service FROM Services SER, Works WOR WHERE WOR.id_order = {order_id} AND WOR.id_service = SER.id GROUP BY SER.service").ToList();
            // Prices come from a second query with the same grouping and are paired with the names
            // by index i. The pairing needs both queries to return their groups in the same order,
            // and both lists to have the same length.
            List<string> costs_result = _context.Database.SqlQuery<string>($"SELECT SER.cost FROM Services SER, Works WOR WHERE WOR.id_order = {order_id} AND WOR.id_service = SER.id GROUP BY SER.service").ToList();

            for (int i = 0; i < services_result.Count; i++)
            {
                result_of_work result_model = new result_of_work();
                string temp_service = services_result[i];
                // The lookup is by service name within the model of the order's car, so when
                // several of its services share a name the first match decides the consumable.
                // The int cast needs a non-null consumable.
                int cons_id = (int)_context.Services.Where(serv => serv.service == temp_service && serv.car_model == car_model).Select(serv => serv.consumable).FirstOrDefault();
                // Unit price of the consumable, or 0 if the consumable id matches no row.
                int consumable_cost = _context.Consumables.Where(con => con.id == cons_id).Select(con => con.cost).FirstOrDefault();
                // The service id is found with the same name-and-model lookup as the consumable,
                // so the count below refers to that first matching service.
                int service_id = _context.Services.Where(serv => serv.service == temp_service && serv.car_model == car_model).Select(serv => serv.id).FirstOrDefault();
                // Each unit of quantity is stored as its own Works row (see btn_Save_Click), so
                // counting the rows gives the quantity. Three rows for one service give a count of
                // 3.
                int number_of_services = _context.Works.Where(wk => wk.id_order == order_id && wk.id_service == service_id).Count();
                string temp_str = _context.Consumables.Where(con => con.id == cons_id).Select(con => con.consumable).FirstOrDefault();
                result_model.number = i + 1;
                result_model.service = services_result[i];
                result_model.cost_service = Convert.ToInt32(costs_result[i]);
                result_model.consumable = temp_str;
                result_model.cost_consumable = consumable_cost;
                result_model.consumable_count = number_of_services;
                // With a service price of 1500, a consumable price of 200 and a count of 3, this
                // gives 1500 + 200 × 3 = 2100.
                result_model.cost_final = Convert.ToInt32(costs_result[i]) + consumable_cost * number_of_services;
                // The running total repeats the line-total formula, so summa always equals the sum
                // of the cost_final values returned.
                result_sum += Convert.ToInt32(costs_result[i]) + consumable_cost * number_of_services;
                list_result_of_work.Add(result_model);
            }
            // summa is written only after the loop, so pdf_generate must call this method before
            // it prints the total line.
            summa = result_sum;
            return list_result_of_work;
        }

        /// <summary>
        /// Rebuilds Items_Control from first_list_service and then list_service, giving one row per
        /// service. Each row has four columns: the service name chip, a consumable combo box, a
        /// unit-price chip, and plus, quantity and minus controls. sum_ship1 holds the running
        /// total as text. btn_Save_Click and Print_Click find the combo box, the quantity chip and
        /// the name chip by child position, so the column order built here must stay as it is.
        /// </summary>
        private void btn_Consumbles_Click(object sender, RoutedEventArgs e)
        {
            // Shows the consumables panel using the page's own visibility value and hides the
            // client and services panels.
            Consumables.Visibility = this.Visibility;
            Services.Visibility = Visibility.Hidden;
            Client.Visibility = Visibility.Hidden;
            try
            {
                // Old rows are cleared first, so clicking again rebuilds the list instead of
                // adding duplicate rows.
                if (Items_Control.Items.Count > 0)
                {
                    Items_Control.Items.Clear();
                }
                Consumables.Visibility = this.Visibility;
                Services.Visibility = Visibility.Hidden;
                Client.Visibility = Visibility.Hidden;
                // FindResource throws when the style key is missing, and the catch at the end
                // shows the message. The same style is used for every plus and minus button.
                Style buttonStyle = this.FindResource("MaterialDesignFloatingActionMiniLightButton") as Style;
                // Stored services are built first. Their quantity and consumable come from the
                // saved order, not from defaults.
                if (first_list_service.Count > 0)
                {
                    for (int j = 0; j < first_list_service.Count; j++)
                    {
                        // Row container. Its four children, in order, are the name column, the
                        // combo column, the price column and the quantity column, and
                        // Items_Control holds these panels directly.
                        StackPanel stack_panel = new StackPanel()
                        {
                            Height = 50,
                            Width = 702,
                            Margin = new Thickness(10, 10, 10, 10),
                            Orientation = Orientation.Horizontal,
                            Name = $"stack_panel_{j}"
                        };

                        // Column widths 290 + 90 + 72 + 150 = 602 fit inside the 702-wide row.
                        StackPanel column_1 = new StackPanel
                        {
                            Orientation = Orientation.Horizontal,
                            Height = 50,
                            Width = 290
                        };

                        StackPanel column_2 = new StackPanel()
                        {
                            Orientation = Orientation.Horizontal,
                            Height = 50,
                            Width = 90
                        };

                        StackPanel column_3 = new StackPanel()
                        {
                            Orientation = Orientation.Horizontal,
                            Height = 50,
                            Width = 72
                        };

                        StackPanel column_4 = new StackPanel()
                        {
                            Orientation = Orientation.Horizontal,
                            Height = 50,
                            Width = 150
                        };

                        // Service name chip. btn_Save_Click reads its Content to find the service
                        // id.
                        Chip chip = new Chip()
                        {
                            Name = $"chip_{j}",
                            Content = first_list_service[j],
                            Margin = new Thickness(20, 0, 0, 0)
                        };

                        // Unit-price chip. It starts as "00", which parses as 0, so the first
                        // consumable selection adds its full price difference from 0.
                        Chip chip1 = new Chip()
                        {
                            Name = $"chip1_{j}",
                            Content = "00",
                            Margin = new Thickness(20, 0, 0, 0)
                        };

                        // Offers the consumables of every service with this name for the model now
                        // selected. car_model_id is evaluated here for each row, so the brand and
                        // model boxes must already be set.
                        ComboBox combo_box = new ComboBox()
                        {
                            Width = 70,
                            Name = $"combo_box_{j}",
                            Margin = new Thickness(20, 0, 0, 0),
                            ItemsSource = _context.Database.SqlQuery<string>("SELECT b.consumable FROM Services a, Consumables b WHERE a.consumable = b.id AND a.service = {0} AND a.car_model = {1}", first_list_service[j], car_model_id).ToList()
                        };

                        // Quantity of a stored service: the number of Works rows of this order
                        // whose service has this name. Content starts as a string, and the plus
                        // and minus handlers later store an int; Convert.ToInt32 reads both.
                        Chip chip_sum = new Chip()
                        {
                            Name = $"count_chip_{j}",
                            Content = _context.Database.SqlQuery<string>("SELECT COUNT(*) FROM Services SER, Works WOR WHERE WOR.id_order = {0} AND SER.service = {1} AND WOR.id_service=SER.id", serach_textbox.Text, chip.Content).FirstOrDefault().ToString(),
                            Margin = new Thickness(15, 0, 0, 0)
                        };

                        // The handler attaches before SelectedItem is set below, so the preset
                        // selection already fills the price chip. The handler takes the old price
                        // off the total and adds the new one, each times the row's quantity.
                        combo_box.SelectionChanged += (object sender1, SelectionChangedEventArgs e1) =>
                        {
                            // The old price is read before chip1 is overwritten, so the change in
                            // price can be applied to the total.
                            int old_cost = Convert.ToInt32(chip1.Content);
                            // The new unit price is looked up by the consumable's name, and the
                            // first matching row decides it.
                            chip1.Content = _context.Database.SqlQuery<string>("SELECT cost FROM Consumables WHERE consumable={0}", combo_box.SelectedItem.ToString()).FirstOrDefault().ToString();
                            // The total chip holds text like "1200 руб.". The suffix is stripped,
                            // the number parsed, the price change added and the suffix put back. Text
                            // without the suffix is replaced by the price alone.
                            if (sum_ship1.Content.ToString().EndsWith(" руб."))
                            {
                                sum_ship1.Content = sum_ship1.Content.ToString().Replace(" руб.", "");
                                int count = Convert.ToInt32(sum_ship1.Content);
                                // For example, changing from a 300 consumable to a 450 one with
                                // quantity 2 adds (450 − 300) × 2 = 300 to the total.
                                count += (Convert.ToInt32(chip1.Content) - old_cost) * Convert.ToInt32(chip_sum.Content);
                                sum_ship1.Content = $"{count} руб.";
                            }
                            else
                            {
                                sum_ship1.Content = $"{Convert.ToInt32(chip1.Content)} руб.";
                            }
                        };

                        // Preselects the consumable the stored order uses for this service, which
                        // fires the handler above and fills the price chip. When the query returns
                        // nothing, ToString on null throws, the catch shows the message, and no
                        // further rows are built.
                        combo_box.SelectedItem = _context.Database.SqlQuery<string>("SELECT CON.consumable FROM Consumables CON, Services SER, Works WOR WHERE SER.service = {0} AND WOR.id_order = {1} AND SER.consumable = CON.id AND WOR.id_service=SER.id GROUP BY CON.consumable", chip.Content, serach_textbox.Text).FirstOrDefault().ToString();

                        // The quantity column holds, in order, this plus button, the quantity chip
                        // and the minus button. btn_Save_Click reads the chip as child 1.
                        Button plus = new Button()
                        {
                            Margin = new Thickness(15, 0, 0, 0),
                            Height = 30,
                            Width = 30,
                            Style = buttonStyle,
                            Content = "+"
                        };

                        for (int i = 0; i < Convert.ToInt32(chip_sum.Content); i++)
                        {
                            if (sum_ship1.Content.ToString().EndsWith(" руб."))
                            {
                                sum_ship1.Content = sum_ship1.Content.ToString().Replace(" руб.", "");
                                int count = Convert.ToInt32(sum_ship1.Content);
                                count += Convert.ToInt32(chip1.Content);
                                sum_ship1.Content = $"{count} руб.";
                            }
                            else
                            {
                                sum_ship1.Content = $"{Convert.ToInt32(chip1.Content)} руб.";
                            }
                        }

                        Button button_minus = new Button()
                        {
                            Margin = new Thickness(15, 0, 0, 0),
                            Height = 30,
                            Width = 30,
                            Style = buttonStyle,
                            Content = "-"
                        };

                        // Raises the quantity by one up to a cap of 10 and adds one unit price to
                        // the total. With quantity 3, price 300 and a total of "900 руб.", a click
                        // gives quantity 4 and "1200 руб.".
                        plus.Click += (object sender1, RoutedEventArgs e1) =>
                        {
                            if (Convert.ToInt32(chip_sum.Content) < 10)
                            {
                                // Content becomes a boxed int from here on. Every reader goes
                                // through Convert.ToInt32, so the string and the int forms both
                                // work.
                                chip_sum.Content = Convert.ToInt32(chip_sum.Content) + 1;
                                if (sum_ship1.Content.ToString().EndsWith(" руб."))
                                {
                                    sum_ship1.Content = sum_ship1.Content.ToString().Replace(" руб.", "");
                                    int count = Convert.ToInt32(sum_ship1.Content);
                                    count += Convert.ToInt32(chip1.Content);
                                    sum_ship1.Content = $"{count} руб.";
                                }
                                else
                                {
                                    sum_ship1.Content = $"{Convert.ToInt32(chip1.Content)} руб.";
                                }
                            }
                        };

                        // Lowers the quantity by one, but not below 1, and subtracts one unit
                        // price. A row cannot reach 0 this way; a service is dropped by unticking
                        // it in the grid and rebuilding the rows.
                        button_minus.Click += (object sender1, RoutedEventArgs e1) =>
                        {
                            stack_panel = (StackPanel)button_minus.Parent;
                            Items_Control.Items.Refresh();
                            if (Convert.ToInt32(chip_sum.Content) > 1)
                            {
                                chip_sum.Content = Convert.ToInt32(chip_sum.Content) - 1;
                                if (sum_ship1.Content.ToString().EndsWith(" руб."))
                                {
                                    sum_ship1.Content = sum_ship1.Content.ToString().Replace(" руб.", "");
                                    int count = Convert.ToInt32(sum_ship1.Content);
                                    count -= Convert.ToInt32(chip1.Content);
                                    sum_ship1.Content = $"{count} руб.";
                                }
                                else
                                {
                                    sum_ship1.Content = $"{Convert.ToInt32(chip1.Content)} руб.";
                                }
                            }
                        };

                        // Children are added in a fixed order: name chip in column 1, combo box in
                        // column 2, price chip in column 3, and plus, quantity chip and minus in
                        // column 4. btn_Save_Click and Print_Click index into these positions.
                        column_1.Children.Add(chip);
                        column_2.Children.Add(combo_box);
                        column_3.Children.Add(chip1);
                        column_4.Children.Add(plus);
                        column_4.Children.Add(chip_sum);
                        column_4.Children.Add(button_minus);
                        stack_panel.Children.Add(column_1);
                        stack_panel.Children.Add(column_2);
                        stack_panel.Children.Add(column_3);
                        stack_panel.Children.Add(column_4);
                        Items_Control.Items.Add(stack_panel);
                    }
                    sum_ship1.Content = $"{0} руб.";
                }
                // Newly ticked services get quantity 1 and no preselected consumable, so one must
                // be chosen before Save or Print pass their check.
                for (int j = 0; j < list_service.Count; j++)
                {
                    StackPanel stack_panel = new StackPanel()
                    {
                        Height = 50,
                        Width = 702,
                        Margin = new Thickness(10, 10, 10, 10),
                        Orientation = Orientation.Horizontal,
                        Name = $"stack_panel_{j}"
                    };

                    StackPanel column_1 = new StackPanel()
                    {
                        Orientation = Orientation.Horizontal,
                        Height = 50,
                        Width = 290
                    };

                    StackPanel column_2 = new StackPanel()
                    {
                        Orientation = Orientation.Horizontal,
                        Height = 50,
                        Width = 90
                    };

                    StackPanel column_3 = new StackPanel()
                    {
                        Orientation = Orientation.Horizontal,
                        Height = 50,
                        Width = 72
                    };

                    StackPanel column_4 = new StackPanel()
                    {
                        Orientation = Orientation.Horizontal,
                        Height = 50,
                        Width = 150
                    };

                    Chip chip = new Chip()
                    {
                        Name = $"chip_{j}",
                        Content = list_service[j],
                        Margin = new Thickness(20, 0, 0, 0)
                    };

                    Chip chip1 = new Chip()
                    {
                        Name = $"chip1_{j}",
                        Content = "00",
                        Margin = new Thickness(20, 0, 0, 0)
                    };

                    // Built like the stored-service rows: the choices are the consumables of
                    // services with this name for the currently selected model.
                    ComboBox combo_box = new ComboBox()
                    {
                        Width = 70,
                        Name = $"combo_box_{j}",
                        Margin = new Thickness(20, 0, 0, 0),
                        ItemsSource = _context.Database.SqlQuery<string>("SELECT b.consumable FROM Services a, Consumables b WHERE a.consumable = b.id AND a.service = {0} AND a.car_model = {1}", list_service[j], car_model_id).ToList()
                    };

                    // A new service starts with a quantity of one unit.
                    Chip chip_sum = new Chip()
                    {
                        Name = $"count_chip_{j}",
                        Content = "1",
                        Margin = new Thickness(15, 0, 0, 0)
                    };
                    // Same price-swap logic as for stored rows. Because no selection is preset
                    // here, the handler first runs when the user picks a consumable, starting from
                    // the "00" price.
                    combo_box.SelectionChanged += (object sender1, SelectionChangedEventArgs e1) =>
                    {
                        int old_cost = Convert.ToInt32(chip1.Content);
                        // The price is looked up by the consumable's name, and the first matching
                        // row decides it.
                        chip1.Content = _context.Database.SqlQuery<string>("SELECT cost FROM Consumables WHERE consumable={0}", combo_box.SelectedItem.ToString()).FirstOrDefault().ToString();
                        if (sum_ship1.Content.ToString().EndsWith(" руб."))
                        {
                            sum_ship1.Content = sum_ship1.Content.ToString().Replace(" руб.", "");
                            int count = Convert.ToInt32(sum_ship1.Content);
                            // With quantity 1, picking a 250 consumable after the initial 0 adds
                            // (250 − 0) × 1 = 250.
                            count += (Convert.ToInt32(chip1.Content) - old_cost) * Convert.ToInt32(chip_sum.Content);
                            sum_ship1.Content = $"{count} руб.";
                        }
                        else
                        {
                            sum_ship1.Content = $"{Convert.ToInt32(chip1.Content)} руб.";
                        }
                    };

                    Button plus = new Button()
                    {
                        Margin = new Thickness(15, 0, 0, 0),
                        Height = 30,
                        Width = 30,
                        Style = buttonStyle,
                        Content = "+"
                    };

                    for (int i = 0; i < Convert.ToInt32(chip_sum.Content); i++)
                    {
                        if (sum_ship1.Content.ToString().EndsWith(" руб."))
                        {
                            sum_ship1.Content = sum_ship1.Content.ToString().Replace(" руб.", "");
                            int count = Convert.ToInt32(sum_ship1.Content);
                            count += Convert.ToInt32(chip1.Content);
                            sum_ship1.Content = $"{count} руб.";
                        }
                        else
                        {
                            sum_ship1.Content = $"{Convert.ToInt32(chip1.Content)} руб.";
                        }
                    }

                    Button button_minus = new Button()
                    {
                        Margin = new Thickness(15, 0, 0, 0),
                        Height = 30,
                        Width = 30,
                        Style = buttonStyle,
                        Content = "-"
                    };

                    // Same rule as for stored rows: the quantity is capped at 10, and each click
                    // adds one unit price to the total.
                    plus.Click += (object sender1, RoutedEventArgs e1) =>
                    {
                        if (Convert.ToInt32(chip_sum.Content) < 10)
                        {
                            // Stores an int in Content, which Convert.ToInt32 reads back as easily
                            // as the starting string "1".
                            chip_sum.Content = Convert.ToInt32(chip_sum.Content) + 1;
                            if (sum_ship1.Content.ToString().EndsWith(" руб."))
                            {
                                sum_ship1.Content = sum_ship1.Content.ToString().Replace(" руб.", "");
                                int count = Convert.ToInt32(sum_ship1.Content);
                                count += Convert.ToInt32(chip1.Content);
                                sum_ship1.Content = $"{count} руб.";
                            }
                            else
                            {
                                sum_ship1.Content = $"{Convert.ToInt32(chip1.Content)} руб.";
                            }
                        }
                    };

                    // Same rule as for stored rows: the quantity stops at 1, and each click
                    // subtracts one unit price.
                    button_minus.Click += (object sender1, RoutedEventArgs e1) =>
                    {
                        stack_panel = (StackPanel)button_minus.Parent;
                        Items_Control.Items.Refresh();
                        if (Convert.ToInt32(chip_sum.Content) > 1)
                        {
                            chip_sum.Content = Convert.ToInt32(chip_sum.Content) - 1;
                            if (sum_ship1.Content.ToString().EndsWith(" руб."))
                            {
                                sum_ship1.Content = sum_ship1.Content.ToString().Replace(" руб.", "");
                                int count = Convert.ToInt32(sum_ship1.Content);
                                count -= Convert.ToInt32(chip1.Content);
                                sum_ship1.Content = $"{count} руб.";
                            }
                            else
                            {
                                sum_ship1.Content = $"{Convert.ToInt32(chip1.Content)} руб.";
                            }
                        }
                    };

                    // Same child order as the stored-service rows, so Save and Print can treat
                    // both kinds of row alike.
                    column_1.Children.Add(chip);
                    column_2.Children.Add(combo_box);
                    column_3.Children.Add(chip1);
                    column_4.Children.Add(plus);
                    column_4.Children.Add(chip_sum);
                    column_4.Children.Add(button_minus);
                    stack_panel.Children.Add(column_1);
                    stack_panel.Children.Add(column_2);
                    stack_panel.Children.Add(column_3);
                    stack_panel.Children.Add(column_4);
                    Items_Control.Items.Add(stack_panel);
                }
                sum_ship1.Content = $"{0} руб.";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Saves the edited order. It checks that rows exist, that every client and vehicle field
        /// is filled with an 11-character phone number, and that every row has a consumable chosen.
        /// It then updates the client and vehicle entities and rewrites the order and its Works
        /// rows inside a transaction. Any exception is shown in a message box.
        /// </summary>
        private void btn_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no rows built by btn_Consumbles_Click there is nothing to save, so the
                // final else shows a message instead.
                if (Items_Control.Items.Count > 0)
                {
                    bool is_combo_selection = false;
                    // Every text field must be non-empty, both combo boxes must have a selection,
                    // and the phone must be exactly 11 characters long.
                    if ((tb_surname.Text != "") && (tb_name.Text != "") && (tb_patronymic.Text != "") && (tb_phone_number.Text != "") && (tb_phone_number.Text.Length == 11) && (tb_VIN.Text != "") && (Car_brand_cb.SelectedItem != null) && (Car_model_cb.SelectedItem != null) && (tb_mileage.Text != "") && (tb_state_number.Text != "") && (tb_body_number.Text != ""))
                    {
                        // Each item is a row panel from btn_Consumbles_Click. Child 1 is the combo
                        // column, and the combo box is its first child.
                        foreach (StackPanel item in Items_Control.Items)
                        {
                            StackPanel st = (StackPanel)item.Children[1];
                            ComboBox combo_box_temp = (ComboBox)st.Children[0];
                            if (combo_box_temp.SelectedItem == null)
                            {
                                // The flag stops the save after the first row without a
                                // consumable. A message is shown for that row only.
                                is_combo_selection = true;
                                MessageBox.Show("Указаны не все расходники");
                                break;
                            }

                        }
                        if (is_combo_selection == false)
                        {

                            // The order number is taken from the search box again, so it must
                            // still hold the order that was loaded.
                            int order_id = Convert.ToInt32(serach_textbox.Text);
                            // The order's stored vehicle id is used to find the client and vehicle
                            // entities to edit.
                            int vechicle_id = _context.Order.Where(order => order.id == order_id).Select(order => order.vechicle).FirstOrDefault();
                            // The order keeps the worker it was assigned.
                            int worker_id = _context.Order.Where(order => order.id == order_id).Select(order => order.worker).FirstOrDefault().Value;

                            // .Value throws when the vehicle has no client or is not found, and
                            // the catch shows the message before anything is written.
                            int client_id = _context.Vehicle.Where(work => work.id == vechicle_id).Select(work => work.client).FirstOrDefault().Value;
                            // Loads the tracked client entity. The edits below are written by the
                            // SaveChanges that follows.
                            Client client_upd = _context.Client.Where(clc => clc.id == client_id).Select(clc => clc).FirstOrDefault();
                            client_upd.surname = tb_surname.Text;
                            client_upd.name = tb_name.Text;
                            client_upd.patronymic = tb_patronymic.Text;
                            client_upd.phone_number = tb_phone_number.Text;
                            // The client is saved before the vehicle because the phone lookup two
                            // steps below queries the database, which must already hold the new
                            // phone number.
                            _context.SaveChanges();
                            Vehicle vehicle_upd = _context.Vehicle.Where(work => work.id == vechicle_id).Select(work => work).FirstOrDefault();
                            // The vehicle's owner is set to the first client with this phone
                            // number, which is the edited client unless another client has the
                            // same number.
                            vehicle_upd.client = _context.Client.Where(client => client.phone_number == tb_phone_number.Text).Select(client => client.id).FirstOrDefault();
                            // car_model_id reads the brand and model boxes as they are now, so a
                            // changed model is stored here.
                            vehicle_upd.car_model = car_model_id;
                            vehicle_upd.state_number = tb_state_number.Text;
                            // Mileage text that is not a number throws here. By then the client
                            // edits are already saved, while the vehicle edits and the order
                            // rewrite are not.
                            vehicle_upd.mileage = Convert.ToInt32(tb_mileage.Text);
                            vehicle_upd.VIN = tb_VIN.Text;
                            vehicle_upd.body_number = tb_body_number.Text;
                            // The vehicle is saved before the transaction because the order insert
                            // finds the vehicle by the VIN now in tb_VIN.
                            _context.SaveChanges();
                            // The order is deleted and written again in one transaction, so a
                            // failed insert leaves the stored order as it was.
                            using (var transaction = _context.Database.BeginTransaction())
                            {
                                // The Works rows of the order are deleted first, then the order
                                // row they refer to through id_order.
                                _context.Database.ExecuteSqlCommand($"DELETE FROM `Works` WHERE id_order={Convert.ToInt32(serach_textbox.Text)}");
                                _context.Database.ExecuteSqlCommand($"DELETE FROM `Order` WHERE id={Convert.ToInt32(serach_textbox.Text)}");
                                // The order is written again under its own number, so its act and
                                // the number on it stay valid.
                                _context.Database.ExecuteSqlCommand($"INSERT INTO `Order` (id, vechicle, worker, `status`, repair_start_date, repair_completion_date, request_date, transfer_date) " +
                            $"VALUES({order_id}, {_context.Vehicle.Where(vehicle => vehicle.VIN == tb_VIN.Text).Select(vehicle => vehicle.id).FirstOrDefault()}, {worker_id}, {1}, '{DateTime.Now:yyyy-MM-dd HH:mm:ss}', '{DateTime.Now:yyyy-MM-dd HH:mm:ss}', '{DateTime.Now:yyyy-MM-dd HH:mm:ss}', '{DateTime.Now:yyyy-MM-dd HH:mm:ss}')");
                                // For each row, one Works row is inserted per unit of quantity.
                                // The service is found from the car model, the row's service name
                                // and the chosen consumable.
                                foreach (StackPanel items in Items_Control.Items)
                                {
                                    StackPanel st = (StackPanel)items.Children[1];
                                    ComboBox combo_temp = (ComboBox)st.Children[0];
                                    st = (StackPanel)items.Children[3];
                                    Chip chip_temp = (Chip)st.Children[1];
                                    // The chosen consumable's id is found by name. The first match
                                    // is used, and 0 when there is none.
                                    int cons_id = _context.Consumables.Where(cons => cons.consumable == combo_temp.SelectedItem.ToString()).Select(cons => cons.id).FirstOrDefault();
                                    // The service name comes from the name chip, the first child
                                    // of column 0.
                                    Chip chip_service = (Chip)((StackPanel)items.Children[0]).Children[0];
                                    // The quantity chip is child 1 of the quantity column read
                                    // above, and its value sets the number of inserts.
                                    for (int i = 0; i < Convert.ToInt32(chip_temp.Content); i++)
                                    {
                                        // Each loop pass inserts one Works row, so a quantity of 3
                                        // gives three identical rows. The service id comes from
                                        // the current model, the row's service name and the chosen
                                        // consumable, and is 0 when none matches.
                                        _context.Database.ExecuteSqlCommand($"INSERT INTO Works (id_order, id_service) VALUES({order_id}, {_context.Services.Where(serv => serv.car_model == car_model_id && serv.service == chip_service.Content.ToString() && serv.consumable == cons_id).Select(serv => serv.id).Distinct().FirstOrDefault()})");
                                    }
                                }
                                // Only Commit keeps the changes. If an exception is thrown
                                // earlier, the transaction is disposed without a commit and the
                                // delete and inserts are rolled back.
                                transaction.Commit();
                            }
                            MessageBox.Show("Заказ изменен");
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

        /// <summary>
        /// Shows only the client panel and hides the services and consumables panels.
        /// </summary>
        private void btn_Client_Click(object sender, RoutedEventArgs e)
        {
            Client.Visibility = Visibility.Visible;
            Services.Visibility = Visibility.Hidden;
            Consumables.Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// Lists every service of the selected model in data_grid. Services the loaded order has
        /// are ticked and listed first, and the rest follow unticked. Both tick lists are cleared
        /// first, so ticks from an earlier visit are lost and first_list_service is rebuilt from
        /// the order.
        /// </summary>
        private void btn_Service_Click(object sender, RoutedEventArgs e)
        {
            list_service.Clear();
            first_list_service.Clear();
            Services.Visibility = this.Visibility;
            Consumables.Visibility = Visibility.Hidden;
            Client.Visibility = Visibility.Hidden;
            try
            {
                // Non-numeric text in the search box throws here, and the catch shows the message.
                int order_id = Convert.ToInt32(serach_textbox.Text);
                // One entry per Works row, so a service stored with quantity 2 appears twice. The
                // ids are nullable to match the column.
                List<int?> wk_list = _context.Works.Where(work=>work.id_order==order_id).Select(work => work.id_service).ToList();
                // Only services of the selected model are listed.
                List<int> services_ids = _context.Services.Where(serv => serv.car_model == car_model_id).Select(serv => serv.id).ToList();
                List<ServiceRow> info = new List<ServiceRow>();
                // Only ids found in the order's Works rows pass this filter, and they come out in
                // the order of services_ids.
                foreach (var item in services_ids.Where(item => wk_list.Contains(item)))
                {
                    
                    ServiceRow model = new ServiceRow()
                    {
                        HasThisService = true
                    };
                    model.service = _context.Services.Where(serv => serv.id == item).Select(serv => serv.service).FirstOrDefault();
                    // The cast to int throws when the service has no cost, and the catch then
                    // shows the message.
                    model.cost = (int)_context.Services.Where(serv => serv.id == item).Select(serv => serv.cost).FirstOrDefault();

                    info.Add(model);
                }
                // Removing every stored id leaves only the services the order does not have.
                // Duplicate entries in wk_list just repeat a removal that has already been done.
                for (int i = 0; i < wk_list.Count; i++)
                {
                    services_ids.RemoveAll(item => wk_list[i] == item);
                }

                for (int i = 0; i < services_ids.Count; i++)
                {
                    ServiceRow model = new ServiceRow()
                    {
                        HasThisService = false
                    };
                    int service_id = services_ids[i];
                    model.service = _context.Services.Where(serv => serv.id == service_id).Select(serv => serv.service).FirstOrDefault();
                    model.cost = (int)_context.Services.Where(serv => serv.id == service_id).Select(serv => serv.cost).FirstOrDefault();

                    info.Add(model);
                }
                // Keeps the first row for each name. Stored rows were added first, so a name that
                // is both stored and unstored (for example under two consumables) shows once,
                // ticked.
                List<ServiceRow> temp_list = info.GroupBy(x => x.service)
                                    .Select(x => x.First()).ToList();
                // Built from info rather than temp_list, so two stored services with the same name
                // add that name twice.
                first_list_service = info.Where(x => x.HasThisService == true)
                    .Select(x => x.service).ToList();
                // The grid shows the deduplicated rows, and service1_selected_Click reads the
                // selected one as a ServiceRow.
                data_grid.ItemsSource = temp_list;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Blocks input whose first character is a digit, so the surname field takes no digits.
        /// </summary>
        private void tb_surname_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (char.IsDigit(e.Text, 0))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same rule as the surname: input starting with a digit is rejected.
        /// </summary>
        private void tb_name_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (char.IsDigit(e.Text, 0))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same rule as the surname: input starting with a digit is rejected.
        /// </summary>
        private void tb_patronymic_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (char.IsDigit(e.Text, 0))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only digits pass, so the 11-character check in Save and Print counts digits typed in
        /// this field.
        /// </summary>
        private void tb_phone_number_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!char.IsDigit(e.Text, 0))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// VIN: only letters and digits pass.
        /// </summary>
        private void tb_VIN_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!char.IsLetterOrDigit(e.Text, 0))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only digits pass, which lets Convert.ToInt32 in btn_Save_Click read typed mileage.
        /// </summary>
        private void tb_mileage_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!char.IsDigit(e.Text, 0))
            {
                e.Handled = true;
            }
        }

        private void tb_state_number_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        private void tb_body_number_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        /// <summary>
        /// Fills the client and vehicle fields of the order whose number is in the search box. The
        /// brand and model boxes are set from the vehicle's model, with the model list reloaded for
        /// that brand. Errors, including an unknown order number, are shown in a message box.
        /// </summary>
        private void btn_serach_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int order_id = Convert.ToInt32(serach_textbox.Text);
                int vechicle_id = _context.Order.Where(order => order.id == order_id).Select(order => order.vechicle).FirstOrDefault();
                // When the order is missing, the vehicle id is 0, no vehicle is found, and .Value
                // throws. The message is shown from the catch, before the null check below.
                int client_id = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.client).FirstOrDefault().Value;
                if (_context.Order.Where(order => order.id == order_id).FirstOrDefault() != null)
                {
                    tb_surname.Text = _context.Client.Where(cl => cl.id == client_id).Select(cl => cl.surname).FirstOrDefault();
                    int model_index = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.car_model).FirstOrDefault();
                    // The brand index is the brand id minus 1, the reverse of the +1 in
                    // car_model_id. A brand id of 3 selects index 2.
                    Car_brand_cb.SelectedIndex = _context.Car_model.Where(model => model.id == model_index).Select(model => model.car_Brand).FirstOrDefault().Value - 1;
                    // The model list is reloaded here because setting SelectedIndex above may not
                    // change the selection and so may not fire Car_brand_cb_SelectionChanged.
                    List<string> result_model = _context.Database.SqlQuery<string>($"SELECT car_model FROM Car_model WHERE car_brand = {Car_brand_cb.SelectedIndex + 1}").ToList();
                    Car_model_cb.ItemsSource = result_model;
                    // The model is selected by name, so it must match an entry in the list just
                    // loaded.
                    Car_model_cb.SelectedItem = _context.Car_model.Where(model => model.id == model_index).Select(model => model.car_Model).FirstOrDefault();
                    tb_name.Text = _context.Client.Where(cl => cl.id == client_id).Select(cl => cl.name).FirstOrDefault();
                    tb_patronymic.Text = _context.Client.Where(cl => cl.id == client_id).Select(cl => cl.patronymic).FirstOrDefault();
                    tb_phone_number.Text = _context.Client.Where(cl => cl.id == client_id).Select(cl => cl.phone_number).FirstOrDefault();
                    tb_VIN.Text = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.VIN).FirstOrDefault();
                    // Mileage is stored as a number and shown as text; btn_Save_Click parses it
                    // back.
                    tb_mileage.Text = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.mileage).FirstOrDefault().ToString();
                    tb_state_number.Text = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.state_number).FirstOrDefault();
                    tb_body_number.Text = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.body_number).FirstOrDefault();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reloads the model list for brand id SelectedIndex + 1 whenever the brand changes, so the
        /// model box only offers that brand's models.
        /// </summary>
        private void Car_brand_cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                List<string> result_model = _context.Database.SqlQuery<string>($"SELECT car_model FROM Car_model WHERE car_brand = {Car_brand_cb.SelectedIndex + 1}").ToList();
                Car_model_cb.ItemsSource = result_model;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Toggles the service under the clicked check box. A stored service is removed from
        /// first_list_service. A new service is added to list_service, or removed if it was already
        /// there. The clicked row must also be the selected grid row; when nothing is selected,
        /// selected_service is null and the catch shows the error.
        /// </summary>
        private void service1_selected_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ServiceRow selected_service = data_grid.SelectedItem as ServiceRow;
                if (first_list_service.Contains(selected_service.service))
                {
                    first_list_service.Remove(selected_service.service);

                }
                else if (!list_service.Contains(selected_service.service))
                {
                    list_service.Add(selected_service.service);
                }
                else
                {
                    list_service.Remove(selected_service.service);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Deletes the order in the search box together with its Works rows, after clearing every
        /// field and both combo boxes. An empty search box only shows a message.
        /// </summary>
        private void btn_del_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (serach_textbox.Text != "")
                {
                    // The number is parsed before the box is cleared on the next line, because the
                    // deletes below need it.
                    int order_id = Convert.ToInt32(serach_textbox.Text);
                    serach_textbox.Text = "";
                    tb_surname.Text = "";
                    tb_name.Text = "";
                    tb_patronymic.Text = "";
                    tb_phone_number.Text = "";
                    tb_VIN.Text = "";
                    tb_mileage.Text = "";
                    tb_state_number.Text = "";
                    tb_body_number.Text = "";
                    // Setting the brand index to -1 fires Car_brand_cb_SelectionChanged, which
                    // reloads the model list for brand id 0.
                    Car_brand_cb.SelectedIndex = -1;
                    Car_model_cb.SelectedIndex = -1;
                    // Works rows go first, then the order they point to through id_order. The two
                    // commands run one after the other.
                    _context.Database.ExecuteSqlCommand($"DELETE FROM `Works` WHERE id_order={order_id}");
                    _context.Database.ExecuteSqlCommand($"DELETE FROM `Order` WHERE id={order_id}");
                    MessageBox.Show("Заказ удален");
                }
                else
                {
                    MessageBox.Show("Заказ не указан");
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
        /// <summary>
        /// Runs the same checks as btn_Save_Click (rows present, all fields filled, an 11-character
        /// phone, a consumable on every row) and then builds the PDF. Exceptions from pdf_generate
        /// and fill_print_pagt are caught and shown here.
        /// </summary>
        private void Print_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Items_Control.Items.Count > 0)
                {
                    bool is_combo_selection = false;
                    if ((tb_surname.Text != "") && (tb_name.Text != "") && (tb_patronymic.Text != "") && (tb_phone_number.Text != "") && (tb_phone_number.Text.Length == 11) && (tb_VIN.Text != "") && (Car_brand_cb.SelectedItem != null) && (Car_model_cb.SelectedItem != null) && (tb_mileage.Text != "") && (tb_state_number.Text != "") && (tb_body_number.Text != ""))
                    {
                        foreach (StackPanel item in Items_Control.Items)
                        {
                            StackPanel st = (StackPanel)item.Children[1];
                            ComboBox combo_box_temp = (ComboBox)st.Children[0];
                            if (combo_box_temp.SelectedItem == null)
                            {
                                is_combo_selection = true;
                                MessageBox.Show("Указаны не все расходники");
                                break;
                            }

                        }
                        if (is_combo_selection == false)
                        {
                            // The act's service table comes from the database through
                            // fill_print_pagt, so row changes not yet saved are not printed, while
                            // the header fields come from the current text boxes.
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

        /// <summary>
        /// Builds the acceptance-transfer act with MigraDoc in two A4 portrait sections. The first
        /// holds the title, the header, the client and vehicle tables and an equipment checklist.
        /// The second holds a blank damage table, the services table from fill_print_pagt, the
        /// total and the signature blocks. It renders the document to a PDF file and opens it.
        /// </summary>
        public void pdf_generate()
        {
            Document document = new Document();
            Section section = document.AddSection();
            section.PageSetup.PageFormat = PageFormat.A4;
            section.PageSetup.Orientation = MigraDoc.DocumentObjectModel.Orientation.Portrait;

            // установить поля страницы
            section.PageSetup.BottomMargin = 10;
            // MigraDoc reads a plain double as points, so these margins are 10 points.
            section.PageSetup.TopMargin = 10;

            // добавление параграфа
            Paragraph paragraph = section.AddParagraph();


            //с new Font
            double i1 = 36;
            // A 36-point font for the title. The font variable is reassigned with new sizes for
            // later parts of the document.
            Font font = new Font("Times New Roman", i1);


            // с ApplyFont
            paragraph.Format.Font.ApplyFont(font);


            // установить выравнивание параграфа по центру. Possible values are Left, Center, Right, Justify.
            paragraph.Format.Alignment = ParagraphAlignment.Center;

            // добавить текст и разрыв строки                       
            paragraph.AddText("Акт приемки-передачи");
            paragraph.AddLineBreak();


            // The next paragraph's font is set to 14 points before it is applied.
            i1 =14;
            font = new Font("Times New Roman", i1);

            Paragraph paragraph1 = section.AddParagraph();
            paragraph1.Format.Font.ApplyFont(font);
            paragraph1.Format.Alignment = ParagraphAlignment.Center;
            // An empty paragraph with a line break acts only as vertical space between the title
            // and the header table.
            paragraph1.AddText("");
            paragraph1.AddLineBreak();

            // Two 249-point columns add up to 498, the width every full-width table below uses.
            Table table1 = new Table();
            table1.Borders.Width = 1;
            table1.AddColumn(249).Format.Alignment = ParagraphAlignment.Center;
            table1.AddColumn(249).Format.Alignment = ParagraphAlignment.Center;

            Row row = table1.AddRow();

            i1 = 18;
            font = new Font("Times New Roman", i1);
            Cell left = row.Cells[0];
            left.Format.Font.Color = Colors.Black;                    
            // The left header cell gets a font but no text, so it stays empty.
            left.Format.Font.ApplyFont(font);

            i1 = 14;
            font = new Font("Times New Roman", i1);
            Cell right = row.Cells[1];           
            right.Format.Font.Color = Colors.Black;
            right.Format.Font.ApplyFont(font);
            // The right header cell holds four fixed lines, one per paragraph.
            right.AddParagraph("ООО Telneza");
            right.AddParagraph("г. Примерный, ул. Тестовая 1");
            right.AddParagraph("8-900-000-00-01");
            right.AddParagraph("8-900-000-00-02");


            // At this point LastSection is the one section made above, so the table follows the
            // paragraphs already there.
            document.LastSection.Add(table1);


            i1 = 20;
            font = new Font("Times New Roman", i1);

            Paragraph paragraph2 = section.AddParagraph();
            paragraph2.Format.Font.ApplyFont(font);
            paragraph2.AddText("Основная информация о клиенте и автомобиле");

            // Three 166-point columns (498 in all). Only cells 1 and 2 get text, so the first
            // column stays blank.
            table1 = new Table();
            table1.Borders.Width = 1;
            table1.AddColumn(166).Format.Alignment = ParagraphAlignment.Left;
            table1.AddColumn(166).Format.Alignment = ParagraphAlignment.Left;
            table1.AddColumn(166).Format.Alignment = ParagraphAlignment.Left;

            Row row1 = table1.AddRow();

            i1 = 14;
            font = new Font("Times New Roman", i1);
            Cell left1 = row1.Cells[1];
            left1.Format.Font.Color = Colors.Black;
            left1.Format.Font.ApplyFont(font);
            left1.AddParagraph("Номер заказа");
            // The order number is printed as typed in the search box.
            left1.AddParagraph($"{serach_textbox.Text}");
            Cell right1 = row1.Cells[2];
            right1.Format.Font.Color = Colors.Black;
            right1.Format.Font.ApplyFont(font);
            right1.AddParagraph("Дата");

            // Today's date with a two-digit day, month and year separated by dots.
            right1.AddParagraph(DateTime.Now.ToString("dd.MM.yy"));
            document.LastSection.Add(table1);
            table1 = new Table();
            table1.Borders.Width = 1;
            table1.AddColumn(498).Format.Alignment = ParagraphAlignment.Left;
            Row row2 = table1.AddRow();
            i1 = 14;
            font = new Font("Times New Roman", i1);
            Cell left2 = row2.Cells[0];
            // Hiding the top border lets this table sit under the previous one like one continuous
            // form.
            left2.Borders.Top.Visible = false;
            left2.Format.Font.Color = Colors.Black;
            left2.Format.Font.ApplyFont(font);
            left2.AddParagraph("Идентификационный номер (VIN)");
            left2.AddParagraph($"{tb_VIN.Text}");
            document.LastSection.Add(table1);
            table1 = new Table();
            table1.Borders.Width = 1;
            table1.AddColumn(398).Format.Alignment = ParagraphAlignment.Left;
            table1.AddColumn(100).Format.Alignment = ParagraphAlignment.Left;
            Row row3 = table1.AddRow();
            i1 = 14;
            font = new Font("Times New Roman", i1);
            Cell left3 = row3.Cells[0];
            left3.Borders.Top.Visible = false;
            left3.Format.Font.Color = Colors.Black;
            left3.Format.Font.ApplyFont(font);
            left3.AddParagraph("Марка и модель автомобиля");
            // Brand and model are joined with a space. The ?. operators give an empty part if a
            // box has no selection.
            left3.AddParagraph($"{Car_brand_cb.SelectedItem?.ToString() + " " + Car_model_cb.SelectedItem?.ToString()}");
            Cell right3 = row3.Cells[1];
            right3.Borders.Top.Visible = false;
            right3.Format.Font.Color = Colors.Black;
            right3.Format.Font.ApplyFont(font);
            right3.AddParagraph("Год выпуска");
            // The release year is read for the selected model. A model that is not found prints
            // as 0.
            int temp_int = Convert.ToInt32(_context.Car_model.Where(mdl => mdl.id == car_model_id).Select(mdl => mdl.year_of_release).FirstOrDefault());
            // The year prints as 0 when the model lookup finds nothing.
            right3.AddParagraph(temp_int.ToString());
            document.LastSection.Add(table1);
            table1 = new Table();
            table1.Borders.Width = 1;
            // Four columns of 150 + 100 + 120 + 128 = 498 points.
            table1.AddColumn(150).Format.Alignment = ParagraphAlignment.Left;
            table1.AddColumn(100).Format.Alignment = ParagraphAlignment.Left;
            table1.AddColumn(120).Format.Alignment = ParagraphAlignment.Left;
            table1.AddColumn(128).Format.Alignment = ParagraphAlignment.Left;
            Row row4 = table1.AddRow();
            row4.Height = -40;
            i1 =14;
            font = new Font("Times New Roman", i1);
            Cell left4 = row4.Cells[0];
            left4.Borders.Top.Visible = false;
            left4.Format.Font.Color = Colors.Black;
            left4.Format.Font.ApplyFont(font);
            left4.AddParagraph("Регистрационный знак");
            left4.AddParagraph($"{tb_state_number.Text}");
            Cell right4 = row4.Cells[1];
            right4.Borders.Top.Visible = false;
            right4.Format.Font.Color = Colors.Black;
            right4.Format.Font.ApplyFont(font);
            right4.AddParagraph("Пробег");
            right4.AddParagraph($"{tb_mileage.Text}");
            Cell right_right1 = row4.Cells[2];
            right_right1.Borders.Top.Visible = false;
            right_right1.Format.Font.Color = Colors.Black;
            right_right1.Format.Font.ApplyFont(font);
            right_right1.AddParagraph("Количество");
            right_right1.AddParagraph("топлива");
            Cell right_right2 = row4.Cells[3];
            right_right2.Borders.Top.Visible = false;
            right_right2.Format.Font.Color = Colors.Black;
            right_right2.Format.Font.ApplyFont(font);
            // A small 4-column table of 32-point columns (4 × 32 = 128, the width of the cell it
            // goes into) with fuel fractions in the first row.
            Table complect_table = new Table();
            complect_table.Borders.Width = 1;
            complect_table.AddColumn(32).Format.Alignment = ParagraphAlignment.Center;
            complect_table.AddColumn(32).Format.Alignment = ParagraphAlignment.Center;
            complect_table.AddColumn(32).Format.Alignment = ParagraphAlignment.Center;
            complect_table.AddColumn(32).Format.Alignment = ParagraphAlignment.Center;
            Row complect_row1 = complect_table.AddRow();
            Cell complect_row1_1 = complect_row1.Cells[0];
            complect_row1_1.Borders.Top.Visible = false;
            complect_row1_1.Format.Font.Color = Colors.Black;
            complect_row1_1.Format.Font.ApplyFont(font);
            complect_row1_1.AddParagraph("1/4");
            Cell complect_row1_2 = complect_row1.Cells[1];
            complect_row1_2.Borders.Top.Visible = false;
            complect_row1_2.Format.Font.Color = Colors.Black;
            complect_row1_2.Format.Font.ApplyFont(font);
            complect_row1_2.AddParagraph("1/2");
            Cell complect_row1_3 = complect_row1.Cells[2];
            complect_row1_3.Borders.Top.Visible = false;
            complect_row1_3.Format.Font.Color = Colors.Black;
            complect_row1_3.Format.Font.ApplyFont(font);
            complect_row1_3.AddParagraph("3/4");
            Cell complect_row1_4 = complect_row1.Cells[3];
            complect_row1_4.Borders.Top.Visible = false;
            complect_row1_4.Format.Font.Color = Colors.Black;
            complect_row1_4.Format.Font.ApplyFont(font);
            complect_row1_4.AddParagraph("1");
            // An empty second row, left for marking the fuel level by hand.
            complect_table.AddRow();
            // The small table goes into the last cell through a TextFrame, because the cell takes
            // a frame here rather than the table itself.
            TextFrame textFrame = new TextFrame();
            textFrame.Add(complect_table);
            right_right2.Add(textFrame);

            document.LastSection.Add(table1);

            table1 = new Table();
            table1.Borders.Width = 1;
            table1.AddColumn(498).Format.Alignment = ParagraphAlignment.Left;
            Row row5 = table1.AddRow();
            i1 = 14;
            font = new Font("Times New Roman", i1);
            Cell left5 = row5.Cells[0];
            left5.Borders.Top.Visible = false;
            left5.Format.Font.Color = Colors.Black;
            left5.Format.Font.ApplyFont(font);
            left5.AddParagraph("Владелец автомобиля");
            // Surname, name and patronymic are joined with single spaces.
            left5.AddParagraph($"{tb_surname.Text + " " + tb_name.Text + " " + tb_patronymic.Text}");
            document.LastSection.Add(table1);
            table1 = new Table();
            table1.Borders.Width = 1;
            table1.AddColumn(498).Format.Alignment = ParagraphAlignment.Left;
            Row row6 = table1.AddRow();
            i1 = 14;
            font = new Font("Times New Roman", i1);
            Cell left6 = row6.Cells[0];
            left6.Borders.Top.Visible = false;
            left6.Format.Font.Color = Colors.Black;
            left6.Format.Font.ApplyFont(font);
            left6.AddParagraph("Номер телефона");
            left6.AddParagraph($"{tb_phone_number.Text}");;
            document.LastSection.Add(table1);
            table1 = new Table();
            table1.Borders.Width = 1;
            table1.AddColumn(498).Format.Alignment = ParagraphAlignment.Left;
            Row row7 = table1.AddRow();
            i1 = 14;
            font = new Font("Times New Roman", i1);
            Cell left7 = row7.Cells[0];
            left7.Borders.Top.Visible = false;
            left7.Format.Font.Color = Colors.Black;
            left7.Format.Font.ApplyFont(font);
            left7.AddParagraph("Доверенное лицо");
            // An empty second paragraph leaves a blank line to fill in by hand.
            left7.AddParagraph("");
            document.LastSection.Add(table1);
            table1 = new Table();
            table1.Borders.Width = 1;
            table1.AddColumn(498).Format.Alignment = ParagraphAlignment.Left;
            Row row8 = table1.AddRow();
            i1 = 14;
            font = new Font("Times New Roman", i1);
            Cell left8 = row8.Cells[0];
            left8.Borders.Top.Visible = false;
            left8.Format.Font.Color = Colors.Black;
            left8.Format.Font.ApplyFont(font);
            left8.AddParagraph("Адрес, телефон");
            left8.AddParagraph("");
            document.LastSection.Add(table1);

            table1 = new Table();
            table1.Borders.Width = 1;
            table1.AddColumn(498).Format.Alignment = ParagraphAlignment.Left;
            Row row9 = table1.AddRow();
            i1 = 14;
            font = new Font("Times New Roman", i1);
            Cell left9 = row9.Cells[0];
            left9.Borders.Top.Visible = false;
            left9.Format.Font.Color = Colors.Black;
            left9.Format.Font.ApplyFont(font);
            left9.AddParagraph("Номера основных агрегатов:");
            // Only the body number is filled from the form. The engine number line stays blank.
            left9.AddParagraph("Номер кузова: " + tb_body_number.Text);
            left9.AddParagraph("Номер двигателя:");
            document.LastSection.Add(table1);


            i1 = 14;
            font = new Font("Times New Roman", i1);

            // Another empty spacer paragraph before the equipment block.
            Paragraph paragraph3 = section.AddParagraph();
            paragraph3.Format.Font.ApplyFont(font);
            paragraph3.Format.Alignment = ParagraphAlignment.Center;
            paragraph3.AddText("");
            paragraph3.AddLineBreak();



            // The equipment block is one 498-point cell holding its title and, through a
            // TextFrame, a nested two-column checklist.
            table1 = new Table();
            table1.Borders.Width = 2;
            table1.Rows.HeightRule = RowHeightRule.Auto;
            table1.AddColumn(498).Format.Alignment = ParagraphAlignment.Center;
            Row example_row1 = table1.AddRow();
            i1 = 16;
            font = new Font("Times New Roman", i1);
            Cell example_left = example_row1.Cells[0];
            example_left.Borders.Bottom.Visible = false;
            example_left.Format.Font.Color = Colors.Black;
            example_left.Format.Font.ApplyFont(font);
            example_left.AddParagraph("Комплектация автомобиля");
            Table complectation_table = new Table();
            complectation_table.Borders.Width = 2;
            complectation_table.AddColumn(249).Format.Alignment = ParagraphAlignment.Left;
            complectation_table.AddColumn(249).Format.Alignment = ParagraphAlignment.Left;
            Row end_row1 = complectation_table.AddRow();
            Cell left10 = end_row1.Cells[0];
            // The border between the two checklist columns is hidden on both sides so they read as
            // one list.
            left10.Borders.Right.Visible = false;
            left10.Format.Font.Color = Colors.Black;
            i1 = 10;
            font = new Font("Times New Roman", i1);
            left10.Format.Font.ApplyFont(font);
            // Empty paragraphs between the items space the checklist lines apart.
            left10.AddParagraph("");
            left10.AddParagraph("⬜  ⬜  ⬜  Щетки стеклоочистителя");
            left10.AddParagraph("");
            left10.AddParagraph("⬜  ⬜  ⬜  ⬜  Литые диски");
            left10.AddParagraph("");
            left10.AddParagraph("⬜  ⬜  ⬜  ⬜  Колпаки колес");
            left10.AddParagraph("");
            left10.AddParagraph("⬜  ⬜  ⬜  ⬜  Секретные болты");
            left10.AddParagraph("");
            left10.AddParagraph("⬜  Запасное колесо");
            left10.AddParagraph("");
            left10.AddParagraph("⬜  Домкрат");
            left10.AddParagraph("");
            left10.AddParagraph("⬜  Знак аварийной остановки");
            left10.AddParagraph("");
            left10.AddParagraph("⬜  Огнетушитель");
            left10.AddParagraph("");
            left10.AddParagraph("⬜  Аптечка");
            left10.AddParagraph("");
            left10.AddParagraph("⬜  Пробка бензобака");
            left10.AddParagraph("");
            left10.AddParagraph("⬜  Антенна");
            Cell left11 = end_row1.Cells[1];
            left11.Borders.Left.Visible = false;
            left11.Format.Font.Color = Colors.Black;
            i1 = 10;
            font = new Font("Times New Roman", i1);
            left11.Format.Font.ApplyFont(font);
            left11.AddParagraph("");
            left11.AddParagraph("⬜  Магнитола");
            left11.AddParagraph("");
            left11.AddParagraph("⬜  CD, аудиокасеты");
            left11.AddParagraph("");
            left11.AddParagraph("⬜  Мобильный телефон");
            left11.AddParagraph("");
            left11.AddParagraph("⬜  Зарядное устройство");
            left11.AddParagraph("");
            left11.AddParagraph("⬜  Радар-детектор");
            left11.AddParagraph("");
            left11.AddParagraph("⬜  Пепельница");
            left11.AddParagraph("");
            left11.AddParagraph("⬜  Прикуриватель");
            left11.AddParagraph("");
            left11.AddParagraph("⬜  Ключ от машины");
            left11.AddParagraph("");
            left11.AddParagraph("⬜  Брелок сигнализации");
            left11.AddParagraph("");
            left11.AddParagraph("⬜  __________________________");
            left11.AddParagraph("");
            left11.AddParagraph("⬜  __________________________");        
            TextFrame textFrame1 = new TextFrame();
            textFrame1.Add(complectation_table);
            example_left.Add(textFrame1);

            document.LastSection.Add(table1);



            // A second section, which MigraDoc starts on a new page by default, with the same page
            // format and margins as the first.
            section = document.AddSection();
            section.PageSetup.PageFormat = PageFormat.A4;
            section.PageSetup.Orientation = MigraDoc.DocumentObjectModel.Orientation.Portrait;
            section.PageSetup.BottomMargin = 10;
            section.PageSetup.TopMargin = 10;
            table1 = new Table();
            table1.Borders.Width = 2;
            table1.Rows.HeightRule = RowHeightRule.Auto;
            table1.AddColumn(498).Format.Alignment = ParagraphAlignment.Center;
            Row example_row2 = table1.AddRow();
            i1 = 16;
            font = new Font("Times New Roman", i1);
            Cell left_row2 = example_row2.Cells[0];
            left_row2.Borders.Bottom.Visible = false;
            left_row2.Format.Font.Color = Colors.Black;
            left_row2.Format.Font.ApplyFont(font);
            left_row2.AddParagraph("Повреждения, не подлежащие ремонту");
            document.LastSection.Add(table1);
            table1 = new Table();
            table1.Borders.Width = 2;
            table1.Rows.HeightRule = RowHeightRule.Auto;
            // Four columns of 30 + 210 + 210 + 48 = 498 points: number, process, part and price.
            table1.AddColumn(30).Format.Alignment = ParagraphAlignment.Center;
            table1.AddColumn(210).Format.Alignment = ParagraphAlignment.Center;
            table1.AddColumn(210).Format.Alignment = ParagraphAlignment.Center;
            table1.AddColumn(48).Format.Alignment = ParagraphAlignment.Center;
            Row example_row3 = table1.AddRow();
            example_row3.Borders.Visible = true;
            example_row3.Borders.Width = 2;
            i1 = 12;
            font = new Font("Times New Roman", i1);
            Cell repair_row1 = example_row3.Cells[0];           
            repair_row1.Format.Font.Color = Colors.Black;
            repair_row1.Format.Font.ApplyFont(font);
            repair_row1.AddParagraph("№");
            repair_row1 = example_row3.Cells[1];
            repair_row1.Format.Font.Color = Colors.Black;
            repair_row1.Format.Font.ApplyFont(font);
            repair_row1.AddParagraph("Процесс");
            repair_row1 = example_row3.Cells[2];
            repair_row1.Format.Font.Color = Colors.Black;
            repair_row1.Format.Font.ApplyFont(font);
            repair_row1.AddParagraph("Деталь");
            repair_row1 = example_row3.Cells[3];
            repair_row1.Format.Font.Color = Colors.Black;
            repair_row1.Format.Font.ApplyFont(font);
            repair_row1.AddParagraph("Цена");

            // Five numbered rows, otherwise empty, left to fill in by hand.
            for (int i = 0; i < 5; i++)
            {
                Row repair_row2 = table1.AddRow();
                repair_row2.Borders.Visible = true;
                repair_row2.Borders.Width = 2;
                repair_row1 = repair_row2.Cells[0];
                repair_row1.Format.Font.Color = Colors.Black;
                repair_row1.Format.Font.ApplyFont(font);
                repair_row1.AddParagraph((i+1).ToString());
            }
            document.LastSection.Add(table1);


            i1 = 20;
            font = new Font("Times New Roman", i1);

            Paragraph paragraph4 = section.AddParagraph();
            paragraph4.Format.Font.ApplyFont(font);
            paragraph4.Format.Alignment = ParagraphAlignment.Center;
            paragraph4.AddText("");
            paragraph4.AddLineBreak();

            table1 = new Table();
            table1.Borders.Width = 2;
            table1.Rows.HeightRule = RowHeightRule.Auto;
            // Seven columns that add up to 498 points: 21.14 + 131.14 + 49.48 + 152.28 + 45 +
            // 49.48 + 49.48 = 498.
            table1.AddColumn(21.14).Format.Alignment = ParagraphAlignment.Center;
            table1.AddColumn(131.14).Format.Alignment = ParagraphAlignment.Center;
            table1.AddColumn(49.48).Format.Alignment = ParagraphAlignment.Center;
            table1.AddColumn(152.28).Format.Alignment = ParagraphAlignment.Center;
            table1.AddColumn(45).Format.Alignment = ParagraphAlignment.Center;
            table1.AddColumn(49.48).Format.Alignment = ParagraphAlignment.Center;
            table1.AddColumn(49.48).Format.Alignment = ParagraphAlignment.Center;
            Row example_row4 = table1.AddRow();
            example_row4.Borders.Visible = true;
            example_row4.Borders.Width = 2;
            i1 = 12;
            font = new Font("Times New Roman", i1);
            Cell left12 = example_row4.Cells[0];
            left12.Format.Font.Color = Colors.Black;
            left12.Format.Font.ApplyFont(font);
            left12.AddParagraph("№");
            left12 = example_row4.Cells[1];
            left12.Format.Font.Color = Colors.Black;
            left12.Format.Font.ApplyFont(font);
            left12.AddParagraph("Услуга");
            left12 = example_row4.Cells[2];
            left12.Format.Font.Color = Colors.Black;
            left12.Format.Font.ApplyFont(font);
            left12.AddParagraph("Цена");
            left12 = example_row4.Cells[3];
            left12.Format.Font.Color = Colors.Black;
            left12.Format.Font.ApplyFont(font);
            left12.AddParagraph("Расходник");
            left12 = example_row4.Cells[4];
            left12.Format.Font.Color = Colors.Black;
            left12.Format.Font.ApplyFont(font);
            left12.AddParagraph("Кол-во");
            left12 = example_row4.Cells[5];
            left12.Format.Font.Color = Colors.Black;
            left12.Format.Font.ApplyFont(font);
            left12.AddParagraph("Цена");
            left12 = example_row4.Cells[6];
            left12.Format.Font.Color = Colors.Black;
            left12.Format.Font.ApplyFont(font);
            left12.AddParagraph("Итого");

            // This call also sets summa, which the total line below prints, so it must run before
            // that line is written.
            List<result_of_work> works_result = fill_print_pagt();
            for (int i = 0; i < works_result.Count; i++)
            {
                Row example_row5 = table1.AddRow();
                example_row5.Borders.Visible = true;
                example_row5.Borders.Width = 2;
                // Service rows use a 7-point font so long service and consumable names fit the
                // narrow columns.
                i1 = 7;
                font = new Font("Times New Roman", i1);
                Cell left13 = example_row5.Cells[0];
                left13.Format.Font.Color = Colors.Black;
                left13.Format.Font.ApplyFont(font);
                // The row number matches the number fill_print_pagt assigns, i + 1.
                left13.AddParagraph((i + 1).ToString());
                left13 = example_row5.Cells[1];
                left13.Format.Font.Color = Colors.Black;
                left13.Format.Font.ApplyFont(font);
                left13.AddParagraph(works_result[i].service);
                left13 = example_row5.Cells[2];
                left13.Format.Font.Color = Colors.Black;
                left13.Format.Font.ApplyFont(font);
                left13.AddParagraph(works_result[i].cost_service.ToString());
                left13 = example_row5.Cells[3];
                left13.Format.Font.Color = Colors.Black;
                left13.Format.Font.ApplyFont(font);
                left13.AddParagraph(works_result[i].consumable);
                left13 = example_row5.Cells[4];
                left13.Format.Font.Color = Colors.Black;
                left13.Format.Font.ApplyFont(font);
                left13.AddParagraph(works_result[i].consumable_count.ToString());
                left13 = example_row5.Cells[5];
                left13.Format.Font.Color = Colors.Black;
                left13.Format.Font.ApplyFont(font);
                left13.AddParagraph(works_result[i].cost_consumable.ToString());
                left13 = example_row5.Cells[6];
                left13.Format.Font.Color = Colors.Black;
                left13.Format.Font.ApplyFont(font);
                left13.AddParagraph(works_result[i].cost_final.ToString());
            }
            document.LastSection.Add(table1);

            table1 = new Table();
            table1.Borders.Width = 2;
            table1.Rows.HeightRule = RowHeightRule.Auto;
            table1.AddColumn(498).Format.Alignment = ParagraphAlignment.Right;
            Row end__row = table1.AddRow();
            end__row.Borders.Top.Visible = false;
            end__row.Borders.Visible = true;
            end__row.Borders.Width = 2;
            i1 = 14;
            font = new Font("Times New Roman", i1);
            Cell end_cell = end__row.Cells[0];
            end_cell.Format.Font.Color = Colors.Black;
            end_cell.Format.Font.ApplyFont(font);
            // Prints summa, the sum of the cost_final values of the rows above.
            end_cell.AddParagraph("Итого: " + summa.ToString());
            document.LastSection.Add(table1);

            i1 = 20;
            font = new Font("Times New Roman", i1);

            Paragraph paragraph5 = section.AddParagraph();
            paragraph5.Format.Font.ApplyFont(font);
            paragraph5.Format.Alignment = ParagraphAlignment.Center;
            paragraph5.AddText("");
            paragraph5.AddLineBreak();
            table1 = new Table();
            table1.Borders.Width = 2;
            table1.Rows.HeightRule = RowHeightRule.Auto;
            table1.AddColumn(249).Format.Alignment = ParagraphAlignment.Left;
            table1.AddColumn(249).Format.Alignment = ParagraphAlignment.Left;
            // Signature table with hidden borders: two rows of two blocks for the receiving and
            // handing-over parties.
            Row last_row = table1.AddRow();
            last_row.Borders.Visible = false;
            last_row.Borders.Width = 2;
            i1 = 10;
            font = new Font("Times New Roman", i1);
            Cell last_left = last_row.Cells[0];
            last_left.Format.Font.Color = Colors.Black;
            last_left.Format.Font.ApplyFont(font);
            last_left.AddParagraph("");
            last_left.AddParagraph("Автомобиль принял от исполнителя");
            last_left.AddParagraph("Сервисный мастер-консультант");
            last_left.AddParagraph("");
            last_left.AddParagraph("________________________________");
            last_left = last_row.Cells[1];
            last_left.Format.Font.Color = Colors.Black;
            last_left.Format.Font.ApplyFont(font);
            last_left.AddParagraph("");
            last_left.AddParagraph("Автомобиль сдал");
            last_left.AddParagraph("Заказчик (Либо представитель заказчика по доверенности)");
            last_left.AddParagraph("");
            last_left.AddParagraph("________________________________");

            Row last_row1 = table1.AddRow();
            last_row1.Borders.Visible = false;
            last_row1.Borders.Width = 2;
            i1 = 10;
            font = new Font("Times New Roman", i1);
            Cell last_left1 = last_row1.Cells[0];
            last_left1.Format.Font.Color = Colors.Black;
            last_left1.Format.Font.ApplyFont(font);
            last_left1.AddParagraph("");
            last_left1.AddParagraph("Автомобиль передал от исполнителя");
            last_left1.AddParagraph("Сервисный мастер-консультант");
            last_left1.AddParagraph("");
            last_left1.AddParagraph("________________________________");
            last_left1 = last_row1.Cells[1];
            last_left1.Format.Font.Color = Colors.Black;
            last_left1.Format.Font.ApplyFont(font);
            last_left1.AddParagraph("");
            last_left1.AddParagraph("Автомобиль принял, претензий не имею");
            last_left1.AddParagraph("Заказчик (Либо представитель заказчика по доверенности)");
            last_left1.AddParagraph("");
            last_left1.AddParagraph("________________________________");

            // Today's date in the form day-month-four-digit-year, under the last customer
            // signature line.
            last_left1.AddParagraph(DateTime.Now.Date.ToString("dd-MM-yyyy"));

            document.LastSection.Add(table1);

            // The true argument makes the renderer embed fonts with Unicode encoding, which the
            // Cyrillic text of the act needs.
            PdfDocumentRenderer pdfDocumentRenderer = new PdfDocumentRenderer(true);
            pdfDocumentRenderer.Document = document;
            pdfDocumentRenderer.RenderDocument();
            // A relative file name, so the PDF is written to the process's current directory under
            // the same name on every print.
            pdfDocumentRenderer.PdfDocument.Save("АктПриемаПередачи.pdf");
            // Opens the saved file with the program the system associates with PDF files.
            System.Diagnostics.Process.Start("АктПриемаПередачи.pdf");

        }

    }
}
