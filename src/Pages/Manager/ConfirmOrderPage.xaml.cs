/*
 * Looks up a repair order by the number typed in tb_serach. When the order exists and its status
 * is 1, it fills the page's chips with vehicle and client data and its grid with one priced row
 * per service. Print builds a two-page acceptance-transfer act with MigraDoc, saves it as a PDF in
 * the working directory and opens it. The search writes order_number and the chip contents, and
 * the PDF reads them back, so a successful search has to come first. The PDF rebuilds the service
 * rows through fill_print_pagt, which also leaves the grand total in summa.
 */
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WpfApp1.Pages.Manager
{
    /// <summary>
    /// Описание логики для ConfirmOrderPage.xaml
    /// </summary>
    public partial class ConfirmOrderPage : Page
    {
        /// <summary>
        /// One context is taken when the page is built and is held for its lifetime. Every query
        /// below, both for the search and for the printout, goes through it.
        /// </summary>
        private DBEntities _context = DBEntities.GetContext();
        /// <summary>
        /// Grand total of the service rows, read by pdf_generate for its total line.
        /// btn_serach_Click computes its own sum for the label and never writes this field, so
        /// summa changes only when a PDF is generated.
        /// </summary>
        int summa;
        /// <summary>
        /// The order number of the last search that showed an order. The act is printed for it,
        /// whatever tb_serach holds by then.
        /// </summary>
        string order_number;
        public ConfirmOrderPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// One row of the cost table. The same shape is bound to the on-screen grid and copied cell
        /// by cell into the services table of the PDF. All money values are whole numbers.
        /// </summary>
        public class result_of_work
        {
            /// <summary>
            /// Position in the list, 1-based, taken from the loop index.
            /// </summary>
            public int number {get; set;}
            public string service {get; set;}
            /// <summary>
            /// Price of the service, counted once per row however many times the service is booked
            /// on the order.
            /// </summary>
            public int cost_service {get; set;}
            /// <summary>
            /// Consumable name, or null when the matched service has no consumable.
            /// </summary>
            public string consumable {get; set;}
            /// <summary>
            /// Number of Works rows for this order and service, which is also the multiplier
            /// applied to cost_consumable.
            /// </summary>
            public int consumable_count{get; set;}
            public int cost_consumable { get; set;}
            /// <summary>
            /// cost_service + cost_consumable × consumable_count; the grand total is the sum of
            /// these values over all rows.
            /// </summary>
            public int cost_final {get; set;}

        }
        /// <summary>
        /// Rebuilds the service rows for the order number of the last search and, as a side effect,
        /// stores their grand total in summa. pdf_generate reads summa only after calling this
        /// method.
        /// </summary>
        public List<result_of_work> fill_print_pagt()
        {
            // Convert.ToInt32 turns a null order_number into 0 and throws FormatException on text
            // that is not a number. order_number is written only from text that has already parsed
            // in btn_serach_Click.
            int id = Convert.ToInt32(order_number);

            int status = _context.Order.Where(order => order.id == id).Select(order => order.status).FirstOrDefault();
            int vechicle_id = _context.Order.Where(order => order.id == id).Select(order => order.vechicle).FirstOrDefault();
            // The car model decides which Services row supplies the consumable, because the loop
            // matches the service name together with this model.
            int CarModel = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.car_model).FirstOrDefault();
            var OrderWork = _context.Order.Where(order => order.id == id).FirstOrDefault();
            int result_sum = 0;
            List<result_of_work> result = new List<result_of_work>();
            // Each distinct service name booked on the order, one per GROUP BY group. A service
            // booked several times appears here only once, and its repeats are counted later
            // through Works.
            List<string> work_name = _context.Database.SqlQuery<string>(@"SELECT SER.service FROM Services SER, Works WOR WHERE WOR.id_order = {0} AND WOR.id_service = SER.id GROUP BY SER.service", id).ToList();
            // Prices for the same groups. The loop pairs work_cost[i] with work_name[i] by
            // position, so both queries must keep the same filter and grouping to stay aligned row
            // for row.
            List<string> work_cost = _context.Database.SqlQuery<string>(@"SELECT SER.cost FROM Services SER, Works WOR WHERE WOR.id_order = {0} AND WOR.id_service = SER.id GROUP BY SER.service", id).ToList();
            // When the order has no Works rows, both lists are empty, the method returns an empty
            // list and summa becomes 0.
            for (int i = 0; i < work_name.Count; i++)
            {
                result_of_work result_model = new result_of_work();
                string temp = work_name[i];
                // Services.consumable is nullable. GetValueOrDefault gives 0 when the service has
                // no consumable or when no row matches both name and model, and the consumable
                // lookups below then run with id 0.
                int cons_id = _context.Services.Where(serv => serv.service == temp && serv.car_model == CarModel).Select(serv => serv.consumable).FirstOrDefault().GetValueOrDefault();
                // FirstOrDefault yields 0 when no consumable has this id, so the row then costs
                // only the service price.
                int consumable_cost = _context.Consumables.Where(con => con.id == cons_id).Select(con => con.cost).FirstOrDefault();
                // The service id is found again by name and model. It is needed because Works
                // refers to services by id, not by name.
                int service_id = _context.Services.Where(serv => serv.service == temp && serv.car_model == CarModel).Select(serv => serv.id).FirstOrDefault();
                // Counts how often this service is booked on the order. This count, not a stored
                // quantity, drives the consumable charge.
                int count_ = _context.Works.Where(wk => wk.id_order == id && wk.id_service == service_id).Count();
                string consumable_name = _context.Consumables.Where(con => con.id == cons_id).Select(con => con.consumable).FirstOrDefault();
                result_model.number = i + 1;
                result_model.service = work_name[i];
                result_model.cost_service = Convert.ToInt32(work_cost[i]);
                result_model.consumable = consumable_name;
                result_model.cost_consumable = consumable_cost;
                result_model.consumable_count = count_ ;
                // Worked example: a service price of 1500, a consumable cost of 200 and three
                // Works rows give 1500 + 200 × 3 = 2100. The service price is added once while the
                // consumable is charged for each booking.
                result_model.cost_final = (Convert.ToInt32(work_cost[i])) + (consumable_cost * count_);
                // Repeats the cost_final formula rather than reading it back from result_model, so
                // the two expressions must be changed together.
                result_sum = result_sum + ((Convert.ToInt32(work_cost[i])) + (consumable_cost * count_));
                result.Add(result_model);
            }
            // Assigned once after the loop. An exception inside the loop therefore leaves summa at
            // its previous value.
            summa = result_sum;
            return result;
        }
        private void tb_serach_enter(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Takes the typed number and checks that the order exists and has status 1. It then fills
        /// the chips, the grid and the total label, and finally records order_number. Any exception
        /// from parsing or from the queries ends in a message box with its text, and whatever was
        /// filled before the throw stays on screen.
        /// </summary>
        private void btn_serach_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty box is rejected here. Text that is not a whole number reaches
                // Convert.ToInt32, and its FormatException is shown by the catch below.
                if (tb_serach.Text != "")
                {
                    int id = Convert.ToInt32(tb_serach.Text);
                    // FirstOrDefault yields 0 for a missing order, so status alone cannot tell a
                    // missing order from one whose status is 0. The existence test on the next
                    // line separates the two cases.
                    int status = _context.Order.Where(order => order.id == id).Select(order => order.status).FirstOrDefault();
                    if(_context.Order.Where(order=>order.id == id).FirstOrDefault() != null)
                    {
                        int vechicle_id = _context.Order.Where(order => order.id == id).Select(order => order.vechicle).FirstOrDefault();
                    
                            // Only status 1 lets the order be shown and printed. Any other value
                            // ends with the not-ready message and leaves the chips, the grid and
                            // order_number as they were.
                            if (status == 1)
                            {

                                // The model id is kept in CarModel because the service loop below
                                // needs it as well as the chips.
                                int CarModel = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.car_model).FirstOrDefault();
                                //получение название модели автомобиля
                                CHIP_car_model.Content = _context.Car_model.Where(model => model.id == CarModel).Select(model => model.car_Model).FirstOrDefault();
                                // .Value throws InvalidOperationException when the model has no
                                // brand or is not found. The catch then shows that message,
                                // although the model chip has already been changed.
                                int CarBrand = _context.Car_model.Where(model => model.id == CarModel).Select(model => model.car_Brand).FirstOrDefault().Value;
                                //получение названия бренда автомобиля
                                CHIP_car_brand.Content = _context.Car_brand.Where(brand => brand.id == CarBrand).Select(brand => brand.car_brand).FirstOrDefault();

                                // Each vehicle field is fetched by its own query keyed on
                                // vechicle_id. The PDF later prints this chip as the body number.
                                CHIP_car_kuzov.Content = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.body_number).FirstOrDefault();
                                CHIP_car_number.Content = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.state_number).FirstOrDefault();
                                CHIP_vin.Content = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.VIN).FirstOrDefault();
                                CHIP_probeg.Content = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.mileage).FirstOrDefault();
                                // .Value throws when the vehicle has no client. The search then
                                // stops before the client chips are filled, and they keep the
                                // previous order's values.
                                int client_id = _context.Vehicle.Where(vech => vech.id == vechicle_id).Select(vech => vech.client).FirstOrDefault().Value;
                                CHIP_name.Content = _context.Client.Where(cl => cl.id == client_id).Select(cl => cl.name).FirstOrDefault();
                                CHIP_phone_number.Content = _context.Client.Where(cl => cl.id == client_id).Select(cl => cl.phone_number).FirstOrDefault();
                                CHIP_surname.Content = _context.Client.Where(cl => cl.id == client_id).Select(cl => cl.surname).FirstOrDefault();
                                CHIP_patronumic.Content = _context.Client.Where(cl => cl.id == client_id).Select(cl => cl.patronymic).FirstOrDefault();
                                //заполнение итоговой таблицы
                                int result_sum = 0;
                                List<result_of_work> result = new List<result_of_work>();
                                List<string> work_name = _context.Database.SqlQuery<string>(@"SELECT SER.service FROM Services SER, Works WOR WHERE WOR.id_order = {0} AND WOR.id_service = SER.id GROUP BY SER.service", id).ToList();
                                List<string> work_cost = _context.Database.SqlQuery<string>(@"SELECT SER.cost FROM Services SER, Works WOR WHERE WOR.id_order = {0} AND WOR.id_service = SER.id GROUP BY SER.service", id).ToList();
                                for (int i = 0; i < work_name.Count; i++)
                                {
                                    result_of_work result_model = new result_of_work();
                                    string temp = work_name[i];
                                    // Same lookup chain as in fill_print_pagt: a missing
                                    // consumable gives id 0, a cost of 0 and a null name.
                                    int cons_id = _context.Services.Where(serv => serv.service == temp && serv.car_model == CarModel).Select(serv => serv.consumable).FirstOrDefault().GetValueOrDefault();
                                    int consumable_cost = _context.Consumables.Where(con => con.id == cons_id).Select(con => con.cost).FirstOrDefault();
                                    int service_id = _context.Services.Where(serv => serv.service == temp && serv.car_model == CarModel).Select(serv => serv.id).FirstOrDefault();
                                    int count_ = _context.Works.Where(wk => wk.id_order == id && wk.id_service == service_id).Count();
                                    string consumable_name = _context.Consumables.Where(con => con.id == cons_id).Select(con => con.consumable).FirstOrDefault();
                                    result_model.number = i + 1;
                                    result_model.service = work_name[i];
                                    result_model.cost_service = Convert.ToInt32(work_cost[i]);
                                    result_model.consumable = consumable_name;
                                    result_model.cost_consumable = consumable_cost;
                                    result_model.consumable_count = count_;
                                    result_model.cost_final = (Convert.ToInt32(work_cost[i])) + (consumable_cost * count_);
                                    // Accumulates the total for the label only. summa is not
                                    // touched here, so the PDF total comes from its own
                                    // recomputation.
                                    result_sum = result_sum + ((Convert.ToInt32(work_cost[i])) + (consumable_cost * count_));
                                    result.Add(result_model);
                                }
                                // A new list is assigned on every search. Because it is a plain
                                // List, later changes to it would not reach the grid.
                                dgrid.ItemsSource = result;
                                // Shown with the ruble suffix, so a total of 2100 appears as
                                // "2100руб". The PDF prints summa without the suffix.
                                CHIP_final_cost.Content = result_sum.ToString() + "руб";
                                // Recorded only after every chip and the grid have been filled. A
                                // search that stops early therefore keeps the previous order
                                // number for printing.
                                order_number = tb_serach.Text;
                            }
                            else
                            {
                                MessageBox.Show("Заказ еще не готов");
                            }
                    }
                    else
                    {
                        MessageBox.Show("Заказ не найден");
                    }
                }
                else
                {
                    MessageBox.Show("Не указан номер заказа");
                }
            }
            catch (Exception ex)
            {
                // Shows only the exception text. Nothing set before the throw is rolled back.
                MessageBox.Show(ex.Message);
            }
 
        }
        /// <summary>
        /// The PDF reads the chip contents that btn_serach_Click fills. A successful search must
        /// therefore come first; otherwise the chip Content is null, ToString throws and the
        /// message is shown, as is a failure to save over a PDF still open in a viewer.
        /// </summary>
        private void Print_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                pdf_generate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Builds the act as a MigraDoc document of two A4 portrait sections, with tables and
        /// paragraphs appearing in the order they are added. Page one takes the order number, the
        /// date and the vehicle and client data from order_number and the chips. Page two lists the
        /// services from fill_print_pagt and prints summa. The document is then rendered, saved and
        /// opened.
        /// </summary>
        public void pdf_generate()
        {

            MigraDoc.DocumentObjectModel.Document document = new MigraDoc.DocumentObjectModel.Document();
            Section section = document.AddSection();
            section.PageSetup.PageFormat = MigraDoc.DocumentObjectModel.PageFormat.A4;
            section.PageSetup.Orientation = MigraDoc.DocumentObjectModel.Orientation.Portrait;
            // Only the top and bottom margins are set here; the left and right margins keep the
            // section defaults.
            section.PageSetup.BottomMargin = Unit.FromPoint(10);
            section.PageSetup.TopMargin = Unit.FromPoint(10);

            Paragraph nameOsnova = section.AddParagraph();
            // The title is 36 pt, written as three times 12 pt.
            double sizeFont = 12.0 * 3;
            MigraDoc.DocumentObjectModel.Font FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            // Each block sets sizeFont and builds a new FontName before applying it. A size change
            // takes effect only through a newly built Font object.
            nameOsnova.Format.Font.ApplyFont(FontName);
            nameOsnova.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            nameOsnova.AddText("Акт приемки-передачи");
            nameOsnova.AddLineBreak();

            sizeFont = 14.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));

            // An empty 14 pt paragraph with a line break, used only as vertical space. The same
            // pattern appears before later blocks.
            Paragraph PaDaNum = section.AddParagraph();
            PaDaNum.Format.Font.ApplyFont(FontName);
            PaDaNum.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            PaDaNum.AddText("");
            PaDaNum.AddLineBreak();

            // Header table of two 249 pt columns, 498 pt in all. Every full-width table below uses
            // this same 498 pt total width.
            Table tabPerm = new Table();
            tabPerm.Borders.Width = Unit.FromPoint(1);
            Column columnOsPltGz0 = tabPerm.AddColumn(Unit.FromPoint(249));
            columnOsPltGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Column columnOsPltGz1 = tabPerm.AddColumn(Unit.FromPoint(249));
            columnOsPltGz1.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Row Row0 = tabPerm.AddRow();
            sizeFont = 12.0 * 1.5;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            // The left cell gets an 18 pt font (12 × 1.5) but no text, so it prints blank.
            Cell cellOs0 = Row0.Cells[0];
            cellOs0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellOs0.Format.Font.ApplyFont(FontName);
            sizeFont = 14.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellOs1 = Row0.Cells[1];
            cellOs1.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellOs1.Format.Font.ApplyFont(FontName);
            // Fixed contact lines filling the right header cell.
            cellOs1.AddParagraph("ООО Пример Авто");
            cellOs1.AddParagraph("г. Примерный, ул. Образцовая 1");
            cellOs1.AddParagraph("8-900-000-00-00");
            cellOs1.AddParagraph("8-900-000-00-01");
            // LastSection is the only section built so far. Tables added through it and paragraphs
            // added through section therefore land on the same page in the order of the calls.
            document.LastSection.Add(tabPerm);

            Paragraph CoDaPapCa = section.AddParagraph();
            sizeFont = 20.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            CoDaPapCa.Format.Font.ApplyFont(FontName);
            CoDaPapCa.AddText("Основная информация о клиенте и автомобиле");

            // Three 166 pt columns, since 3 × 166 = 498. The first cell stays empty, the second
            // holds the order number and the third holds today's date.
            Table tabDatNum = new Table();
            tabDatNum.Borders.Width = Unit.FromPoint(1);
            Column columnDatNumdGz0 = tabDatNum.AddColumn(Unit.FromPoint(166));
            columnDatNumdGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Column columnDatNumdGz1 = tabDatNum.AddColumn(Unit.FromPoint(166));
            columnDatNumdGz1.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Column columnDatNumdGz2 = tabDatNum.AddColumn(Unit.FromPoint(166));
            columnDatNumdGz2.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Row RowDatNum = tabDatNum.AddRow();
            sizeFont = 14.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellDatNum1 = RowDatNum.Cells[1];
            cellDatNum1.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellDatNum1.Format.Font.ApplyFont(FontName);
            cellDatNum1.AddParagraph("Номер заказа");
            // Prints order_number, the number of the last successful search, not whatever the
            // search box shows now.
            cellDatNum1.AddParagraph(order_number);
            Cell cellDatNum2 = RowDatNum.Cells[2];
            cellDatNum2.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellDatNum2.Format.Font.ApplyFont(FontName);
            cellDatNum2.AddParagraph("Дата");
            int order_id = Convert.ToInt32(order_number);
            // The printing date in day.month.two-digit-year form; it is not read from the order.
            cellDatNum2.AddParagraph(DateTime.Now.ToString("dd.MM.yy"));
            document.LastSection.Add(tabDatNum);

            Table tabIdNa = new Table();
            tabIdNa.Borders.Width = Unit.FromPoint(1);
            Column columnIdNadGz0 = tabIdNa.AddColumn(Unit.FromPoint(498));
            columnIdNadGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Row RowIdNa = tabIdNa.AddRow();
            sizeFont = 14.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellIdNa0 = RowIdNa.Cells[0];
            // Hiding each cell's top border in the stacked single-row tables lets them read as one
            // continuous form.
            cellIdNa0.Borders.Top.Visible = false;
            cellIdNa0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellIdNa0.Format.Font.ApplyFont(FontName);
            cellIdNa0.AddParagraph("Идентификационный номер (VIN)");
            cellIdNa0.AddParagraph(CHIP_vin.Content.ToString());
            document.LastSection.Add(tabIdNa);

            Table tabMaVDatVy = new Table();
            tabMaVDatVy.Borders.Width = Unit.FromPoint(1);
            // 398 + 100 = 498. The narrow right column holds the model year.
            Column columnMaVDatVygGz0 = tabMaVDatVy.AddColumn(Unit.FromPoint(398));
            columnMaVDatVygGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Column columnMaVDatVygGz1 = tabMaVDatVy.AddColumn(Unit.FromPoint(100));
            columnMaVDatVygGz1.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Row RowMaVDatVy = tabMaVDatVy.AddRow();
            sizeFont = 14.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellMaVDatVy0 = RowMaVDatVy.Cells[0];
            cellMaVDatVy0.Borders.Top.Visible = false;
            cellMaVDatVy0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellMaVDatVy0.Format.Font.ApplyFont(FontName);
            cellMaVDatVy0.AddParagraph("Марка и модель автомобиля");
            // String concatenation treats a null Content as empty, so this line, unlike the
            // ToString reads, never throws.
            cellMaVDatVy0.AddParagraph(CHIP_car_brand.Content + " " + CHIP_car_model.Content);
            Cell cellMaVDatVy1 = RowMaVDatVy.Cells[1];
            cellMaVDatVy1.Borders.Top.Visible = false;
            cellMaVDatVy1.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellMaVDatVy1.Format.Font.ApplyFont(FontName);
            cellMaVDatVy1.AddParagraph("Год выпуска");
            // The year is looked up again by the model name shown in the chip, taking the first
            // Car_model with that name. With no match, the default value converts to 0 and 0 is
            // printed.
            int year = Convert.ToInt32(_context.Car_model.Where(mdl => mdl.car_Model == CHIP_car_model.Content.ToString()).Select(mdl => mdl.year_of_release).FirstOrDefault());
            cellMaVDatVy1.AddParagraph(year.ToString());
            document.LastSection.Add(tabMaVDatVy);

            // Four columns, 150 + 100 + 120 + 128 = 498. The last one holds the fuel-level grid.
            Table tabRaZnPrKoToKmMaBTDiKl = new Table();
            tabRaZnPrKoToKmMaBTDiKl.Borders.Width = Unit.FromPoint(1);
            Column columnRaZnPrKoToKmMaBTDiKlgGz0 = tabRaZnPrKoToKmMaBTDiKl.AddColumn(Unit.FromPoint(150));
            columnRaZnPrKoToKmMaBTDiKlgGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Column columnRaZnPrKoToKmMaBTDiKlgGz1 = tabRaZnPrKoToKmMaBTDiKl.AddColumn(Unit.FromPoint(100));
            columnRaZnPrKoToKmMaBTDiKlgGz1.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Column columnRaZnPrKoToKmMaBTDiKlgGz2 = tabRaZnPrKoToKmMaBTDiKl.AddColumn(Unit.FromPoint(120));
            columnRaZnPrKoToKmMaBTDiKlgGz2.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Column columnRaZnPrKoToKmMaBTDiKlgGz3 = tabRaZnPrKoToKmMaBTDiKl.AddColumn(Unit.FromPoint(128));
            columnRaZnPrKoToKmMaBTDiKlgGz3.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Row RowRaZnPrKoToKmMaBTDiKl = tabRaZnPrKoToKmMaBTDiKl.AddRow();
            RowRaZnPrKoToKmMaBTDiKl.Height = Unit.FromPoint(-40);
            sizeFont = 14.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellRaZnPrKoToKmMaBTDiKl0 = RowRaZnPrKoToKmMaBTDiKl.Cells[0];
            cellRaZnPrKoToKmMaBTDiKl0.Borders.Top.Visible = false;
            cellRaZnPrKoToKmMaBTDiKl0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellRaZnPrKoToKmMaBTDiKl0.Format.Font.ApplyFont(FontName);
            cellRaZnPrKoToKmMaBTDiKl0.AddParagraph("Регистрационный знак");
            cellRaZnPrKoToKmMaBTDiKl0.AddParagraph(CHIP_car_number.Content.ToString());
            Cell cellRaZnPrKoToKmMaBTDiKl1 = RowRaZnPrKoToKmMaBTDiKl.Cells[1];
            cellRaZnPrKoToKmMaBTDiKl1.Borders.Top.Visible = false;
            cellRaZnPrKoToKmMaBTDiKl1.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellRaZnPrKoToKmMaBTDiKl1.Format.Font.ApplyFont(FontName);
            cellRaZnPrKoToKmMaBTDiKl1.AddParagraph("Пробег");
            cellRaZnPrKoToKmMaBTDiKl1.AddParagraph(CHIP_probeg.Content.ToString());
            Cell cellRaZnPrKoToKmMaBTDiKl2 = RowRaZnPrKoToKmMaBTDiKl.Cells[2];
            cellRaZnPrKoToKmMaBTDiKl2.Borders.Top.Visible = false;
            cellRaZnPrKoToKmMaBTDiKl2.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellRaZnPrKoToKmMaBTDiKl2.Format.Font.ApplyFont(FontName);
            // The fuel label is split over two paragraphs to fit the 120 pt column.
            cellRaZnPrKoToKmMaBTDiKl2.AddParagraph("Количество");
            cellRaZnPrKoToKmMaBTDiKl2.AddParagraph("топлива");
            Cell cellRaZnPrKoToKmMaBTDiKl3 = RowRaZnPrKoToKmMaBTDiKl.Cells[3];
            cellRaZnPrKoToKmMaBTDiKl3.Borders.Top.Visible = false;
            cellRaZnPrKoToKmMaBTDiKl3.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellRaZnPrKoToKmMaBTDiKl3.Format.Font.ApplyFont(FontName);

            // Fuel grid of four 32 pt columns, 4 × 32 = 128, which matches the width of the outer
            // cell that holds it.
            Table tableRaZnPrKoToKmMaBTDiKltbkTo = new Table();
            tableRaZnPrKoToKmMaBTDiKltbkTo.Borders.Width = Unit.FromPoint(1);
            Column columntableRaZnPrKoToKmMaBTDiKltbkToGz0 = tableRaZnPrKoToKmMaBTDiKltbkTo.AddColumn(Unit.FromPoint(32));
            columntableRaZnPrKoToKmMaBTDiKltbkToGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Column columntableRaZnPrKoToKmMaBTDiKltbkToGz1 = tableRaZnPrKoToKmMaBTDiKltbkTo.AddColumn(Unit.FromPoint(32));
            columntableRaZnPrKoToKmMaBTDiKltbkToGz1.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Column columntableRaZnPrKoToKmMaBTDiKltbkToGz2 = tableRaZnPrKoToKmMaBTDiKltbkTo.AddColumn(Unit.FromPoint(32));
            columntableRaZnPrKoToKmMaBTDiKltbkToGz2.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Column columntableRaZnPrKoToKmMaBTDiKltbkToGz3 = tableRaZnPrKoToKmMaBTDiKltbkTo.AddColumn(Unit.FromPoint(32));
            columntableRaZnPrKoToKmMaBTDiKltbkToGz3.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Row RowtableRaZnPrKoToKmMaBTDiKltbkTo = tableRaZnPrKoToKmMaBTDiKltbkTo.AddRow();
            Cell celltableRaZnPrKoToKmMaBTDiKltbkTo0 = RowtableRaZnPrKoToKmMaBTDiKltbkTo.Cells[0];
            celltableRaZnPrKoToKmMaBTDiKltbkTo0.Borders.Top.Visible = false;
            celltableRaZnPrKoToKmMaBTDiKltbkTo0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            // FontName still holds the 14 pt font built for the outer row, because this block
            // builds none of its own.
            celltableRaZnPrKoToKmMaBTDiKltbkTo0.Format.Font.ApplyFont(FontName);
            celltableRaZnPrKoToKmMaBTDiKltbkTo0.AddParagraph("1/4");
            Cell celltableRaZnPrKoToKmMaBTDiKltbkTo1 = RowtableRaZnPrKoToKmMaBTDiKltbkTo.Cells[1];
            celltableRaZnPrKoToKmMaBTDiKltbkTo1.Borders.Top.Visible = false;
            celltableRaZnPrKoToKmMaBTDiKltbkTo1.Format.Font.Color = Color.FromRgb(0, 0, 0);
            celltableRaZnPrKoToKmMaBTDiKltbkTo1.Format.Font.ApplyFont(FontName);
            celltableRaZnPrKoToKmMaBTDiKltbkTo1.AddParagraph("1/2");
            Cell celltableRaZnPrKoToKmMaBTDiKltbkTo2 = RowtableRaZnPrKoToKmMaBTDiKltbkTo.Cells[2];
            celltableRaZnPrKoToKmMaBTDiKltbkTo2.Borders.Top.Visible = false;
            celltableRaZnPrKoToKmMaBTDiKltbkTo2.Format.Font.Color = Color.FromRgb(0, 0, 0);
            celltableRaZnPrKoToKmMaBTDiKltbkTo2.Format.Font.ApplyFont(FontName);
            celltableRaZnPrKoToKmMaBTDiKltbkTo2.AddParagraph("3/4");
            Cell celltableRaZnPrKoToKmMaBTDiKltbkTo3 = RowtableRaZnPrKoToKmMaBTDiKltbkTo.Cells[3];
            celltableRaZnPrKoToKmMaBTDiKltbkTo3.Borders.Top.Visible = false;
            celltableRaZnPrKoToKmMaBTDiKltbkTo3.Format.Font.Color = Color.FromRgb(0, 0, 0);
            celltableRaZnPrKoToKmMaBTDiKltbkTo3.Format.Font.ApplyFont(FontName);
            celltableRaZnPrKoToKmMaBTDiKltbkTo3.AddParagraph("1");



            // A second, empty row leaves room under each fraction for marking the fuel level by
            // hand.
            Row RowtableRaZnPrKoToKmMaBTDiKltbkTo2 = tableRaZnPrKoToKmMaBTDiKltbkTo.AddRow();
            // The grid is wrapped in a TextFrame, and the frame rather than the table is added to
            // the outer cell.
            TextFrame tRaZnPrKoToKmMaBTDiKlbkTo = new TextFrame();
            tRaZnPrKoToKmMaBTDiKlbkTo.Add(tableRaZnPrKoToKmMaBTDiKltbkTo);
            cellRaZnPrKoToKmMaBTDiKl3.Add(tRaZnPrKoToKmMaBTDiKlbkTo);
            // The outer table is added after its last cell is complete. The whole fuel row follows
            // the make and model table.
            document.LastSection.Add(tabRaZnPrKoToKmMaBTDiKl);

            Table tabVlRa = new Table();
            tabVlRa.Borders.Width = Unit.FromPoint(1);
            Column columnVlRagGz0 = tabVlRa.AddColumn(Unit.FromPoint(498));
            columnVlRagGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Row RowVlRa = tabVlRa.AddRow();
            sizeFont = 14.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellVlRa0 = RowVlRa.Cells[0];
            cellVlRa0.Borders.Top.Visible = false;
            cellVlRa0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellVlRa0.Format.Font.ApplyFont(FontName);
            cellVlRa0.AddParagraph("Владелец автомобиля");
            // Full name in surname, name and patronymic order, with each part read from the chip
            // the search filled.
            cellVlRa0.AddParagraph(CHIP_surname.Content.ToString() + " " + CHIP_name.Content.ToString() + " " + CHIP_patronumic.Content.ToString());
            document.LastSection.Add(tabVlRa);

            Table tabNoTe = new Table();
            tabNoTe.Borders.Width = Unit.FromPoint(1);
            Column columnNoTegGz0 = tabNoTe.AddColumn(Unit.FromPoint(498));
            columnNoTegGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Row RowNoTe = tabNoTe.AddRow();
            sizeFont = 14.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellNoTe0 = RowNoTe.Cells[0];
            cellNoTe0.Borders.Top.Visible = false;
            cellNoTe0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellNoTe0.Format.Font.ApplyFont(FontName);
            cellNoTe0.AddParagraph("Номер телефона");
            cellNoTe0.AddParagraph(CHIP_phone_number.Content.ToString());
            document.LastSection.Add(tabNoTe);

            Table tabDoLi = new Table();
            tabDoLi.Borders.Width = Unit.FromPoint(1);
            Column columnDoLigGz0 = tabDoLi.AddColumn(Unit.FromPoint(498));
            columnDoLigGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Row RowDoLi = tabDoLi.AddRow();
            sizeFont = 14.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellDoLi0 = RowDoLi.Cells[0];
            cellDoLi0.Borders.Top.Visible = false;
            cellDoLi0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellDoLi0.Format.Font.ApplyFont(FontName);
            cellDoLi0.AddParagraph("Доверенное лицо");
            // An empty paragraph leaves the proxy line blank for handwriting.
            cellDoLi0.AddParagraph("");
            document.LastSection.Add(tabDoLi);

            Table tabAd = new Table();
            tabAd.Borders.Width = Unit.FromPoint(1);
            Column columnAdgGz0 = tabAd.AddColumn(Unit.FromPoint(498));
            columnAdgGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Row RowAd = tabAd.AddRow();
            sizeFont = 14.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellAd0 = RowAd.Cells[0];
            cellAd0.Borders.Top.Visible = false;
            cellAd0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellAd0.Format.Font.ApplyFont(FontName);
            cellAd0.AddParagraph("Адрес, телефон");
            // Also left blank for handwriting.
            cellAd0.AddParagraph("");
            document.LastSection.Add(tabAd);

            Table tabNoVoAgKz = new Table();
            tabNoVoAgKz.Borders.Width = Unit.FromPoint(1);
            Column columnNoVoAgKzgGz0 = tabNoVoAgKz.AddColumn(Unit.FromPoint(498));
            columnNoVoAgKzgGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Row RowNoVoAgKz = tabNoVoAgKz.AddRow();
            sizeFont = 14.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellNoVoAgKz0 = RowNoVoAgKz.Cells[0];
            cellNoVoAgKz0.Borders.Top.Visible = false;
            cellNoVoAgKz0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellNoVoAgKz0.Format.Font.ApplyFont(FontName);
            cellNoVoAgKz0.AddParagraph("Номера основных агрегатов:");
            // The body number comes from the chip. The engine number on the next line has no
            // source here and is left blank.
            cellNoVoAgKz0.AddParagraph("Номер кузова: " + CHIP_car_kuzov.Content.ToString());
            cellNoVoAgKz0.AddParagraph("Номер двигателя:");
            document.LastSection.Add(tabNoVoAgKz);

            sizeFont = 14.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));

            Paragraph Do = section.AddParagraph();
            Do.Format.Font.ApplyFont(FontName);
            Do.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Do.AddText("");
            Do.AddLineBreak();

            // An outer frame with a 2 pt border, thicker than the 1 pt tables above, holding the
            // title and the equipment checklist.
            Table tabDootp = new Table();
            tabDootp.Borders.Width = Unit.FromPoint(2);
            // With RowHeightRule.Auto the row grows to fit the nested checklist.
            tabDootp.Rows.HeightRule = RowHeightRule.Auto;
            Column columnDootpgGz0 = tabDootp.AddColumn(Unit.FromPoint(498));
            columnDootpgGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Row RowDootp = tabDootp.AddRow();
            sizeFont = 16.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellDootp0 = RowDootp.Cells[0];
            // The bottom border is hidden so the title cell and the nested checklist read as one
            // box.
            cellDootp0.Borders.Bottom.Visible = false;
            cellDootp0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellDootp0.Format.Font.ApplyFont(FontName);
            cellDootp0.AddParagraph("Комплектация автомобиля");
            // Two 249 pt columns, together the full 498 pt of the outer cell.
            Table tabKo = new Table();
            tabKo.Borders.Width = Unit.FromPoint(2);
            Column columnKogGz0 = tabKo.AddColumn(Unit.FromPoint(249));
            columnKogGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Column columnKogGz1 = tabKo.AddColumn(Unit.FromPoint(249));
            columnKogGz1.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Row RowKo = tabKo.AddRow();


            Cell celltabKo0 = RowKo.Cells[0];
            // The right border of this cell and the left border of the next one are hidden. The
            // two lists then sit side by side without a dividing line.
            celltabKo0.Borders.Right.Visible = false;
            celltabKo0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            sizeFont = 10.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            celltabKo0.Format.Font.ApplyFont(FontName);

            // Empty paragraphs alternate with the items to space the checklist rows. The boxes
            // before each item are fixed text.
            celltabKo0.AddParagraph("");
            celltabKo0.AddParagraph("⬜  ⬜  ⬜  Щетки стеклоочистителя");
            celltabKo0.AddParagraph("");
            celltabKo0.AddParagraph("⬜  ⬜  ⬜  ⬜  Литые диски");
            celltabKo0.AddParagraph("");
            celltabKo0.AddParagraph("⬜  ⬜  ⬜  ⬜  Колпаки колес");
            celltabKo0.AddParagraph("");
            celltabKo0.AddParagraph("⬜  ⬜  ⬜  ⬜  Секретные болты");
            celltabKo0.AddParagraph("");
            celltabKo0.AddParagraph("⬜  Запасное колесо");
            celltabKo0.AddParagraph("");
            celltabKo0.AddParagraph("⬜  Домкрат");
            celltabKo0.AddParagraph("");
            celltabKo0.AddParagraph("⬜  Знак аварийной остановки");
            celltabKo0.AddParagraph("");
            celltabKo0.AddParagraph("⬜  Огнетушитель");
            celltabKo0.AddParagraph("");
            celltabKo0.AddParagraph("⬜  Аптечка");
            celltabKo0.AddParagraph("");
            celltabKo0.AddParagraph("⬜  Пробка бензобака");
            celltabKo0.AddParagraph("");
            celltabKo0.AddParagraph("⬜  Антенна");

            Cell celltabKo1 = RowKo.Cells[1];
            celltabKo1.Borders.Left.Visible = false;
            celltabKo1.Format.Font.Color = Color.FromRgb(0, 0, 0);


            sizeFont = 10.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            celltabKo1.Format.Font.ApplyFont(FontName);
            celltabKo1.AddParagraph("");
            celltabKo1.AddParagraph("⬜  Магнитола");
            celltabKo1.AddParagraph("");
            celltabKo1.AddParagraph("⬜  CD, аудиокасеты");
            celltabKo1.AddParagraph("");
            celltabKo1.AddParagraph("⬜  Мобильный телефон");
            celltabKo1.AddParagraph("");
            celltabKo1.AddParagraph("⬜  Зарядное устройство");
            celltabKo1.AddParagraph("");
            celltabKo1.AddParagraph("⬜  Радар-детектор");
            celltabKo1.AddParagraph("");
            celltabKo1.AddParagraph("⬜  Пепельница");
            celltabKo1.AddParagraph("");
            celltabKo1.AddParagraph("⬜  Прикуриватель");
            celltabKo1.AddParagraph("");
            celltabKo1.AddParagraph("⬜  Ключ от машины");
            celltabKo1.AddParagraph("");
            celltabKo1.AddParagraph("⬜  Брелок сигнализации");
            celltabKo1.AddParagraph("");
            // Blank lines for items that are not listed.
            celltabKo1.AddParagraph("⬜  __________________________");
            celltabKo1.AddParagraph("");
            celltabKo1.AddParagraph("⬜  __________________________");
            // Like the fuel grid, the checklist reaches the outer cell through a TextFrame.
            TextFrame tabbKo = new TextFrame();
            tabbKo.Add(tabKo);
            cellDootp0.Add(tabbKo);
            document.LastSection.Add(tabDootp);


            // A new section starts the second page. From here on, section points to it, so
            // AddParagraph and LastSection refer to the same section again.
            section = document.AddSection(); //page2
            // The page setup is set again for this section so the second page matches the first.
            section.PageSetup.PageFormat = MigraDoc.DocumentObjectModel.PageFormat.A4;
            section.PageSetup.Orientation = MigraDoc.DocumentObjectModel.Orientation.Portrait;
            section.PageSetup.BottomMargin = Unit.FromPoint(10);
            section.PageSetup.TopMargin = Unit.FromPoint(10);

            Table tabPoNeSuRe = new Table();
            tabPoNeSuRe.Borders.Width = Unit.FromPoint(2);
            tabPoNeSuRe.Rows.HeightRule = RowHeightRule.Auto;
            Column columnPoNeSuRegGz0 = tabPoNeSuRe.AddColumn(Unit.FromPoint(498));
            columnPoNeSuRegGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Row RowPoNeSuRe = tabPoNeSuRe.AddRow();

            sizeFont = 16.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellPoNeSuRe0 = RowPoNeSuRe.Cells[0];
            cellPoNeSuRe0.Borders.Bottom.Visible = false;
            cellPoNeSuRe0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellPoNeSuRe0.Format.Font.ApplyFont(FontName);
            cellPoNeSuRe0.AddParagraph("Повреждения, не подлежащие ремонту");
            document.LastSection.Add(tabPoNeSuRe);

            // 30 + 210 + 210 + 48 = 498.
            Table tabNoPrItMaCo = new Table();
            tabNoPrItMaCo.Borders.Width = Unit.FromPoint(2);
            tabNoPrItMaCo.Rows.HeightRule = RowHeightRule.Auto;
            Column columnNoPrItMaCogGz0 = tabNoPrItMaCo.AddColumn(Unit.FromPoint(30));
            columnNoPrItMaCogGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Column columnNoPrItMaCogGz1 = tabNoPrItMaCo.AddColumn(Unit.FromPoint(210));
            columnNoPrItMaCogGz1.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Column columnNoPrItMaCogGz2 = tabNoPrItMaCo.AddColumn(Unit.FromPoint(210));
            columnNoPrItMaCogGz2.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Column columnNoPrItMaCogGz3 = tabNoPrItMaCo.AddColumn(Unit.FromPoint(48));
            columnNoPrItMaCogGz3.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Row RowNoPrItMaCo = tabNoPrItMaCo.AddRow();
            // Borders are switched on per row and set to 2 pt, the same as the table border.
            RowNoPrItMaCo.Borders.Visible = true;
            RowNoPrItMaCo.Borders.Width = Unit.FromPoint(2);
            sizeFont = 12.0 * 1.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellNoPrItMaCo0 = RowNoPrItMaCo.Cells[0];
            cellNoPrItMaCo0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellNoPrItMaCo0.Format.Font.ApplyFont(FontName);
            cellNoPrItMaCo0.AddParagraph("№");
            Cell cellNoPrItMaCo1 = RowNoPrItMaCo.Cells[1];
            cellNoPrItMaCo1.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellNoPrItMaCo1.Format.Font.ApplyFont(FontName);
            cellNoPrItMaCo1.AddParagraph("Процесс");
            Cell cellNoPrItMaCo2 = RowNoPrItMaCo.Cells[2];
            cellNoPrItMaCo2.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellNoPrItMaCo2.Format.Font.ApplyFont(FontName);
            cellNoPrItMaCo2.AddParagraph("Деталь");
            Cell cellNoPrItMaCo3 = RowNoPrItMaCo.Cells[3];
            cellNoPrItMaCo3.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellNoPrItMaCo3.Format.Font.ApplyFont(FontName);
            cellNoPrItMaCo3.AddParagraph("Цена");
            // Five blank numbered rows, 1 to 5, for damage filled in by hand. Only the number cell
            // gets text.
            for (int i = 0; i < 5; i++)
            {
                Row lastRow3 = tabNoPrItMaCo.AddRow();
                lastRow3.Borders.Visible = true;
                lastRow3.Borders.Width = Unit.FromPoint(2);
                Cell cellzNoPrItMaCo0 = lastRow3.Cells[0];
                cellzNoPrItMaCo0.Format.Font.Color = Color.FromRgb(0, 0, 0);
                // Uses the 12 pt FontName built for the header row.
                cellzNoPrItMaCo0.Format.Font.ApplyFont(FontName);
                cellzNoPrItMaCo0.AddParagraph((i + 1).ToString());
            }
            document.LastSection.Add(tabNoPrItMaCo);

            sizeFont = 20.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Paragraph Doz = section.AddParagraph();
            Doz.Format.Font.ApplyFont(FontName);
            Doz.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Doz.AddText("");
            Doz.AddLineBreak();

            // Seven columns whose widths add up to 498: 21.14 + 131.14 + 49.48 + 152.28 + 45 +
            // 49.48 + 49.48.
            Table tabDopPa = new Table();
            tabDopPa.Borders.Width = Unit.FromPoint(2);
            tabDopPa.Rows.HeightRule = RowHeightRule.Auto;
            Column columnDopPagGz0 = tabDopPa.AddColumn(Unit.FromPoint(21.14));
            columnDopPagGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Column columnDopPagGz1 = tabDopPa.AddColumn(Unit.FromPoint(131.14));
            columnDopPagGz1.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Column columnDopPagGz2 = tabDopPa.AddColumn(Unit.FromPoint(49.48));
            columnDopPagGz2.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Column columnDopPagGz3 = tabDopPa.AddColumn(Unit.FromPoint(152.28));
            columnDopPagGz3.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Column columnDopPagGz4 = tabDopPa.AddColumn(Unit.FromPoint(45));
            columnDopPagGz4.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Column columnDopPagGz5 = tabDopPa.AddColumn(Unit.FromPoint(49.48));
            columnDopPagGz5.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Column columnDopPagGz6 = tabDopPa.AddColumn(Unit.FromPoint(49.48));
            columnDopPagGz6.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;

            Row RowDopPa = tabDopPa.AddRow();
            RowDopPa.Borders.Visible = true;
            RowDopPa.Borders.Width = Unit.FromPoint(2);
            sizeFont = 12.0 * 1.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell celltDopPa0 = RowDopPa.Cells[0];
            celltDopPa0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            celltDopPa0.Format.Font.ApplyFont(FontName);
            celltDopPa0.AddParagraph("№");
            Cell celltDopPa1 = RowDopPa.Cells[1];
            celltDopPa1.Format.Font.Color = Color.FromRgb(0, 0, 0);
            celltDopPa1.Format.Font.ApplyFont(FontName);
            celltDopPa1.AddParagraph("Услуга");
            Cell celltDopPa2 = RowDopPa.Cells[2];
            celltDopPa2.Format.Font.Color = Color.FromRgb(0, 0, 0);
            celltDopPa2.Format.Font.ApplyFont(FontName);
            celltDopPa2.AddParagraph("Цена");
            Cell celltDopPa3 = RowDopPa.Cells[3];
            celltDopPa3.Format.Font.Color = Color.FromRgb(0, 0, 0);
            celltDopPa3.Format.Font.ApplyFont(FontName);
            celltDopPa3.AddParagraph("Расходник");
            Cell celltDopPa4 = RowDopPa.Cells[4];
            celltDopPa4.Format.Font.Color = Color.FromRgb(0, 0, 0);
            celltDopPa4.Format.Font.ApplyFont(FontName);
            celltDopPa4.AddParagraph("Кол-во");
            Cell celltDopPa5 = RowDopPa.Cells[5];
            celltDopPa5.Format.Font.Color = Color.FromRgb(0, 0, 0);
            celltDopPa5.Format.Font.ApplyFont(FontName);
            celltDopPa5.AddParagraph("Цена");
            Cell celltDopPa6 = RowDopPa.Cells[6];
            celltDopPa6.Format.Font.Color = Color.FromRgb(0, 0, 0);
            celltDopPa6.Format.Font.ApplyFont(FontName);
            celltDopPa6.AddParagraph("Итого");

            // Moving this call below the total line would print the total from an earlier
            // generation, or 0 on the first print.
            List<result_of_work> result = fill_print_pagt();
            for (int i = 0; i < result.Count; i++)
            {
                Row lastRow5 = tabDopPa.AddRow();
                lastRow5.Borders.Visible = true;
                lastRow5.Borders.Width = Unit.FromPoint(2);
                // Data rows use 7 pt, smaller than the 12 pt header, so that long service and
                // consumable names fit the narrow columns.
                sizeFont = 7.0;
                FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
                Cell cellzDopPa0 = lastRow5.Cells[0];
                cellzDopPa0.Format.Font.Color = Color.FromRgb(0, 0, 0);
                cellzDopPa0.Format.Font.ApplyFont(FontName);
                // The numbering is rebuilt from i and gives the same 1-based values as
                // result[i].number.
                cellzDopPa0.AddParagraph((i + 1).ToString());
                Cell celltzDopPa1 = lastRow5.Cells[1];
                celltzDopPa1.Format.Font.Color = Color.FromRgb(0, 0, 0);
                celltzDopPa1.Format.Font.ApplyFont(FontName);
                celltzDopPa1.AddParagraph(result[i].service);
                Cell celltzDopPa2 = lastRow5.Cells[2];
                celltzDopPa2.Format.Font.Color = Color.FromRgb(0, 0, 0);
                celltzDopPa2.Format.Font.ApplyFont(FontName);
                celltzDopPa2.AddParagraph(result[i].cost_service.ToString());
                Cell celltzDopPa3 = lastRow5.Cells[3];
                celltzDopPa3.Format.Font.Color = Color.FromRgb(0, 0, 0);
                celltzDopPa3.Format.Font.ApplyFont(FontName);
                // consumable is null for a service that has no consumable.
                celltzDopPa3.AddParagraph(result[i].consumable);
                Cell celltzDopPa4 = lastRow5.Cells[4];
                celltzDopPa4.Format.Font.Color = Color.FromRgb(0, 0, 0);
                celltzDopPa4.Format.Font.ApplyFont(FontName);
                celltzDopPa4.AddParagraph(result[i].consumable_count.ToString());
                Cell celltzDopPa5 = lastRow5.Cells[5];
                celltzDopPa5.Format.Font.Color = Color.FromRgb(0, 0, 0);
                celltzDopPa5.Format.Font.ApplyFont(FontName);
                celltzDopPa5.AddParagraph(result[i].cost_consumable.ToString());
                Cell celltzDopPa6 = lastRow5.Cells[6];
                celltzDopPa6.Format.Font.Color = Color.FromRgb(0, 0, 0);
                celltzDopPa6.Format.Font.ApplyFont(FontName);
                // Printed as computed in fill_print_pagt: cost_service + cost_consumable ×
                // consumable_count.
                celltzDopPa6.AddParagraph(result[i].cost_final.ToString());
            }
            document.LastSection.Add(tabDopPa);
            // A one-column row under the services table, right-aligned, with its top border hidden
            // so it joins the table above.
            Table itogo = new Table();
            itogo.Borders.Width = Unit.FromPoint(2);
            itogo.Rows.HeightRule = RowHeightRule.Auto;
            Column itogogGz0 = itogo.AddColumn(Unit.FromPoint(498));
            itogogGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Right;
            Row Rowito = itogo.AddRow();
            Rowito.Borders.Top.Visible = false;
            Rowito.Borders.Visible = true;
            Rowito.Borders.Width = Unit.FromPoint(2);
            sizeFont = 14.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellitogo = Rowito.Cells[0];
            cellitogo.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellitogo.Format.Font.ApplyFont(FontName);
            // Printed without the ruble suffix the on-screen label uses. For example, rows of 2100
            // and 900 print "Итого: 3000".
            cellitogo.AddParagraph("Итого: " + summa.ToString());
            document.LastSection.Add(itogo);

            // podpis
            sizeFont = 20.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Paragraph Poz = section.AddParagraph();
            Poz.Format.Font.ApplyFont(FontName);
            Poz.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Center;
            Poz.AddText("");
            Poz.AddLineBreak();
            // Signature block of two 249 pt columns and two rows with hidden borders. The service
            // consultant signs on the left and the customer on the right, first for taking the car
            // in and then for handing it back.
            Table tabPod = new Table();
            tabPod.Borders.Width = Unit.FromPoint(2);
            tabPod.Rows.HeightRule = RowHeightRule.Auto;
            Column columnPodgGz0 = tabPod.AddColumn(Unit.FromPoint(249));
            columnPodgGz0.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;

            Column columnPodgGz1 = tabPod.AddColumn(Unit.FromPoint(249));
            columnPodgGz1.Format.Alignment = MigraDoc.DocumentObjectModel.ParagraphAlignment.Left;
            Row RowPod = tabPod.AddRow();
            RowPod.Borders.Visible = false;
            RowPod.Borders.Width = Unit.FromPoint(2);

            sizeFont = 10.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellPod0 = RowPod.Cells[0];
            cellPod0.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellPod0.Format.Font.ApplyFont(FontName);
            cellPod0.AddParagraph("");
            cellPod0.AddParagraph("Автомобиль принял от исполнителя");
            cellPod0.AddParagraph("Сервисный мастер-консультант");
            cellPod0.AddParagraph("");
            cellPod0.AddParagraph("________________________________");

            Cell cellPod1 = RowPod.Cells[1];
            cellPod1.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellPod1.Format.Font.ApplyFont(FontName);
            cellPod1.AddParagraph("");
            cellPod1.AddParagraph("Автомобиль сдал");
            cellPod1.AddParagraph("Заказчик (Либо представитель заказчика по доверенности)");
            cellPod1.AddParagraph("");
            cellPod1.AddParagraph("________________________________");

            Row RowPod2 = tabPod.AddRow();
            RowPod2.Borders.Visible = false;
            RowPod2.Borders.Width = Unit.FromPoint(2);

            sizeFont = 10.0;
            FontName = new MigraDoc.DocumentObjectModel.Font("Times New Roman", Unit.FromPoint(sizeFont));
            Cell cellPod02 = RowPod2.Cells[0];
            cellPod02.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellPod02.Format.Font.ApplyFont(FontName);
            cellPod02.AddParagraph("");
            cellPod02.AddParagraph("Автомобиль передал от исполнителя");
            cellPod02.AddParagraph("Сервисный мастер-консультант");
            cellPod02.AddParagraph("");
            cellPod02.AddParagraph("________________________________");

            Cell cellPod12 = RowPod2.Cells[1];
            cellPod12.Format.Font.Color = Color.FromRgb(0, 0, 0);
            cellPod12.Format.Font.ApplyFont(FontName);
            cellPod12.AddParagraph("");
            cellPod12.AddParagraph("Автомобиль принял, претензий не имею");
            cellPod12.AddParagraph("Заказчик (Либо представитель заказчика по доверенности)");
            cellPod12.AddParagraph("");
            cellPod12.AddParagraph("________________________________");
            // The printing date under the last signature, in day-month-four-digit-year form,
            // unlike the two-digit year on page one.
            cellPod12.AddParagraph(DateTime.Now.Date.ToString("dd-MM-yyyy"));
            document.LastSection.Add(tabPod);
            // Passing true selects Unicode encoding in the renderer, which the Cyrillic text and
            // the box characters rely on.
            PdfDocumentRenderer pdfRenderer = new PdfDocumentRenderer(true);
            pdfRenderer.Document = document;
            // Lays out the whole document. Only after this call does PdfDocument hold the pages to
            // save.
            pdfRenderer.RenderDocument();
            // A relative file name, so the file is written to the process's current directory and
            // replaced on every print.
            pdfRenderer.PdfDocument.Save("АктПриемаПередачи.pdf");
            // Starts the saved file by name, leaving it to the system's PDF handler to show it.
            System.Diagnostics.Process.Start("АктПриемаПередачи.pdf");
        }
    }
}
