/*
 * Lets a manager pick mechanics from a checkbox list, list their orders within a date range, and
 * print a PDF report of them. The constructor fills itmescontrol with one CheckBox per worker,
 * labelled "surname name patronymic". Both Serch_btn_Click and report_generate split that label on
 * spaces to look the worker id up again. Serch_btn_Click builds a raw SQL query that joins Order,
 * Vehicle, Workers and Status, and binds the resulting Order rows to dg_report. report_generate,
 * run from Print_Click, builds a MigraDoc document with one table per checked worker, renders it
 * to Отчет.pdf and opens the file.
 */
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WpfApp1.Pages.Manager
{
    /// <summary>
    /// Логика взаимодействия для ReportsOrder.xaml
    /// </summary>
    public partial class ReportsOrder : Page
    {
        /// <summary>
        /// Shared context from DBEntities.GetContext(). It is set before InitializeComponent and
        /// used by every query on the page.
        /// </summary>
        private DBEntities _context;
        public ReportsOrder()
        {
            _context = DBEntities.GetContext();
            InitializeComponent();
            // The list is cleared first, so it holds only the boxes built below.
            itmescontrol.Items.Clear();
            // Name parts are joined with single spaces, and later code recovers them with Split('
            // '). A part that itself contains a space would shift the surname, name and patronymic
            // read back.
            var ListWorkers = _context.Workers.Select(worker => worker.surname + " " + worker.name + " " + worker.patronymic).ToList();
            for(int i = 0;i<ListWorkers.Count;i++)
            {
                CheckBox check_box = new CheckBox();
                check_box.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 197, 231, 243));
                // Each box is named check_box_ plus its index. The handlers reach the boxes
                // through itmescontrol.Items and their Content, not by name.
                check_box.Name = "check_box_" + i;
                check_box.Content = ListWorkers[i];
                itmescontrol.Items.Add(check_box);
            }
           

        }

        private void Serch_btn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // flag stays true until the first checked box is seen. It chooses between
                // appending the bare first worker id and appending a full OR group for later
                // workers. Afterwards it tells whether any worker was checked.
                bool flag = true;
                // Both dates get the current time of day added, so the filter moves with the
                // clock. Example: From 01.03 at 15:30 now becomes "2024-03-01 15:30:00" for a 2024
                // date.
                var query = "SELECT * FROM `Order` a, `Vehicle` b, `Workers` c, `Status` d WHERE (a.vechicle = b.id AND a.`status` = d.id AND c.id = a.worker AND request_date > '" + DatePickerFrom.SelectedDate.Value.AddSeconds(DateTime.Now.TimeOfDay.TotalSeconds).ToString("yyyy-MM-dd HH:mm:ss") + "' AND '" + DatePickerTo.SelectedDate.Value.AddSeconds(DateTime.Now.TimeOfDay.TotalSeconds).ToString("yyyy-MM-dd HH:mm:ss") + "' > transfer_date AND c.id = ";

                for (int i = 0; i < itmescontrol.Items.Count; i++)
                {
                    // The cast holds because the constructor adds only CheckBox items.
                    CheckBox check = (CheckBox)itmescontrol.Items[i];
                    if (check.IsChecked == true)
                    {
                        bool first = flag;
                        flag = false;
                        var ListString = check.Content.ToString().Split(' ');
                        string surname = ListString[0];
                        string name = ListString[1];
                        string patr = ListString[2];
                        if (first)
                        {
                            // The worker id is found by exact match on the three name parts. If no
                            // worker matches, FirstOrDefault gives 0 and "c.id = 0" is appended.
                            query += _context.Workers.Where(worker => worker.surname == surname && worker.name == name && worker.patronymic == patr).Select(worker => worker.id).FirstOrDefault();
                        }
                        else
                        {
                            // Each further worker closes the current group and opens a new one
                            // that repeats the join and date conditions. Example: checked workers
                            // with ids 3 and 7 give "(... c.id = 3) OR (... c.id = 7", and the ")"
                            // added below closes the last group.
                            query += ") OR (a.vechicle = b.id AND a.`status` = d.id AND c.id = a.worker AND request_date > '" + DatePickerFrom.SelectedDate.Value.AddSeconds(DateTime.Now.TimeOfDay.TotalSeconds).ToString("yyyy-MM-dd HH:mm:ss") + "' AND '" + DatePickerTo.SelectedDate.Value.AddSeconds(DateTime.Now.TimeOfDay.TotalSeconds).ToString("yyyy-MM-dd HH:mm:ss") + "' > transfer_date AND c.id = " + _context.Workers.Where(worker => worker.surname == surname && worker.name == name && worker.patronymic == patr).Select(worker => worker.id).FirstOrDefault();
                        }

                    }


                }
                if (!flag)
                {
                    if (DatePickerFrom.SelectedDate != null || DatePickerTo.SelectedDate != null)
                    {
                        query += ")";
                        // SqlQuery maps the selected columns onto Order entities. The result is
                        // materialised with ToList and bound to the grid.
                        dg_report.ItemsSource = _context.Order.SqlQuery(query).ToList();
                    }
                    else
                    {
                        MessageBox.Show("Не указаны даты");
                    }
                }
                else
                {
                    MessageBox.Show("Не выбраны механики");
                }
            }
            catch
            {
                // An empty date picker makes SelectedDate.Value throw while the first query string
                // is being built, before any box is checked. That case therefore ends here with
                // this message.
                MessageBox.Show("Все поля должны быть заполненны");
            }
        }

        private void Print_Click(object sender, RoutedEventArgs e)
        {
            report_generate();
        }
        /// <summary>
        /// Builds the report from the current checkboxes and date pickers, independent of the last
        /// search. The dates are used as picked, without the time-of-day shift that Serch_btn_Click
        /// adds.
        /// </summary>
        public void report_generate()
        {
            try
            {
                Document doc = new Document();

                Section sections = doc.AddSection();
                // The first section is A4 portrait with 10-point top and bottom margins. Sections
                // added later repeat the same setup.
                sections.PageSetup.PageFormat = PageFormat.A4;
                sections.PageSetup.Orientation = MigraDoc.DocumentObjectModel.Orientation.Portrait;
                sections.PageSetup.BottomMargin = Unit.FromPoint(10);
                sections.PageSetup.TopMargin = Unit.FromPoint(10);

                Paragraph paragraph_for_select_table;

                paragraph_for_select_table = sections.AddParagraph();
                // The title paragraph uses 36-point Times New Roman, centred.
                Font font_Paragraph = new Font("Times New Roman", Unit.FromPoint(36));
                paragraph_for_select_table.Format.Font.ApplyFont(font_Paragraph);
                paragraph_for_select_table.Format.Alignment = ParagraphAlignment.Center;
                paragraph_for_select_table.AddText("Отчет");

                paragraph_for_select_table = sections.AddParagraph();
                font_Paragraph = new Font("Times New Roman", Unit.FromPoint(14));
                paragraph_for_select_table.Format.Font.ApplyFont(font_Paragraph);
                paragraph_for_select_table.Format.Alignment = ParagraphAlignment.Center;
                // The empty strings add no visible text, so this paragraph only acts as spacing
                // under the title.
                paragraph_for_select_table.AddText("");
                paragraph_for_select_table.AddText("");
                paragraph_for_select_table.AddText("");


                paragraph_for_select_table = sections.AddParagraph();
                font_Paragraph = new Font("Times New Roman", Unit.FromPoint(14));
                paragraph_for_select_table.Format.Font.ApplyFont(font_Paragraph);
                paragraph_for_select_table.Format.Alignment = ParagraphAlignment.Center;
                // The period line uses day-month-year. A missing date throws here and is shown by
                // the catch at the end.
                paragraph_for_select_table.AddText("За период с " + DatePickerFrom.SelectedDate.Value.ToString("dd-MM-yyyy") + " по " + DatePickerTo.SelectedDate.Value.ToString("dd-MM-yyyy"));
                paragraph_for_select_table.AddText("");
                paragraph_for_select_table.AddText("");

                // This paragraph stays in the first section. Each pass of the loop reapplies
                // 36-point centred formatting to it and appends empty text.
                paragraph_for_select_table = sections.AddParagraph();
                // Labels of checked boxes are collected in list order, and each one becomes its
                // own table.
                List<string> workers = new List<string>();
                foreach (CheckBox check in itmescontrol.Items)
                {
                    if(check.IsChecked == true)
                    {
                        workers.Add(check.Content.ToString());
                    }
                }
                for (int j = 0; j < workers.Count; j++)
                {
                    Table table = new Table();

                    table.Borders.Width = 1;

                    // Five columns of 30, 180, 80, 104 and 104 points, 498 points in all, for row
                    // number, full name, order number, start date and end date.
                    Column clmn = table.AddColumn(Unit.FromPoint(30));
                    clmn.Format.Alignment = ParagraphAlignment.Center;

                    clmn = table.AddColumn(Unit.FromPoint(180));
                    clmn.Format.Alignment = ParagraphAlignment.Center;

                    clmn = table.AddColumn(Unit.FromPoint(80));
                    clmn.Format.Alignment = ParagraphAlignment.Center;

                    clmn = table.AddColumn(Unit.FromPoint(104));
                    clmn.Format.Alignment = ParagraphAlignment.Center;

                    clmn = table.AddColumn(Unit.FromPoint(104));
                    clmn.Format.Alignment = ParagraphAlignment.Center;

                    //Títulos de la tabla    
                    Row rw = table.AddRow();
                    // The first row is the header. Its cells get 13-point black text and the row a
                    // visible 2-point border.
                    font_Paragraph = new Font("Times New Roman", Unit.FromPoint(13));
                    rw.Borders.Visible = true;
                    rw.Borders.Width = Unit.FromPoint(2);

                    Cell cell = rw.Cells[0];
                    cell.Format.Font.Color = Colors.Black;
                    cell.Format.Font.ApplyFont(font_Paragraph);
                    cell.AddParagraph("№");
                    rw.Borders.Visible = true;
                    rw.Borders.Width = Unit.FromPoint(2);

                    cell = rw.Cells[1];
                    cell.Format.Font.Color = Colors.Black;
                    cell.Format.Font.ApplyFont(font_Paragraph);
                    cell.AddParagraph("ФИО");
                    rw.Borders.Visible = true;
                    rw.Borders.Width = Unit.FromPoint(2);

                    cell = rw.Cells[2];
                    cell.Format.Font.Color = Colors.Black;
                    cell.Format.Font.ApplyFont(font_Paragraph);
                    cell.AddParagraph("№ заказа");
                    rw.Borders.Visible = true;
                    rw.Borders.Width = Unit.FromPoint(2);

                    cell = rw.Cells[3];
                    cell.Format.Font.Color = Colors.Black;
                    cell.Format.Font.ApplyFont(font_Paragraph);
                    cell.AddParagraph("Дата начала");
                    rw.Borders.Visible = true;
                    rw.Borders.Width = Unit.FromPoint(2);

                    cell = rw.Cells[4];
                    cell.Format.Font.Color = Colors.Black;
                    cell.Format.Font.ApplyFont(font_Paragraph);
                    cell.AddParagraph("Дата окончания");
                    var full_name = workers[j].Split(' ');
                    string surname = full_name[0];
                    string name = full_name[1];
                    string endname = full_name[2];
                    // The worker id is found again from the split label, and is 0 when no worker
                    // matches.
                    int id = _context.Workers.Where(wrk => wrk.surname == surname && wrk.name == name && wrk.patronymic == endname).Select(wrk => wrk.id).FirstOrDefault(); 
                    // An order counts when request_date is after the From date and transfer_date
                    // is before the To date, both at midnight as picked. Example: 01.03 to 31.03
                    // keeps an order requested on 05.03 and handed over on 20.03. It drops one
                    // handed over on 31.03 at noon.
                    var repair_order = _context.Order.Where(order => order.worker == id && order.request_date > DatePickerFrom.SelectedDate.Value && order.transfer_date < DatePickerTo.SelectedDate.Value).Select(order => order.id).ToList();
                    
                    for (int i = 0; i < repair_order.Count; i++)
                    {
                        rw = table.AddRow();
                        font_Paragraph = new Font("Times New Roman", Unit.FromPoint(13));
                        rw.Borders.Visible = true;
                        rw.Borders.Width = Unit.FromPoint(2);

                        cell = rw.Cells[0];
                        cell.Format.Font.Color = Colors.Black;
                        cell.Format.Font.ApplyFont(font_Paragraph);
                        // Row numbers restart at 1 in each worker's table.
                        cell.AddParagraph((i + 1).ToString());
                        rw.Borders.Visible = true;
                        rw.Borders.Width = Unit.FromPoint(2);

                        cell = rw.Cells[1];
                        cell.Format.Font.Color = Colors.Black;
                        cell.Format.Font.ApplyFont(font_Paragraph);
                        cell.AddParagraph(workers[j]);
                        rw.Borders.Visible = true;
                        rw.Borders.Width = Unit.FromPoint(2);

                        cell = rw.Cells[2];
                        cell.Format.Font.Color = Colors.Black;
                        cell.Format.Font.ApplyFont(font_Paragraph);
                        cell.AddParagraph(repair_order[i].ToString());
                        var id_order = repair_order[i];
                        // Start and completion dates are fetched with a separate query per order
                        // id and printed as dd-MM-yyyy.
                        var repair_start = _context.Order.Where(order => order.id == id_order).Select(order => order.repair_start_date).FirstOrDefault();
                        rw.Borders.Visible = true;
                        rw.Borders.Width = Unit.FromPoint(2);

                        cell = rw.Cells[3];
                        cell.Format.Font.Color = Colors.Black;
                        cell.Format.Font.ApplyFont(font_Paragraph);
                        cell.AddParagraph(repair_start.ToString("dd-MM-yyyy"));
                        id_order = repair_order[i];
                        var repair_end = _context.Order.Where(order => order.id == id_order).Select(order => order.repair_completion_date).FirstOrDefault();
                        rw.Borders.Visible = true;
                        rw.Borders.Width = Unit.FromPoint(2);

                        cell = rw.Cells[4];
                        cell.Format.Font.Color = Colors.Black;
                        cell.Format.Font.ApplyFont(font_Paragraph);
                        cell.AddParagraph(repair_end.ToString("dd-MM-yyyy"));

                    }
                    // For the first worker, doc.LastSection is the first section. After that it is
                    // the section added at the end of the previous pass, so each table lands in
                    // its own section.
                    doc.LastSection.Add(table);

                    font_Paragraph = new Font("Times New Roman", Unit.FromPoint(36));
                    paragraph_for_select_table.Format.Font.ApplyFont(font_Paragraph);
                    paragraph_for_select_table.Format.Alignment = ParagraphAlignment.Center;
                    paragraph_for_select_table.AddText("");

                    // A section is added after every worker but the last, so the next table
                    // starts on a new page and no empty page trails the report.
                    if (j < workers.Count - 1)
                    {
                        Section sections2 = doc.AddSection();
                        sections2.PageSetup.PageFormat = PageFormat.A4;
                        sections2.PageSetup.Orientation = MigraDoc.DocumentObjectModel.Orientation.Portrait;
                        sections2.PageSetup.BottomMargin = Unit.FromPoint(10);
                        sections2.PageSetup.TopMargin = Unit.FromPoint(10);
                    }
                }

                // The true argument makes the renderer produce Unicode output, which the Cyrillic
                // headings and names need.
                PdfDocumentRenderer render = new PdfDocumentRenderer(true)
                {
                    Document = doc
                };
                render.RenderDocument();

                // The PDF is saved as Отчет.pdf relative to the current working directory. It is
                // then opened with the system's default handler through Process.Start.
                render.PdfDocument.Save("Отчет.pdf");
                Process.Start("Отчет.pdf");
            }
            catch (Exception ex)
            {
                // Any failure, including an empty date picker or a file that cannot be written, is
                // shown as the exception message.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
