/*
 * Shows one of twelve database tables in the grid dgc and lets the user search, filter, add, edit
 * and delete rows. Choosing a table in cb_table resets the controls and fills cb_category with
 * Russian column labels. Choosing a label creates one checkbox per distinct stored value.
 * DataGridFill joins a SELECT, a LIKE search over every column and an OR filter over the checked
 * values into one SQL string, which table_switcher runs through the matching entity set before
 * trimming and relabelling columns. Add and Edit open a per-table overlay form, and the isEdit
 * flag tells its Save handler whether to insert or update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using MaterialDesignThemes.Wpf;

namespace WpfApp1.Pages.Admin
{
    /// <summary>
    /// Логика взаимодействия для EditDataBasePage.xaml
    /// </summary>
    public partial class EditDataBasePage : Page
    {
        /// <summary>
        /// Every query, insert, update and delete on the page goes through this one context,
        /// created when the page is constructed. The Save handlers change entities fetched through
        /// it and then call SaveChanges on it, so every tracked change on this context is written
        /// at that moment.
        /// </summary>
        private DBEntities _context = DBEntities.GetContext();
        /// <summary>
        /// True only between a click on "Изменить" and the next Add or Save click. Every Save
        /// handler reads it to choose between inserting a new row and updating the row whose id is
        /// shown in the form's chip. Every Save handler also clears it, whichever branch ran.
        /// </summary>
        private bool isEdit;
        /// <summary>
        /// Fills the table selector with plain strings, and the rest of the page reads that
        /// selection in two ways. table_generate, return_en_table, return_category_ru,
        /// rename_datagrid and return_category_en compare the selected text. table_switcher,
        /// btn_add_Click and btn_delete_Click switch on SelectedIndex instead.
        /// </summary>
        public EditDataBasePage()
        {
            InitializeComponent();
            // The order of these items fixes the positions the index-based switches rely on:
            // position 0 is the brand table, 10 the works table and 11 the workers table.
            // Inserting or moving an item shifts every later position, so those switches would
            // query, cast and open the wrong table, while the text-based methods would still pick
            // the right one.
            cb_table.Items.Add("Марка автомобиля");
            cb_table.Items.Add("Модель автомобиля");
            cb_table.Items.Add("Клиент");
            cb_table.Items.Add("Расходники");
            cb_table.Items.Add("Заказ");
            cb_table.Items.Add("Роль");
            cb_table.Items.Add("Услуга");
            cb_table.Items.Add("Статус");
            cb_table.Items.Add("Пользователь");
            cb_table.Items.Add("Автомобиль");
            cb_table.Items.Add("Работа");
            cb_table.Items.Add("Работник");

        }
        /// <summary>
        /// Функция table_generate генерирует sql_запрос для получение таблицы на русском
        /// </summary>
        private string table_generate()
        {
            string sqltable = "";
            try
            {
                // When no table is chosen, SelectedItem is null and ToString throws. The catch
                // then shows the exception text and the method returns null instead of a query. A
                // selected label that matches no case leaves sqltable empty, so an empty string
                // comes back.
                switch (cb_table.SelectedItem.ToString())
                {
                    case "Марка автомобиля":
                        // Each case yields an unfiltered SELECT of every column, and DataGridFill
                        // appends any WHERE part after it. Table names are quoted with backticks,
                        // the MySQL identifier quote.
                        sqltable = "SELECT * FROM `Car_brand`";
                        break;
                    case "Модель автомобиля":
                        sqltable = "SELECT * FROM `Car_model`";
                        break;
                    case "Клиент":
                        sqltable = "SELECT * FROM `Client`";
                        break;
                    case "Расходники":
                        sqltable = "SELECT * FROM `Consumables`";
                        break;
                    case "Заказ":
                        // The backticks matter here, because ORDER is a reserved word in SQL and
                        // the bare name would not parse as a table.
                        sqltable = "SELECT * FROM `Order`";
                        break;
                    case "Роль":
                        sqltable = "SELECT * FROM `Rols`";
                        break;
                    case "Услуга":
                        sqltable = "SELECT * FROM `Services`";
                        break;
                    case "Статус":
                        sqltable = "SELECT * FROM `Status`";
                        break;
                    case "Пользователь":
                        sqltable = "SELECT * FROM `Users`";
                        break;
                    case "Автомобиль":
                        sqltable = "SELECT * FROM `Vehicle`";
                        break;
                    case "Работник":
                        sqltable = "SELECT * FROM `Workers`";
                        break;
                    case "Работа":
                        sqltable = "SELECT * FROM `Works`";
                        break;
                }
                return sqltable;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
                return null;
            }
        }
        /// <summary>
        /// Maps the selected Russian table label to the bare table name, without backticks, for the
        /// INFORMATION_SCHEMA lookups, the raw DELETE statements and the switch in btn_edit_Click.
        /// Like table_generate, it shows the exception text and returns null when no table is
        /// selected. It returns an empty string for a label it does not know.
        /// </summary>
        private string return_en_table()
        {
            string sqltable = "";
            try
            {
                switch (cb_table.SelectedItem.ToString())
                {

                    case "Марка автомобиля":
                        sqltable = "Car_brand";
                        break;
                    case "Модель автомобиля":
                        sqltable = "Car_model";
                        break;
                    case "Клиент":
                        sqltable = "Client";
                        break;
                    case "Расходники":
                        sqltable = "Consumables";
                        break;
                    case "Заказ":
                        // Returned unquoted. btn_delete_Click wraps only this name in backticks
                        // for its DELETE. serach_string_generate and filtr_generate pass the name
                        // as a value, where no identifier quoting applies.
                        sqltable = "Order";
                        break;
                    case "Роль":
                        sqltable = "Rols";
                        break;
                    case "Услуга":
                        sqltable = "Services";
                        break;
                    case "Статус":
                        sqltable = "Status";
                        break;
                    case "Пользователь":
                        sqltable = "Users";
                        break;
                    case "Автомобиль":
                        sqltable = "Vehicle";
                        break;
                    case "Работа":
                        sqltable = "Works";
                        break;
                    case "Работник":
                        sqltable = "Workers";
                        break;
                }
                return sqltable;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
                return null;
            }
        }
        /// <summary>
        /// Функция возвращает список полей на русском
        /// </summary>
        private List<string> return_category_ru()
        {

            // The labels are listed in the same order and with the same text as the headers
            // rename_datagrid gives the grid, and they become the items of cb_category. The chosen
            // label is later passed to return_category_en, so every label here must also appear
            // there under the same table. Otherwise that lookup yields null and the column name in
            // the SQL becomes empty.
            List<string> col = new List<string>();
            try
            {
                switch (cb_table.SelectedItem.ToString())
                {

                    case "Марка автомобиля":
                        col.Add("Идентификатор");
                        col.Add("Марка");
                        break;
                    case "Модель автомобиля":
                        col.Add("Идентификатор");
                        col.Add("Марка");
                        col.Add("Модель");
                        col.Add("Год выпуска");
                        break;
                    case "Клиент":
                        col.Add("Идентификатор");
                        col.Add("Фамилия");
                        col.Add("Имя");
                        col.Add("Отчество");
                        col.Add("Номер телефона");
                        break;
                    case "Расходники":
                        col.Add("Идентификатор");
                        col.Add("Услуга");
                        col.Add("Цена");
                        col.Add("Расходник");
                        break;
                    case "Заказ":
                        col.Add("Идентификатор");
                        col.Add("Автомобиль");
                        col.Add("Работник");
                        col.Add("Статус");
                        col.Add("Дата начала ремонта");
                        col.Add("Дата окончания ремонта");
                        col.Add("Дата обращения");
                        col.Add("Дата возврата");
                        break;
                    case "Роль":
                        col.Add("Идентификатор");
                        col.Add("Роль");
                        break;
                    case "Услуга":
                        col.Add("Идентификатор");
                        col.Add("Услуга");
                        col.Add("Расходник");
                        col.Add("Цена");
                        col.Add("Модель автомобиля");
                        break;
                    case "Статус":
                        col.Add("Идентификатор");
                        col.Add("Статус");
                        break;
                    case "Пользователь":
                        col.Add("Идентификатор");
                        col.Add("Логин");
                        col.Add("Пароль");
                        col.Add("Роль");
                        break;
                    case "Автомобиль":
                        col.Add("Идентификатор");
                        col.Add("Клиент");
                        col.Add("Модель");
                        col.Add("Гос. номер");
                        col.Add("Пробег");
                        col.Add("VIN");
                        col.Add("Номер кузова");
                        break;
                    case "Работа":
                        col.Add("Идентификатор");
                        col.Add("Идентификатор заказа");
                        col.Add("Идентификатор услуги");
                        break;
                    case "Работник":
                        col.Add("Идентификатор");
                        col.Add("Фамилия");
                        col.Add("Имя");
                        col.Add("Отчество");
                        col.Add("Номер телефона");
                        col.Add("Должность");
                        col.Add("Адрес проживания");
                        col.Add("Идентификатор пользователя");
                        break;
                }
                // An unknown table label returns an empty list, so cb_category gets no items. When
                // no table is selected, the message is shown and null is returned.
                return col;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
                return null;
            }
        }
        /// <summary>
        /// Функция переименовывает datagrid для более наглядного просмотра
        /// </summary>
        private void rename_datagrid()
        {
            // Sets headers by column position, after table_switcher has dropped the trailing
            // columns. Each case writes one header per remaining column. Example: a brand row
            // keeps two columns, so indexes 0 and 1 get their labels. If a case names an index
            // past the remaining columns, the indexer throws and the catch shows the message;
            // headers set before that point stay.
            try
            {
                switch (cb_table.SelectedItem.ToString())
                {

                    case "Марка автомобиля":
                        dgc.Columns[0].Header = "Идентификатор";
                        dgc.Columns[1].Header = "Марка";
                        break;
                    case "Модель автомобиля":
                        dgc.Columns[0].Header = "Идентификатор";
                        dgc.Columns[1].Header = "Марка";
                        dgc.Columns[2].Header = "Модель";
                        dgc.Columns[3].Header = "Год выпуска";
                        break;
                    case "Клиент":
                        dgc.Columns[0].Header = "Идентификатор";
                        dgc.Columns[1].Header = "Фамилия";
                        dgc.Columns[2].Header = "Имя";
                        dgc.Columns[3].Header = "Отчество";
                        dgc.Columns[4].Header = "Номер телефона";
                        break;
                    case "Расходники":
                        dgc.Columns[0].Header = "Идентификатор";
                        dgc.Columns[1].Header = "Услуга";
                        dgc.Columns[2].Header = "Цена";
                        dgc.Columns[3].Header = "Расходник";
                        break;
                    case "Заказ":
                        dgc.Columns[0].Header = "Идентификатор";
                        dgc.Columns[1].Header = "Автомобиль";
                        dgc.Columns[2].Header = "Работник";
                        dgc.Columns[3].Header = "Статус";
                        dgc.Columns[4].Header = "Дата начала ремонта";
                        dgc.Columns[5].Header = "Дата окончания ремонта";
                        dgc.Columns[6].Header = "Дата обращения";
                        dgc.Columns[7].Header = "Дата возврата";
                        break;
                    case "Роль":
                        dgc.Columns[0].Header = "Идентификатор";
                        dgc.Columns[1].Header = "Роль";
                        break;
                    case "Услуга":
                        dgc.Columns[0].Header = "Идентификатор";
                        dgc.Columns[1].Header = "Услуга";
                        dgc.Columns[2].Header = "Расходник";
                        dgc.Columns[3].Header = "Цена";
                        dgc.Columns[4].Header = "Модель автомобиля";
                        break;
                    case "Статус":
                        dgc.Columns[0].Header = "Идентификатор";
                        dgc.Columns[1].Header = "Статус";
                        break;
                    case "Пользователь":
                        dgc.Columns[0].Header = "Идентификатор";
                        dgc.Columns[1].Header = "Логин";
                        dgc.Columns[2].Header = "Пароль";
                        dgc.Columns[3].Header = "Роль";
                        break;
                    case "Автомобиль":
                        dgc.Columns[0].Header = "Идентификатор";
                        dgc.Columns[1].Header = "Клиент";
                        dgc.Columns[2].Header = "Модель";
                        dgc.Columns[3].Header = "Гос. номер";
                        dgc.Columns[4].Header = "Пробег";
                        dgc.Columns[5].Header = "VIN";
                        dgc.Columns[6].Header = "Номер кузова";
                        break;
                    case "Работа":
                        dgc.Columns[0].Header = "Идентификатор";
                        dgc.Columns[1].Header = "Идентификатор заказа";
                        dgc.Columns[2].Header = "Идентификатор услуги";
                        break;
                    case "Работник":
                        dgc.Columns[0].Header = "Идентификатор";
                        dgc.Columns[1].Header = "Фамилия";
                        dgc.Columns[2].Header = "Имя";
                        dgc.Columns[3].Header = "Отчество";
                        dgc.Columns[4].Header = "Номер телефона";
                        dgc.Columns[5].Header = "Должность";
                        dgc.Columns[6].Header = "Адрес проживания";
                        dgc.Columns[7].Header = "Идентификатор пользователя";
                        break;
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
        /// <summary>
        /// Функция возвращает название поля на английском языке
        /// </summary>
        private string return_category_en(string param)
        {
            // Turns a Russian column label back into the stored column name for the selected
            // table. cb_category_sc uses it for its GROUP BY query, and filtr_generate uses it for
            // its type lookup and equality tests. The lookup depends on the table as well as the
            // label. Example: with table Клиент and label Номер телефона, the Клиент case matches
            // and phone_number is returned.
            try
            {
                switch (cb_table.SelectedItem.ToString())
                {

                    case "Марка автомобиля":
                        // Every table's first label maps to id, and it is also the first label in
                        // return_category_ru's list for that table.
                        if (param == "Идентификатор")
                        {
                            return "id";
                        }
                        else if (param == "Марка")
                        {
                            return "car_brand";
                        }
                        break;
                    case "Модель автомобиля":
                        if (param == "Идентификатор")
                        {
                            return "id";
                        }
                        else if (param == "Марка")
                        {
                            return "car_brand";
                        }
                        else if (param == "Модель")
                        {
                            return "car_model";
                        }
                        else if (param == "Год выпуска")
                        {
                            return "year_of_release";
                        }
                        break;
                    case "Клиент":
                        if (param == "Идентификатор")
                        {
                            return "id";
                        }
                        else if (param == "Фамилия")
                        {
                            return "surname";
                        }
                        else if (param == "Имя")
                        {
                            return "name";
                        }
                        else if (param == "Отчество")
                        {
                            return "patronymic";
                        }
                        else if (param == "Номер телефона")
                        {
                            return "phone_number";
                        }
                        break;
                    case "Расходники":
                        if (param == "Идентификатор")
                        {
                            return "id";
                        }
                        else if (param == "Услуга")
                        {
                            return "service";
                        }
                        else if (param == "Цена")
                        {
                            return "cost";
                        }
                        else if (param == "Расходник")
                        {
                            return "consumable";
                        }
                        break;
                    case "Заказ":
                        if (param == "Идентификатор")
                        {
                            return "id";
                        }
                        else if (param == "Автомобиль")
                        {
                            // The returned text is used as-is inside backticks in SQL and in the
                            // INFORMATION_SCHEMA lookup, so it has to match the stored column name
                            // letter for letter.
                            return "vechicle";
                        }
                        else if (param == "Работник")
                        {
                            return "worker";
                        }
                        else if (param == "Статус")
                        {
                            return "status";
                        }
                        else if (param == "Дата начала ремонта")
                        {
                            return "repair_start_date";
                        }
                        else if (param == "Дата окончания ремонта")
                        {
                            return "repair_completion_date";
                        }
                        else if (param == "Дата обращения")
                        {
                            return "request_date";
                        }
                        else if (param == "Дата возврата")
                        {
                            return "transfer_date";
                        }
                        break;
                    case "Роль":
                        if (param == "Идентификатор")
                        {
                            return "id";
                        }
                        else if (param == "Роль")
                        {
                            return "role";
                        }
                        break;
                    case "Услуга":
                        if (param == "Идентификатор")
                        {
                            return "id";
                        }
                        else if (param == "Услуга")
                        {
                            return "service";
                        }
                        else if (param == "Расходник")
                        {
                            return "consumable";
                        }
                        else if (param == "Цена")
                        {
                            return "cost";
                        }
                        else if (param == "Модель автомобиля")
                        {
                            return "car_model";
                        }
                        break;
                    case "Статус":
                        if (param == "Идентификатор")
                        {
                            return "id";
                        }
                        else if (param == "Статус")
                        {
                            return "status";
                        }
                        break;
                    case "Пользователь":
                        if (param == "Идентификатор")
                        {
                            return "id";
                        }
                        else if (param == "Логин")
                        {
                            return "login";
                        }
                        else if (param == "Пароль")
                        {
                            return "password";
                        }
                        else if (param == "Роль")
                        {
                            return "role";
                        }
                        break;
                    case "Автомобиль":
                        if (param == "Идентификатор")
                        {
                            return "id";
                        }
                        else if (param == "Клиент")
                        {
                            return "client";
                        }
                        else if (param == "Модель")
                        {
                            return "car_model";
                        }
                        else if (param == "Гос. номер")
                        {
                            return "state_number";
                        }
                        else if (param == "Пробег")
                        {
                            return "mileage";
                        }
                        else if (param == "VIN")
                        {
                            return "VIN";
                        }
                        else if (param == "Номер кузова")
                        {
                            return "body_number";
                        }
                        break;
                    case "Работа":
                        if (param == "Идентификатор")
                        {
                            return "id";
                        }
                        else if (param == "Идентификатор заказа")
                        {
                            return "id_order";
                        }
                        else if (param == "Идентификатор услуги")
                        {
                            return "id_service";
                        }
                        break;
                    case "Работник":
                        if (param == "Идентификатор")
                        {
                            return "id";
                        }
                        else if (param == "Фамилия")
                        {
                            return "surname";
                        }
                        else if (param == "Имя")
                        {
                            return "name";
                        }
                        else if (param == "Отчество")
                        {
                            return "patronymic";
                        }
                        else if (param == "Номер телефона")
                        {
                            return "phone_number";
                        }
                        else if (param == "Должность")
                        {
                            return "post";
                        }
                        else if (param == "Адрес проживания")
                        {
                            return "address";
                        }
                        else if (param == "Идентификатор пользователя")
                        {
                            return "user_id";
                        }
                        break;
                    // A table label with no case returns null here. A label that is known as a
                    // table but matches none of that table's branches leaves the switch by break
                    // and returns null below.
                    default:
                        return null;
                }
                return null;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
                return null;
            }
        }
        /// <summary>
        /// Функция экранирует строку для вставки в sql-запрос
        /// </summary>
        private string sql_escape(string value)
        {
            // Doubles every backslash and every single quote so the text can sit inside a
            // single-quoted SQL literal without ending it. Example: a'b becomes a''b and a\b
            // becomes a\\b. Callers pass TextBox text or the result of Convert.ToString, which are
            // not null, because Replace on null would throw.
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }
        /// <summary>
        ///  Функция serach_string_generate генерирует запрос для поиска 
        /// </summary>
        private string serach_string_generate()
        {
            try
            {
                string value = "";
                // Reads the column names of the selected table from INFORMATION_SCHEMA, passing
                // the table name as the {0} parameter instead of splicing it into the text. The
                // search covers every column that comes back, numeric and date columns included,
                // which MySQL compares with LIKE through their text form.
                List<string> col = _context.Database.SqlQuery<string>("SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = 'example_autorepair' AND TABLE_NAME = {0}", return_en_table()).ToList();

                // Builds one LIKE per column, joins them with OR, and opens a parenthesis before
                // the first. Example: columns id and car_brand with search text Au give WHERE
                // (`id` LIKE '%Au%' OR `car_brand` LIKE '%Au%'. The group is left open: either
                // filtr_generate closes it with ') AND (', or DataGridFill closes it with its
                // final ')'.
                for (int i = 0; i < col.Count; i++)
                {
                    if (i == 0)
                    {
                        value += " WHERE (`" + col[i] + "` LIKE '%" + sql_escape(tb_serach.Text) + "%'";
                        continue;
                    }
                    value += " OR `" + col[i] + "` LIKE '%" + sql_escape(tb_serach.Text) + "%'";
                }
                // With no column names found, nothing is appended and the result is an empty
                // string.
                return value;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
                return null;
            }
        }
        /// <summary>
        ///  Функция filtr_generate генерирует запрос для фильтрации
        /// </summary>
        private string filtr_generate()
        {
            // Builds the filter from the checkboxes in itemcontrol: one equality test per checked
            // value on the column chosen in cb_category, joined by OR. The first checkbox decides
            // how the filter attaches. Without search text it opens ' WHERE ('. With search text
            // it writes ') AND (', which closes the open search group first. In both cases the
            // group stays open for the ')' that DataGridFill appends.
            string en_table = return_en_table();
            try
            {
                string value = "";

                // This branch assumes no search group comes before it. DataGridFill keeps that
                // true by calling serach_string_generate only when tb_serach holds text, which is
                // the same test used here.
                if (tb_serach.Text == "")
                {
                    for (int i = 0; i < itemcontrol.Items.Count; i++)
                    {
                        CheckBox item_Control = (CheckBox)itemcontrol.Items[i];
                        // Asks INFORMATION_SCHEMA for the data type of the chosen column. The
                        // answer is the same on every pass, because the table and the column do
                        // not change inside the loop. First throws when no row matches, and the
                        // catch reports that as a message and returns null.
                        string category = _context.Database.SqlQuery<string>("SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = 'example_autorepair' AND TABLE_NAME = '" + en_table + "' AND COLUMN_NAME = '" + return_category_en(cb_category.SelectedItem.ToString()) + "'").First();
                        // Text and datetime values are escaped and placed in single quotes. Every
                        // other data type goes to the else branch, where the value text is written
                        // as it stands.
                        if (category == "text" || category == "datetime")
                        {
                            if (i == 0)
                            {
                                // The first checkbox opens the group. When it is checked, its own
                                // test starts the group. When it is unchecked, an empty ' WHERE ('
                                // is left for later checked items to fill.
                                if (item_Control.IsChecked == true)
                                {
                                    value += $" WHERE (`{return_category_en(cb_category.SelectedItem.ToString())}` = '{sql_escape(Convert.ToString(item_Control.Content))}'";
                                }
                                if (item_Control.IsChecked == false)
                                {
                                    value += " WHERE (";
                                }
                                continue;
                            }
                            else
                            {
                                if (item_Control.IsChecked == true)
                                {
                                    // A value ending in ' WHERE (' means the group has no test
                                    // yet, so the condition goes in without OR. Example for text
                                    // column car_brand with Audi unchecked and BMW and Kia
                                    // checked: ' WHERE (', then ' WHERE (`car_brand` = 'BMW'',
                                    // then that plus ' OR `car_brand` = 'Kia''. With no box
                                    // checked, the value stays ' WHERE (', and table_switcher
                                    // stops on it once DataGridFill adds ')'.
                                    if (value.EndsWith(" WHERE ("))
                                    {
                                        value += $"`{return_category_en(cb_category.SelectedItem.ToString())}` = '{sql_escape(Convert.ToString(item_Control.Content))}'";
                                    }
                                    else { value += $" OR `{return_category_en(cb_category.SelectedItem.ToString())}` = '{sql_escape(Convert.ToString(item_Control.Content))}'"; }
                                }
                                continue;
                            }
                        }
                        else
                        {
                            // Path for numeric and other non-text column types. It follows the
                            // same steps as the text path, but later checked values are written
                            // without quotes.
                            if (i == 0)
                            {
                                if (item_Control.IsChecked == true)
                                {
                                    if (value.EndsWith(" WHERE ("))
                                    {
                                        value += $"` WHERE (`{return_category_en(cb_category.SelectedItem.ToString())}` = '{item_Control.Content}'";
                                    }
                                    else { value += $"  WHERE ( `{return_category_en(cb_category.SelectedItem.ToString())}` = '{item_Control.Content}'"; }
                                }
                                if (item_Control.IsChecked == false)
                                {
                                    value += " WHERE (";
                                }
                                continue;
                            }
                            else
                            {
                                if (item_Control.IsChecked == true)
                                {
                                    if (value.EndsWith(" WHERE ("))
                                    {
                                        // Example for integer column id with the first box
                                        // unchecked and boxes 5 and 8 checked: ' WHERE (', then '
                                        // WHERE (`id` = 5', then that plus ' OR `id` = 8'.
                                        // DataGridFill closes the group with ')'.
                                        value += $"`{return_category_en(cb_category.SelectedItem.ToString())}` = {item_Control.Content}";
                                    }
                                    else { value += $" OR `{return_category_en(cb_category.SelectedItem.ToString())}` = {item_Control.Content}"; }
                                }
                                continue;
                            }
                        }



                    }
                }
                else
                {
                    // Search text is present, so serach_string_generate has already opened a
                    // search group. The first checkbox here closes it before opening the filter
                    // group, which gives a query of the form WHERE (search) AND (filter).
                    for (int i = 0; i < itemcontrol.Items.Count; i++)
                    {
                        CheckBox item_Control = (CheckBox)itemcontrol.Items[i];
                        string category = _context.Database.SqlQuery<string>("SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = 'example_autorepair' AND TABLE_NAME = '" + en_table + "' AND COLUMN_NAME = '" + return_category_en(cb_category.SelectedItem.ToString()) + "'").First();
                        if (category == "text" || category == "datetime")
                        {
                            if (i == 0)
                            {
                                if (item_Control.IsChecked == true)
                                {
                                    // Example with search text Au and BMW as the only checked
                                    // brand: the search part WHERE (`id` LIKE '%Au%' OR
                                    // `car_brand` LIKE '%Au%' is followed by ') AND (`car_brand` =
                                    // 'BMW'', and DataGridFill appends the closing ')'.
                                    value += $") AND (`{return_category_en(cb_category.SelectedItem.ToString())}` = '{sql_escape(Convert.ToString(item_Control.Content))}'";
                                }
                                if (item_Control.IsChecked == false)
                                {
                                    // The first box is unchecked, so the search group is still
                                    // closed and the filter group is opened empty, ready for the
                                    // first checked item after it.
                                    value += ") AND (";
                                }
                                continue;
                            }
                            else
                            {
                                if (item_Control.IsChecked == true)
                                {
                                    // Same test as in the no-search branch, now against the ') AND
                                    // (' just written. While the filter group is still empty, the
                                    // condition goes in without a leading OR.
                                    if (value.EndsWith(" AND ("))
                                    {
                                        value += $"`{return_category_en(cb_category.SelectedItem.ToString())}` = '{sql_escape(Convert.ToString(item_Control.Content))}'";
                                    }
                                    else { value += $" OR `{return_category_en(cb_category.SelectedItem.ToString())}` = '{sql_escape(Convert.ToString(item_Control.Content))}'"; }
                                }
                                continue;
                            }
                        }
                        else
                        {
                            if (i == 0)
                            {
                                if (item_Control.IsChecked == true)
                                {
                                    value += $") AND (`{return_category_en(cb_category.SelectedItem.ToString())}` = {item_Control.Content}";
                                }
                                if (item_Control.IsChecked == false)
                                {
                                    value += ") AND (";
                                }
                                continue;
                            }
                            else
                            {
                                if (item_Control.IsChecked == true)
                                {
                                    // This test looks for 'AND (' without a leading space. The
                                    // text ') AND (' written for the first box ends with it as
                                    // well, so the first checked value after it still goes in
                                    // without OR.
                                    if (value.EndsWith("AND ("))
                                    {
                                        value += $"`{return_category_en(cb_category.SelectedItem.ToString())}` = {item_Control.Content}";
                                    }
                                    else { value += $" OR `{return_category_en(cb_category.SelectedItem.ToString())}` = {item_Control.Content}"; }
                                }
                                continue;
                            }
                        }
                    }
                }

                // Returns the filter group still open, and the caller supplies the closing
                // parenthesis. On an exception the message is shown and null is returned.
                return value;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
                return null;
            }

        }
        /// <summary>
        /// The search button runs the same composition as every other refresh. It reads the current
        /// table, category, checkboxes and search text at the moment of the click.
        /// </summary>
        private void btn_serachClick(object sender, RoutedEventArgs e)
        {
            try
            {
                DataGridFill();
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        /// <summary>
        /// Runs the composed SQL through the entity set of the selected table, binds the returned
        /// rows to dgc, drops trailing columns and relabels the rest with rename_datagrid. Any
        /// exception, such as a malformed query, is shown as a message and the grid keeps its old
        /// rows.
        /// </summary>
        private void table_switcher(string str)
        {
            try
            {
                // DataGridFill produces this ending when a category is chosen, the search box is
                // empty and no checkbox is checked: ' WHERE (' plus ')'. In that case nothing runs
                // and the user is told that no parameters are set.
                if (str.EndsWith("WHERE ()")==true)
                {
                    MessageBox.Show("Не заданны параметры");
                    return;
                }
                else
                {
                    // Chooses the entity set by position in cb_table, not by text, so these cases
                    // must follow the constructor's order. The rows come from SqlQuery on a DbSet,
                    // which maps result columns onto entity properties, so the SQL returns every
                    // column, as SELECT * does.
                    switch (cb_table.SelectedIndex)
                    {

                        case 0:
                            // Removes trailing columns right after ItemsSource is set. This relies
                            // on the grid having generated its columns from the row type by then.
                            // The count removed differs per table: one here leaves the two columns
                            // that rename_datagrid names, id and brand.
                            dgc.ItemsSource = _context.Car_brand.SqlQuery(str).ToList();
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            rename_datagrid();
                            break;
                        case 1:
                            // Three trailing columns are dropped, which leaves the four that
                            // rename_datagrid names for a model row.
                            dgc.ItemsSource = _context.Car_model.SqlQuery(str).ToList();
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            rename_datagrid();
                            break;
                        case 2:
                            dgc.ItemsSource = _context.Client.SqlQuery(str).ToList();
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            rename_datagrid();
                            break;
                        case 3:
                            dgc.ItemsSource = _context.Consumables.SqlQuery(str).ToList();
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            rename_datagrid();
                            break;
                        case 4:
                            // Four trailing columns are dropped, which leaves the eight that
                            // rename_datagrid names for an order row.
                            dgc.ItemsSource = _context.Order.SqlQuery(str).ToList();
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            rename_datagrid();
                            break;
                        case 5:
                            dgc.ItemsSource = _context.Rols.SqlQuery(str).ToList();
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            rename_datagrid();
                            break;
                        case 6:
                            // Three trailing columns are dropped, which leaves five service
                            // headers.
                            dgc.ItemsSource = _context.Services.SqlQuery(str).ToList();
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            rename_datagrid();
                            break;
                        case 7:
                            dgc.ItemsSource = _context.Status.SqlQuery(str).ToList();
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            rename_datagrid();
                            break;
                        case 8:
                            // Two trailing columns are dropped, which leaves the four user
                            // headers: id, login, password and role.
                            dgc.ItemsSource = _context.Users.SqlQuery(str).ToList();
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            rename_datagrid();
                            break;
                        case 9:
                            // Three trailing columns are dropped, which leaves seven vehicle
                            // headers.
                            dgc.ItemsSource = _context.Vehicle.SqlQuery(str).ToList();
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            rename_datagrid();
                            break;
                        case 10:
                            dgc.ItemsSource = _context.Works.SqlQuery(str).ToList();
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            rename_datagrid();
                            break;
                        case 11:
                            dgc.ItemsSource = _context.Workers.SqlQuery(str).ToList();
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            dgc.Columns.RemoveAt(dgc.Columns.Count - 1);
                            rename_datagrid();
                            break;
                    }
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        /// <summary>
        /// Composes the full query from the current controls and hands it to table_switcher.
        /// Nothing happens when no table is chosen. A builder that fails returns null, which C#
        /// string concatenation joins as empty text after the builder has shown its message.
        /// </summary>
        private void DataGridFill()
        {
            try
            {
                if (cb_table.SelectedItem != null)
                {
                    if (cb_category.SelectedItem != null)
                    {
                        if (tb_serach.Text != "")
                        {
                            // Search and filter together, for example SELECT * FROM `Car_brand`
                            // WHERE (`id` LIKE '%Au%' OR `car_brand` LIKE '%Au%') AND (`car_brand`
                            // = 'BMW'), where the appended ')' closes the filter group.
                            string sql_str = table_generate() + serach_string_generate() + filtr_generate()+")";
                            table_switcher(sql_str);
                        }
                        else
                        {

                            // Filter only. Because the search box is empty, filtr_generate opens
                            // with ' WHERE (', and the appended ')' closes it.
                            string sql_str = table_generate() + filtr_generate()+")";
                            table_switcher(sql_str);
                        }

                    }
                    else if (tb_serach.Text != "")
                    {
                        // Search only. The appended ')' closes the group that
                        // serach_string_generate left open.
                        string sql_str = table_generate() + serach_string_generate()+")";
                        table_switcher(sql_str);
                    }
                    else
                    {
                        // Neither search nor category. This is the plain SELECT of the whole
                        // table, which never ends in 'WHERE ()', so table_switcher always runs it.
                        string sql_str = table_generate();
                        table_switcher(sql_str);
                    }
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        /// <summary>
        /// Runs when a table is chosen. It first clears everything tied to the previous table: the
        /// category selection and list, the search text and the checkboxes. That is why the
        /// DataGridFill call made afterwards builds a plain SELECT.
        /// </summary>
        private void cb_table_sc(object sender, RoutedEventArgs e)
        {
            try
            {
                List<string> col = new List<string>();
                cb_category.SelectedIndex = -1;
                cb_category.ItemsSource = col;
                tb_serach.Text = "";
                itemcontrol.Items.Clear();
                // The English name is read here, on the UI thread, and captured by the closure
                // below.
                string table_name = return_en_table();



                // The DoWork body hands each step back to the UI thread through Dispatcher.Invoke
                // and waits for it to finish. The steps therefore run in this order on that
                // thread: show the busy indicator, read the column names, fill cb_category, refill
                // the grid. RunWorkerCompleted then hides the indicator again.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += (o, ea) =>
                {
                    this.Dispatcher.Invoke(()=>{BusyIndicator.Visibility=Visibility.Visible; });
                    this.Dispatcher.Invoke(()=>{col = _context.Database.SqlQuery<string>("SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = 'example_autorepair' AND TABLE_NAME = {0}", table_name).ToList(); });
                    // The Russian labels for the new table become the category items.
                    // return_category_ru reads cb_table again at this point, which still holds the
                    // new selection.
                    this.Dispatcher.Invoke(()=>{  cb_category.ItemsSource = return_category_ru(); });
                    // Category and search were cleared above, so this shows the whole newly chosen
                    // table.
                    this.Dispatcher.Invoke(()=>{ DataGridFill(); });
                };
                worker.RunWorkerCompleted += (o, ea) =>
                {
                    this.Dispatcher.Invoke(()=>{BusyIndicator.Visibility=Visibility.Hidden; });
                };
                worker.RunWorkerAsync();





            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
        /// <summary>
        /// Runs when a category is chosen or cleared. Old checkboxes are removed first, so a
        /// cleared category leaves the filter list empty, and filtr_generate then finds no items to
        /// add.
        /// </summary>
        private void cb_category_sc(object sender, RoutedEventArgs e)
        {
            try
            {
                if (itemcontrol.Items.Count > 0)
                {
                    itemcontrol.Items.Clear();
                }
                if (cb_category.SelectedIndex != -1)
                {
                    // GROUP BY leaves each distinct value once. Example: brands Audi, Audi and BMW
                    // give two checkboxes. The column name is concatenated from
                    // return_category_en, and a null result breaks the query. Each value comes as
                    // MySQL's own text, so a date compares with its column in filtr_generate.
                    List<string> filtr = _context.Database.SqlQuery<string>("SELECT CAST(`" + return_category_en(cb_category.SelectedItem.ToString()) + "` AS CHAR) FROM `" + return_en_table() + "` GROUP BY `" + return_category_en(cb_category.SelectedItem.ToString()) + "`").ToList();
                    // Creates one unchecked checkbox per distinct value. filtr_generate walks them
                    // in this order, so the first value listed here decides how its group opens.
                    for (int i = 0; i < filtr.Count; i++)
                    {
                        CheckBox chb = new CheckBox();
                        // Each checkbox gets an opaque solid background brush, with alpha 255.
                        chb.Background = new SolidColorBrush(Color.FromArgb(255, 197, 231, 243));
                        // Names run check_box_0, check_box_1 and so on by position. The rest of
                        // the page reaches the boxes through itemcontrol.Items, not by name.
                        chb.Name = "check_box_" + i.ToString();
                        // The value text is the checkbox content, and filtr_generate turns it back
                        // into a string with Convert.ToString. A NULL value read from the database
                        // gives null content, which becomes empty text there.
                        chb.Content = filtr[i];
                        itemcontrol.Items.Add(chb);
                    }
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
        /// <summary>
        /// Opens the empty form of the selected table above the dark overlay WindowBlack, puts the
        /// next expected id in the form's chip and loads the lists the form picks from. Because
        /// isEdit is cleared first, that form's Save inserts a new row.
        /// </summary>
        private void btn_add_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An edit form closed with Cancel leaves the flag set, so Add clears it.
                isEdit = false;
                if (cb_table.SelectedItem != null)
                {
                    // The forms are chosen by position in cb_table, following the order set in the
                    // constructor.
                    if (cb_table.SelectedIndex == 0)
                    {
                        WindowBlack.Visibility = Visibility.Visible;
                        CanvasCar_Brand.Visibility = Visibility.Visible;
                        // The chip shows MAX(id) + 1. Example: with ids up to 7 it shows 8, and
                        // an empty table (MAX is NULL) shows 1. The value is only displayed. The
                        // insert does not set id, so the database assigns the real one.
                        string last_id= _context.Database.SqlQuery<string>("SELECT MAX(id) FROM Car_brand").First();
                        IDCar_Brand.Icon = (Convert.ToInt32(last_id) + 1).ToString();
                    }
                    else if (cb_table.SelectedIndex == 1)
                    {
                        WindowBlack.Visibility = Visibility.Visible;
                        CanvasCar_model.Visibility = Visibility.Visible;
                        // Brand names in the order the query returns them. The model Save stores
                        // the chosen position plus one as the brand key, so the code relies on the
                        // n-th brand returned here having id n. Example: picking the third brand
                        // stores 3.
                        List<string> cb_base = _context.Database.SqlQuery<string>("SELECT car_brand FROM Car_brand").ToList();
                        cb_car_brand.ItemsSource = cb_base;     
                        string last_id = _context.Database.SqlQuery<string>("SELECT MAX(id) FROM Car_model").First();
                        IDCar_model.Icon = (Convert.ToInt32(last_id) + 1).ToString();
                    }
                    else if (cb_table.SelectedIndex == 2)
                    {
                        WindowBlack.Visibility = Visibility.Visible;
                        CanvasClient.Visibility = Visibility.Visible;
                        string last_id = _context.Database.SqlQuery<string>("SELECT MAX(id) FROM Client").First();
                        IDClient.Icon = (Convert.ToInt32(last_id) + 1).ToString();
                    }
                    else if (cb_table.SelectedIndex == 3)
                    {
                        WindowBlack.Visibility = Visibility.Visible;
                        CanvasConsumables.Visibility = Visibility.Visible;
                        string last_id = _context.Database.SqlQuery<string>("SELECT MAX(id) FROM Consumables").First();
                        IDConsumables.Icon = (Convert.ToInt32(last_id) + 1).ToString();
                    }
                    else if (cb_table.SelectedIndex == 4)
                    {
                        WindowBlack.Visibility = Visibility.Visible;
                        CanvasOrder.Visibility = Visibility.Visible;
                        string last_id = _context.Database.SqlQuery<string>("SELECT MAX(id) FROM `Order`").First();
                        IDOrder.Icon = (Convert.ToInt32(last_id) + 1).ToString();
                        // Vehicles are listed by state number, and the order Save looks the
                        // vehicle id up by the chosen number rather than by position. Workers,
                        // listed by surname, and statuses are stored as position plus one.
                        List<string> cb_base = _context.Database.SqlQuery<string>("SELECT state_number FROM Vehicle").ToList();
                        cb_vechicle.ItemsSource = cb_base;
                        cb_base = _context.Database.SqlQuery<string>("SELECT surname FROM Workers").ToList();
                        cb_worker.ItemsSource = cb_base;
                        cb_base = _context.Database.SqlQuery<string>("SELECT `status` FROM `Status`").ToList();
                        cb_status.ItemsSource = cb_base;

                    }
                    else if (cb_table.SelectedIndex == 5)
                    {
                        WindowBlack.Visibility = Visibility.Visible;
                        CanvasRols.Visibility = Visibility.Visible;
                        string last_id = _context.Database.SqlQuery<string>("SELECT MAX(id) FROM Rols").First();
                        IDRols.Icon = (Convert.ToInt32(last_id) + 1).ToString();
                    }
                    else if (cb_table.SelectedIndex == 6)
                    {
                        WindowBlack.Visibility = Visibility.Visible;
                        CanvasServices.Visibility = Visibility.Visible;
                        string last_id = _context.Database.SqlQuery<string>("SELECT MAX(id) FROM Services").First();
                        IDServices.Icon = (Convert.ToInt32(last_id) + 1).ToString();
                        // Consumable names and model names are loaded here. Save stores each
                        // chosen position plus one as the key.
                        List<string> cb_base=_context.Database.SqlQuery<string>("SELECT consumable FROM Consumables").ToList();
                        cb_consumable.ItemsSource = cb_base;
                        cb_base = _context.Database.SqlQuery<string>("SELECT car_model FROM Car_model").ToList();
                        cb_car_model.ItemsSource = cb_base;
                    }
                    else if (cb_table.SelectedIndex == 7)
                    {
                        WindowBlack.Visibility = Visibility.Visible;
                        CanvasStatus.Visibility = Visibility.Visible;
                        string last_id = _context.Database.SqlQuery<string>("SELECT MAX(id) FROM Status").First();
                        IDStatus.Icon = (Convert.ToInt32(last_id) + 1).ToString();
                    }
                    else if (cb_table.SelectedIndex == 8)
                    {
                        WindowBlack.Visibility = Visibility.Visible;
                        CanvasUsers.Visibility = Visibility.Visible;
                        string last_id = _context.Database.SqlQuery<string>("SELECT MAX(id) FROM Users").First();
                        IDUsers.Icon = (Convert.ToInt32(last_id) + 1).ToString();
                        // Role names are loaded here. The user Save stores the chosen position
                        // plus one as the role key.
                        List<string> cb_base = _context.Database.SqlQuery<string>("SELECT role FROM Rols").ToList();
                        cb_role.ItemsSource = cb_base;
                    }
                    else if (cb_table.SelectedIndex == 9)
                    {
                        WindowBlack.Visibility = Visibility.Visible;
                        CanvasVehicle.Visibility = Visibility.Visible;
                        string last_id = _context.Database.SqlQuery<string>("SELECT MAX(id) FROM Vehicle").First();
                        IDVehicle.Icon = (Convert.ToInt32(last_id) + 1).ToString();
                        // Clients are listed by phone number and models by name. The vehicle Save
                        // stores each chosen position plus one.
                        List<string> cb_base= _context.Database.SqlQuery<string>("SELECT phone_number FROM Client").ToList();
                        cb_client.ItemsSource = cb_base;
                        cb_base = _context.Database.SqlQuery<string>("SELECT car_model FROM Car_model").ToList();
                        cb_Vehicle_car_model.ItemsSource = cb_base;

                    }
                    else if (cb_table.SelectedIndex == 10)
                    {
                        WindowBlack.Visibility = Visibility.Visible;
                        CanvasWork.Visibility = Visibility.Visible;
                        string last_id = _context.Database.SqlQuery<string>("SELECT MAX(id) FROM Works").First();
                        IDWork.Icon = (Convert.ToInt32(last_id) + 1).ToString();
                        // The order and service id lists hold the ids as text, and Save stores the
                        // id shown.
                        List<string> cb_base= _context.Database.SqlQuery<string>("SELECT id FROM `Order`").ToList();
                        cb_id_order.ItemsSource = cb_base;
                        cb_base = _context.Database.SqlQuery<string>("SELECT id FROM Services").ToList();
                        cb_id_service.ItemsSource = cb_base;

                    }
                    else if (cb_table.SelectedIndex == 11)
                    {
                        WindowBlack.Visibility = Visibility.Visible;
                        CanvasWorkers.Visibility = Visibility.Visible;
                        string last_id = _context.Database.SqlQuery<string>("SELECT MAX(id) FROM Workers").First();
                        IDWorkers.Icon = (Convert.ToInt32(last_id) + 1).ToString();
                        // User ids are listed as text and saved as the id shown.
                        List<string> cb_base = _context.Database.SqlQuery<string>("SELECT id FROM Users").ToList();
                        cb_user_id.ItemsSource=cb_base;

                    }
                }
                else
                {
                    // No table is chosen, so no form opens; the earlier reset of isEdit still
                    // applies.
                    MessageBox.Show("Не указанна таблица");
                }


            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
        /// <summary>
        /// Save for the brand form. With isEdit false it inserts a new brand. With isEdit true it
        /// renames the brand whose id the chip shows. An empty name shows a message and writes
        /// nothing, but the steps after the if/else still run.
        /// </summary>
        private void btn_add_car_brand_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isEdit == false)
                {
                    if (tb_car_brand.Text != "")
                    {
                        // The overlay and the form are hidden before the write. If SaveChanges
                        // fails, they stay hidden while the catch shows the error.
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasCar_Brand.Visibility = Visibility.Hidden;

                        // No id is set, so the database supplies it, and the number shown in the
                        // chip plays no part in the insert.
                        Car_brand isr = new Car_brand()
                        {
                            car_brand = tb_car_brand.Text,
                        };
                        _context.Car_brand.Add(isr);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                else
                {
                    if (tb_car_brand.Text != "")
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasCar_Brand.Visibility = Visibility.Hidden;
                        // The chip holds the id of the row chosen in btn_edit_Click.
                        // Convert.ToInt32 reads it both as the number placed there by Edit and as
                        // text.
                        int ID = Convert.ToInt32(IDCar_Brand.Icon);                        
                            // The tracked entity is changed in place, and SaveChanges writes the
                            // update. If no row has that id, FirstOrDefault gives null, the
                            // assignment throws, and the catch reports it.
                            _context.Car_brand
                                .Where(work => work.id == ID)
                                .Select(work => work).FirstOrDefault().car_brand = tb_car_brand.Text;
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                // These steps run after both branches, including after the not-filled message. The
                // flag goes back to insert mode, the field is emptied, and the grid is queried
                // again with the current search and filter, so a saved row shows only if it
                // matches them.
                isEdit = false;
                tb_car_brand.Text = "";
                DataGridFill();

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        private void btn_cancel_car_brand_Click(object sender, RoutedEventArgs e)
        {
            WindowBlack.Visibility = Visibility.Hidden;
            CanvasCar_Brand.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Save for the model form. The brand key is derived from the list position, not from the
        /// brand text, and the year comes from a digits-only text box.
        /// </summary>
        private void btn_add_Car_model_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isEdit == false)
                {
                    if (cb_car_brand.Text != "" && tb_car_model.Text != "" && tb_year_of_release.Text != "")
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasCar_model.Visibility = Visibility.Hidden;
                        // Example: picking the second brand in the list stores car_Brand 2.
                        // Convert.ToInt32 throws on a year beyond int range, and the catch shows
                        // it after the form has been hidden.
                        Car_model isr = new Car_model()
                        {
                            car_Brand = cb_car_brand.SelectedIndex+1,
                            car_Model = tb_car_model.Text,
                            year_of_release = Convert.ToInt32(tb_year_of_release.Text),
                        };
                        _context.Car_model.Add(isr);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                else
                {
                    if (cb_car_brand.Text != "" && tb_car_model.Text != "" && tb_year_of_release.Text != "")
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasCar_model.Visibility = Visibility.Hidden;
                        // Updates the model whose id is in the chip, using the same
                        // position-plus-one rule for its brand.
                        int ID = Convert.ToInt32(IDCar_model.Icon);
                        var edit = _context.Car_model
                        .Where(work => work.id == ID)
                        .Select(work => work).FirstOrDefault();
                        edit.car_Brand = cb_car_brand.SelectedIndex + 1;
                        edit.car_Model = tb_car_model.Text;
                        edit.year_of_release = Convert.ToInt32(tb_year_of_release.Text);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                // Clears the form whether or not a write happened. The brand list is reset through
                // its Text property.
                isEdit = false;
                cb_car_brand.Text = "";
                tb_car_model.Text = "";
                tb_year_of_release.Text = "";
                DataGridFill();

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        private void btn_cancel_Car_model_Click(object sender, RoutedEventArgs e)
        {
            WindowBlack.Visibility = Visibility.Hidden;
            CanvasCar_model.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Save for the client form. All four fields must be non-empty. The name fields only hold
        /// characters their PreviewTextInput handlers let through, and the phone field holds only
        /// digits.
        /// </summary>
        private void btn_add_Client_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isEdit == false)
                {
                    if (tb_surname.Text != "" && tb_name.Text != "" && tb_patronymic.Text != "" && tb_phone_number.Text != "")
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasClient.Visibility = Visibility.Hidden;
                        Client isr = new Client()
                        {
                            surname = tb_surname.Text,
                            name = tb_name.Text,
                            patronymic = tb_patronymic.Text,
                            phone_number = tb_phone_number.Text,
                        };
                        _context.Client.Add(isr);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                else
                {
                    if (tb_surname.Text != "" && tb_name.Text != "" && tb_patronymic.Text != "" && tb_phone_number.Text != "")
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasClient.Visibility = Visibility.Hidden;
                        // Updates the client whose id is in the chip; all four fields are
                        // overwritten.
                        int ID = Convert.ToInt32(IDClient.Icon);
                        var edit = _context.Client
                        .Where(work => work.id == ID)
                        .Select(work => work).FirstOrDefault();

                        edit.surname = tb_surname.Text;
                        edit.name = tb_name.Text;
                        edit.patronymic = tb_patronymic.Text;
                        edit.phone_number = tb_phone_number.Text;
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                isEdit = false;
                tb_surname.Text = "";
                tb_name.Text = "";
                tb_patronymic.Text = "";
                tb_phone_number.Text = "";
                DataGridFill();

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        private void btn_cancel_Client_Click(object sender, RoutedEventArgs e)
        {
            WindowBlack.Visibility = Visibility.Hidden;
            CanvasClient.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Save for the consumables form. Service and cost are parsed with Convert.ToInt32 from
        /// digits-only boxes. An empty box never reaches the parse, because the check above rejects
        /// it first.
        /// </summary>
        private void btn_add_Consumables_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isEdit == false)
                {
                    if (tb_service.Text != "" && tb_cost.Text != "" && tb_consumable.Text != "")
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasConsumables.Visibility = Visibility.Hidden;
                        Consumables isr = new Consumables()
                        {
                            service = Convert.ToInt32(tb_service.Text),
                            cost = Convert.ToInt32(tb_cost.Text),
                            consumable = tb_consumable.Text,
                        };
                        _context.Consumables.Add(isr);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                else
                {
                    if (tb_service.Text != "" && tb_cost.Text != "" && tb_consumable.Text != "")
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasConsumables.Visibility = Visibility.Hidden;
                        int ID = Convert.ToInt32(IDConsumables.Icon);
                        var edit = _context.Consumables
                        .Where(work => work.id == ID)
                        .Select(work => work).FirstOrDefault();
                        edit.service = Convert.ToInt32(tb_service.Text);
                        edit.cost = Convert.ToInt32(tb_cost.Text);
                        edit.consumable = tb_consumable.Text;
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                isEdit = false;
                tb_service.Text = "";
                tb_cost.Text = "";
                tb_consumable.Text = "";
                DataGridFill();

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        private void btn_cancel_Consumables_Click(object sender, RoutedEventArgs e)
        {
            WindowBlack.Visibility = Visibility.Hidden;
            CanvasConsumables.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Save for the order form. Vehicle, worker, status and two dates come from lists and
        /// pickers. The request and transfer dates are not entered; both are set to the current
        /// time.
        /// </summary>
        private void btn_add_Order_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isEdit == false)
                {
                    // An insert needs all three list selections and both picker dates.
                    if (cb_vechicle.SelectedItem != null && cb_worker.SelectedItem!=null && cb_status.SelectedItem!=null && dp_request_date.SelectedDate!=null && dp_repair_completion_date.SelectedDate!=null)
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasOrder.Visibility = Visibility.Hidden;
                        // The current moment, written to both request_date and transfer_date.
                        DateTime dtr = new DateTime();
                        dtr= System.DateTime.Now; 
                        MessageBox.Show((dp_request_date.SelectedDate.Value.ToString()));
                        MessageBox.Show(dtr.AddSeconds(System.DateTime.Now.TimeOfDay.TotalSeconds).ToString());
                        // The vehicle id comes from the first vehicle whose state_number equals
                        // the chosen text, and FirstOrDefault gives 0 when none does. Worker and
                        // status use position plus one. Each picker date, a day at midnight, gets
                        // the current time of day added: a day saved at 14:05:30 is stored as that
                        // day at 14:05:30.
                        Order isr = new Order()
                        {
                            vechicle = _context.Vehicle.Where(veh => veh.state_number == cb_vechicle.SelectedItem.ToString()).Select(veh => veh.id).FirstOrDefault(),
                            worker = cb_worker.SelectedIndex + 1,
                            status = cb_status.SelectedIndex + 1,
                            repair_start_date = Convert.ToDateTime(dp_request_date.SelectedDate.Value.AddSeconds(System.DateTime.Now.TimeOfDay.TotalSeconds)),
                            repair_completion_date = Convert.ToDateTime(dp_repair_completion_date.SelectedDate.Value.AddSeconds(System.DateTime.Now.TimeOfDay.TotalSeconds)),
                            request_date = dtr,
                            transfer_date = dtr,
                        };
                        _context.Order.Add(isr);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                else
                {
                    // An update needs only the vehicle and worker selections.
                    if (cb_vechicle.SelectedItem != null && cb_worker.SelectedItem != null )
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasOrder.Visibility = Visibility.Hidden;
                        DateTime dtr = new DateTime();
                        dtr = System.DateTime.Now;
                        int ID = Convert.ToInt32(IDOrder.Icon);
                        // Loads the order with the chip's id and overwrites every column,
                        // including request_date and transfer_date, which become the current time
                        // again.
                        Order isr= _context.Order.Where(work => work.id == ID).Select(work => work).FirstOrDefault();
                            isr.vechicle= _context.Vehicle.Where(veh => veh.state_number == cb_vechicle.SelectedItem.ToString()).Select(veh => veh.id).FirstOrDefault();
                            isr.worker = cb_worker.SelectedIndex + 1;
                            isr.status = cb_status.SelectedIndex + 1;
                            isr.repair_start_date = Convert.ToDateTime(dp_request_date.SelectedDate.Value.AddSeconds(System.DateTime.Now.TimeOfDay.TotalSeconds));
                            isr.repair_completion_date = Convert.ToDateTime(dp_repair_completion_date.SelectedDate.Value.AddSeconds(System.DateTime.Now.TimeOfDay.TotalSeconds));
                            isr.request_date = dtr;
                            isr.transfer_date = dtr;

                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }

                isEdit = false;
                
                // Setting SelectedItem and SelectedDate to null empties the lists and pickers for
                // the next time the form opens.
                cb_vechicle.SelectedItem = null;
                cb_worker.SelectedItem = null;
                cb_status.SelectedItem = null;
                dp_request_date.SelectedDate = null;
                dp_repair_completion_date.SelectedDate = null;
                DataGridFill();

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        private void btn_cancel_Order_Click(object sender, RoutedEventArgs e)
        {
            WindowBlack.Visibility = Visibility.Hidden;
            CanvasOrder.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Save for the role form, which has a single text field that must be non-empty.
        /// </summary>
        private void btn_add_Rols_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isEdit == false)
                {
                    if (tb_role.Text != "")
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasRols.Visibility = Visibility.Hidden;
                        Rols isr = new Rols()
                        {
                            role= tb_role.Text,
                        };
                        _context.Rols.Add(isr);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                else
                {
                    if (tb_role.Text != "")
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasRols.Visibility = Visibility.Hidden;
                        // Updates the role whose id is in the chip.
                        int ID = Convert.ToInt32(IDRols.Icon);
                        var edit = _context.Rols
                            .Where(work => work.id == ID)
                            .Select(work => work).FirstOrDefault();
                        edit.role =  tb_role.Text;
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                isEdit = false;
                tb_role.Text = "";
                DataGridFill();

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        private void btn_cancel_Rols_Click(object sender, RoutedEventArgs e)
        {
            WindowBlack.Visibility = Visibility.Hidden;
            CanvasRols.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Save for the services form. Consumable and car model are stored as list position plus
        /// one, and the cost is parsed as a whole number.
        /// </summary>
        private void btn_add_Services_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isEdit == false)
                {
                    if (tb_Servicesservice.Text != "" && cb_consumable.SelectedItem != null && tb_Servicescost.Text!="" && cb_car_model.SelectedItem!=null)
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasServices.Visibility = Visibility.Hidden;
                        Services isr = new Services()
                        {
                            service = tb_Servicesservice.Text,
                            consumable = cb_consumable.SelectedIndex + 1,
                            cost = Convert.ToInt32(tb_Servicescost.Text),
                            car_model = cb_car_model.SelectedIndex + 1,
                        };
                        _context.Services.Add(isr);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                else
                {
                    if (tb_Servicesservice.Text != "" && cb_consumable.SelectedItem != null && tb_Servicescost.Text != "" && cb_car_model.SelectedItem != null)
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasServices.Visibility = Visibility.Hidden;
                        int ID = Convert.ToInt32(IDServices.Icon);
                        var edit = _context.Services
                            .Where(work => work.id == ID)
                            .Select(work => work).FirstOrDefault();

                        edit.service= tb_Servicesservice.Text;
                        // Both list-based keys are rewritten from the current positions on every
                        // update.
                        edit.consumable= cb_consumable.SelectedIndex + 1;
                        edit.cost= Convert.ToInt32(tb_Servicescost.Text);
                        edit.car_model= cb_car_model.SelectedIndex + 1;
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }

                isEdit = false;
                tb_Servicesservice.Text = "";
                cb_consumable.SelectedItem = null;
                tb_Servicescost.Text = "";
                cb_car_model.SelectedItem = null;
                DataGridFill();

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        private void btn_cancel_Services_Click(object sender, RoutedEventArgs e)
        {
            WindowBlack.Visibility = Visibility.Hidden;
            CanvasServices.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Save for the status form, which has a single text field.
        /// </summary>
        private void btn_add_Status_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isEdit == false)
                {
                    if (tb_status.Text != "")
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasStatus.Visibility = Visibility.Hidden;
                        Status isr = new Status()
                        {
                            status= tb_status.Text,
                        };
                        _context.Status.Add(isr);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                else
                {
                    if (tb_status.Text != "")
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasStatus.Visibility = Visibility.Hidden;
                        // Updates the status whose id is in the chip.
                        int ID = Convert.ToInt32(IDStatus.Icon);
                        var edit = _context.Status
                        .Where(work => work.id == ID)
                        .Select(work => work).FirstOrDefault();
                        edit.status = tb_status.Text;
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                isEdit = false;
                tb_status.Text = "";
                DataGridFill();

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        private void btn_cancel_Status_Click(object sender, RoutedEventArgs e)
        {
            WindowBlack.Visibility = Visibility.Hidden;
            CanvasStatus.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Save for the user form. Role is stored as list position plus one.
        /// </summary>
        private void btn_add_Users_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isEdit == false)
                {
                    if (tb_login.Text != "" && tb_password.Text != "" && cb_role.SelectedItem!=null)
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasUsers.Visibility = Visibility.Hidden;
                        // Both the login and the password are passed through
                        // Encruption.hashString, and only its results are stored, not the typed
                        // text.
                        Users isr = new Users()
                        {
                            login= Encruption.hashString(tb_login.Text),
                            password = Encruption.hashString(tb_password.Text),
                            role = cb_role.SelectedIndex+1,
                        };
                        _context.Users.Add(isr);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                else
                {
                    if (tb_login.Text != "" && tb_password.Text != "" && cb_role.SelectedItem != null)
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasUsers.Visibility = Visibility.Hidden;
                        int ID = Convert.ToInt32(IDUsers.Icon);
                        var edit = _context.Users
                        .Where(user => user.id == ID)
                        .Select(user => user).FirstOrDefault();

                        // Text left as prefilled is the stored hash and is kept as it is.
                        if (tb_login.Text != edit.login) edit.login=Encruption.hashString(tb_login.Text);
                        if (tb_password.Text != edit.password) edit.password=Encruption.hashString(tb_password.Text);
                        // The role is rewritten on every update from the current list position.
                        edit.role= cb_role.SelectedIndex + 1;
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }

                isEdit = false;
                tb_login.Text = "";
                tb_password.Text = "";
                cb_role.SelectedItem = null;
                DataGridFill();

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        private void btn_cancel_Users_Click(object sender, RoutedEventArgs e)
        {
            WindowBlack.Visibility = Visibility.Hidden;
            CanvasUsers.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Save for the vehicle form. Client and model are stored as position plus one, and mileage
        /// is parsed from a digits-only box. State number, VIN and body number are stored as typed.
        /// </summary>
        private void btn_add_Vehicle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isEdit == false)
                {
                    if (cb_client.SelectedItem != null && cb_Vehicle_car_model.SelectedItem!=null && tb_state_number.Text!="" && tb_mileage.Text!="" && tb_VIN.Text!="" && tb_body_number.Text!="")
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasVehicle.Visibility = Visibility.Hidden;
                        Vehicle isr = new Vehicle()
                        {
                            client= cb_client.SelectedIndex + 1,
                            car_model = cb_Vehicle_car_model.SelectedIndex + 1,
                            state_number= tb_state_number.Text,
                            mileage = Convert.ToInt32(tb_mileage.Text),
                            VIN = tb_VIN.Text,
                            body_number= tb_body_number.Text,
                        };
                        _context.Vehicle.Add(isr);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                else
                {
                    if (cb_client.SelectedItem != null && cb_Vehicle_car_model.SelectedItem != null && tb_state_number.Text != "" && tb_mileage.Text != "" && tb_VIN.Text != "" && tb_body_number.Text != "")
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasVehicle.Visibility = Visibility.Hidden;
                        // Updates the vehicle whose id is in the chip; all six fields are
                        // overwritten.
                        int ID = Convert.ToInt32(IDVehicle.Icon);
                        var edit = _context.Vehicle
                        .Where(work => work.id == ID)
                        .Select(work => work).FirstOrDefault();
                        edit.client= cb_client.SelectedIndex+1;
                        edit.car_model = cb_Vehicle_car_model.SelectedIndex + 1;
                        edit.state_number= tb_state_number.Text;
                        edit.mileage = Convert.ToInt32(tb_mileage.Text);
                        edit.VIN = tb_VIN.Text;
                        edit.body_number= tb_body_number.Text;
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }

                isEdit = false;
                cb_client.SelectedItem = null;
                cb_Vehicle_car_model.SelectedItem= null;
                tb_state_number.Text = "";
                tb_mileage.Text = "";
                tb_VIN.Text = "";
                tb_body_number.Text = "";
                DataGridFill();

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        private void btn_cancel_Vehicle_Click(object sender, RoutedEventArgs e)
        {
            WindowBlack.Visibility = Visibility.Hidden;
            CanvasVehicle.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Save for the workers form: six text fields and a user id picked from a list of ids.
        /// </summary>
        private void btn_add_Workers_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isEdit == false)
                {
                    // All six text fields and a user selection are required. user_id is the id
                    // shown in the list.
                    if (tb_Workers_surname.Text!="" && tb_Workers_name.Text != "" && tb_Workers_patronymic.Text != "" && tb_Workers_phone_number.Text != "" && tb_Workers_post.Text != "" && tb_Workers_address.Text != "" && cb_user_id.SelectedItem!=null)
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasWorkers.Visibility = Visibility.Hidden;
                        Workers isr = new Workers()
                        {
                            surname = tb_Workers_surname.Text,
                            name = tb_Workers_name.Text,
                            patronymic = tb_Workers_patronymic.Text,
                            phone_number = tb_Workers_phone_number.Text,
                            post = tb_Workers_post.Text,
                            address = tb_Workers_address.Text,
                            user_id = Convert.ToInt32(cb_user_id.SelectedItem),
                        };
                        _context.Workers.Add(isr);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                else
                {
                    if (tb_Workers_surname.Text != "" && tb_Workers_name.Text != "" && tb_Workers_patronymic.Text != "" && tb_Workers_phone_number.Text != "" && tb_Workers_post.Text != "" && tb_Workers_address.Text != "" && cb_user_id.SelectedItem != null)
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasWorkers.Visibility = Visibility.Hidden;
                        // Updates the worker whose id is in the chip. The user id again comes from
                        // the id text chosen in the list.
                        int ID = Convert.ToInt32(IDWorkers.Icon);
                        var edit = _context.Workers
                        .Where(work => work.id == ID)
                        .Select(work => work).FirstOrDefault();
                        edit.surname = tb_Workers_surname.Text;
                        edit.name = tb_Workers_name.Text;
                        edit.patronymic = tb_Workers_patronymic.Text;
                        edit.phone_number = tb_Workers_phone_number.Text;
                        edit.post = tb_Workers_post.Text;
                        edit.address = tb_Workers_address.Text;
                        edit.user_id = Convert.ToInt32(cb_user_id.SelectedItem);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                isEdit = false;
                tb_Workers_surname.Text = "";
                tb_Workers_name.Text = "";
                tb_Workers_patronymic.Text = "";
                tb_Workers_phone_number.Text = "";
                tb_Workers_post.Text = "";
                tb_Workers_address.Text = "";
                cb_user_id.SelectedItem = null;
                DataGridFill();

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        private void btn_cancel_Workers_Click(object sender, RoutedEventArgs e)
        {
            WindowBlack.Visibility = Visibility.Hidden;
            CanvasWorkers.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Save for the works form, which links an order id to a service id.
        /// </summary>
        private void btn_add_Work_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (isEdit == false)
                {
                    // Both selections are required. The id text shown becomes the key.
                    if (cb_id_order.SelectedItem != null && cb_id_service.SelectedItem != null)
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasWork.Visibility = Visibility.Hidden;
                        Work isr = new Work()
                        {
                            id_order = Convert.ToInt32(cb_id_order.SelectedItem),
                            id_service = Convert.ToInt32(cb_id_service.SelectedItem),
                        };
                        _context.Works.Add(isr);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }
                else
                {
                    if (cb_id_order.SelectedItem != null && cb_id_service.SelectedItem != null)
                    {
                        WindowBlack.Visibility = Visibility.Hidden;
                        CanvasWork.Visibility = Visibility.Hidden;
                        // Updates the link whose id is in the chip, and both ids are replaced.
                        int ID = Convert.ToInt32(IDWork.Icon);
                        var edit = _context.Works
                        .Where(work => work.id == ID)
                        .Select(work => work).FirstOrDefault();
                        edit.id_order = Convert.ToInt32(cb_id_order.SelectedItem);
                        edit.id_service = Convert.ToInt32(cb_id_service.SelectedItem);
                        _context.SaveChanges();
                    }
                    else { MessageBox.Show("Не все данные заполнены"); }
                }

                isEdit = false;
                cb_id_order.SelectedItem = null;
                cb_id_service.SelectedItem = null;
                DataGridFill();

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
        private void btn_cancel_Work_Click(object sender, RoutedEventArgs e)
        {
            WindowBlack.Visibility = Visibility.Hidden;
            CanvasWork.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Text-box filter: the handler tests only the first character of the input, and setting
        /// Handled to true keeps that input out of the box. Here anything char.IsDigit rejects is
        /// blocked, so the year box takes digits only.
        /// </summary>
        private void tb_year_of_release_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if(char.IsDigit(e.Text, 0) == false)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Digits only, so the later Convert.ToInt32 in the consumables Save sees a digit string.
        /// </summary>
        private void tb_service_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (char.IsDigit(e.Text, 0) == false)
            {
                e.Handled = true;
            }
        }

        private void tb_cost_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (char.IsDigit(e.Text, 0) == false)
            {
                e.Handled = true;
            }
        }

        private void tb_Servicescost_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (char.IsDigit(e.Text, 0) == false)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Digits only, for the mileage that the vehicle Save parses as a whole number.
        /// </summary>
        private void tb_mileage_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (char.IsDigit(e.Text, 0) == false)
            {
                e.Handled = true;
            }
        }

        private void tb_VIN_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A VIN holds Latin letters and digits.
            if (char.IsLetterOrDigit(e.Text, 0) == false)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Reverse of the digit filters: a digit is blocked, and every other character is let
        /// through.
        /// </summary>
        private void tb_car_brand_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (char.IsDigit(e.Text, 0) == true)
            {
                e.Handled = true;
            }
        }

        private void tb_car_model_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (char.IsDigit(e.Text, 0) == true)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Lets the character through only when its code is from 1040 to 1103 inclusive, and blocks
        /// everything else. Example: code 1072 returns early and is typed, while code 1104, a space
        /// or a digit sets Handled. The same range is used by the other name, role, service, status
        /// and post fields.
        /// </summary>
        private void tb_surname_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void tb_name_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void tb_patronymic_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Digits only, so a stored phone number holds no spaces, plus signs or brackets.
        /// </summary>
        private void tb_phone_number_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (char.IsDigit(e.Text, 0) == false)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Digits are blocked in the consumable name; every other character is let through.
        /// </summary>
        private void tb_consumable_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (char.IsDigit(e.Text, 0) == true)
            {
                e.Handled = true;
            }
        }

        private void tb_role_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void tb_role_name_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void tb_Servicesservice_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void tb_status_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Allows character codes 65 to 122 inclusive and blocks everything else. Digits and
        /// spaces, whose codes are below 65, cannot be typed into the login; the password box uses
        /// the same range.
        /// </summary>
        private void tb_login_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 65 && ch <= 122)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void tb_password_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 65 && ch <= 122)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void tb_state_number_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if ((ch < 1040 || ch > 1103) || (ch < 65 || ch > 122))
            {
                e.Handled = false;
            }
        }

        private void tb_body_number_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        private void tb_Workers_surname_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void tb_Workers_name_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void tb_Workers_patronymic_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void tb_Workers_phone_number_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (char.IsDigit(e.Text, 0) == false)
            {
                e.Handled = true;
            }
        }

        private void tb_Workers_post_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            char ch = e.Text[0];
            if (ch >= 1040 && ch <= 1103)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void tb_Workers_address_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        private void tb_password_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }

        private void tb_login_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Opens the form of the selected table, filled from the row selected in dgc, and sets
        /// isEdit so that its Save updates that row. The chip gets the row's id, which Save reads
        /// back. With no row selected, the cast gives null, reading its id throws, and the catch
        /// shows the message.
        /// </summary>
        private void btn_edit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The flag is set before anything is checked. If no table or no row is selected,
                // it stays true until a later Add or Save clears it.
                isEdit = true;
                if (cb_table.SelectedItem != null)
                {
                    // Switches on the English table name, unlike Add and Delete, which switch on
                    // the position. The case strings must match what return_en_table returns.
                    switch (return_en_table())
                    {
                        case "Car_brand":
                            WindowBlack.Visibility = Visibility.Visible;
                            CanvasCar_Brand.Visibility = Visibility.Visible;
                            Car_brand brand = (Car_brand)dgc.SelectedItem;
                            IDCar_Brand.Icon = brand.id;
                            tb_car_brand.Text = brand.car_brand;
                            break;
                        case "Car_model":
                            WindowBlack.Visibility = Visibility.Visible;
                            CanvasCar_model.Visibility = Visibility.Visible;
                            List<string> brands = _context.Database.SqlQuery<string>("SELECT car_brand FROM Car_brand").ToList();
                            cb_car_brand.ItemsSource = brands;
                            Car_model model = (Car_model)dgc.SelectedItem;
                            IDCar_model.Icon = model.id;
                            // The inverse of Save's position-plus-one rule: brand key 3 selects
                            // index 2, the third brand in the list loaded just above. The list is
                            // loaded first so that the index exists when it is set.
                            cb_car_brand.SelectedIndex = Convert.ToInt32(model.car_Brand) - 1;
                            tb_car_model.Text = model.car_Model;
                            tb_year_of_release.Text = model.year_of_release.ToString();
                            break;
                        case "Client":
                            WindowBlack.Visibility = Visibility.Visible;
                            CanvasClient.Visibility = Visibility.Visible;
                            Client client = (Client)dgc.SelectedItem;
                            IDClient.Icon = client.id;
                            tb_surname.Text = client.surname;
                            tb_name.Text = client.name;
                            tb_patronymic.Text = client.patronymic;
                            tb_phone_number.Text = client.phone_number;
                            break;
                        case "Consumables":
                            WindowBlack.Visibility = Visibility.Visible;
                            CanvasConsumables.Visibility = Visibility.Visible;
                            Consumables consumables = (Consumables)dgc.SelectedItem;
                            IDConsumables.Icon = consumables.id;
                            tb_service.Text = consumables.service.ToString();
                            tb_cost.Text = consumables.cost.ToString();
                            tb_consumable.Text = consumables.consumable;
                            break;
                        case "Order":
                            WindowBlack.Visibility = Visibility.Visible;
                            CanvasOrder.Visibility = Visibility.Visible;
                            List<string> order_base = _context.Database.SqlQuery<string>("SELECT state_number FROM Vehicle").ToList();
                            cb_vechicle.ItemsSource = order_base;
                            order_base = _context.Database.SqlQuery<string>("SELECT surname FROM Workers").ToList();
                            cb_worker.ItemsSource = order_base;
                            order_base = _context.Database.SqlQuery<string>("SELECT `status` FROM `Status`").ToList();
                            cb_status.ItemsSource = order_base;
                            Order order = (Order)dgc.SelectedItem;
                            IDOrder.Icon = order.id;
                            // Vehicle, worker and status are selected by key minus one. The order
                            // Save, however, resolves the vehicle by the state number the list
                            // shows.
                            cb_vechicle.SelectedIndex = order.vechicle - 1;
                            cb_worker.SelectedIndex = Convert.ToInt32(order.worker) - 1;
                            cb_status.SelectedIndex = Convert.ToInt32(order.status) - 1;
                            // Each picker is filled with the day of the column that Save writes it
                            // to; Save adds the time of day.
                            dp_request_date.SelectedDate = Convert.ToDateTime(order.repair_start_date).Date;
                            dp_repair_completion_date.SelectedDate = Convert.ToDateTime(order.repair_completion_date).Date;
                            break;
                        case "Rols":
                            WindowBlack.Visibility = Visibility.Visible;
                            CanvasRols.Visibility = Visibility.Visible;
                            Rols role = (Rols)dgc.SelectedItem;
                            IDRols.Icon = role.id;
                            tb_role.Text = role.role;
                            break;
                        case "Services":
                            WindowBlack.Visibility = Visibility.Visible;
                            CanvasServices.Visibility = Visibility.Visible;
                            List<string> services_base = _context.Database.SqlQuery<string>("SELECT consumable FROM Consumables").ToList();
                            cb_consumable.ItemsSource = services_base;
                            services_base = _context.Database.SqlQuery<string>("SELECT car_model FROM Car_model").ToList();
                            cb_car_model.ItemsSource = services_base;
                            Services service = (Services)dgc.SelectedItem;
                            IDServices.Icon = service.id;
                            tb_Servicesservice.Text = service.service;
                            // Key minus one gives the list positions for consumable and car model,
                            // matching the position-plus-one rule of the services Save.
                            cb_consumable.SelectedIndex = Convert.ToInt32(service.consumable) - 1;
                            tb_Servicescost.Text = service.cost.ToString();
                            cb_car_model.SelectedIndex = Convert.ToInt32(service.car_model) - 1;
                            break;
                        case "Status":
                            WindowBlack.Visibility = Visibility.Visible;
                            CanvasStatus.Visibility = Visibility.Visible;
                            Status status = (Status)dgc.SelectedItem;
                            IDStatus.Icon = status.id;
                            tb_status.Text = status.status;
                            break;
                        case "Users":
                            WindowBlack.Visibility = Visibility.Visible;
                            CanvasUsers.Visibility = Visibility.Visible;
                            List<string> roles = _context.Database.SqlQuery<string>("SELECT role FROM Rols").ToList();
                            cb_role.ItemsSource = roles;
                            Users user = (Users)dgc.SelectedItem;
                            IDUsers.Icon = user.id;
                            // The stored hashes are put into the text boxes; Save hashes only the
                            // text that differs from them.
                            tb_login.Text = user.login;
                            tb_password.Text = user.password;
                            // The role key minus one selects its position in the role list loaded
                            // above.
                            cb_role.SelectedIndex = Convert.ToInt32(user.role) - 1;
                            break;
                        case "Vehicle":
                            WindowBlack.Visibility = Visibility.Visible;
                            CanvasVehicle.Visibility = Visibility.Visible;
                            List<string> vehicle_base = _context.Database.SqlQuery<string>("SELECT phone_number FROM Client").ToList();
                            cb_client.ItemsSource = vehicle_base;
                            vehicle_base = _context.Database.SqlQuery<string>("SELECT car_model FROM Car_model").ToList();
                            cb_Vehicle_car_model.ItemsSource = vehicle_base;
                            Vehicle vehicle = (Vehicle)dgc.SelectedItem;
                            IDVehicle.Icon = vehicle.id;
                            // The client key minus one selects the phone number at that position
                            // in the list loaded above.
                            cb_client.SelectedIndex = Convert.ToInt32(vehicle.client - 1);
                            cb_Vehicle_car_model.SelectedIndex = Convert.ToInt32(vehicle.car_model) - 1;
                            tb_state_number.Text = vehicle.state_number;
                            tb_mileage.Text = vehicle.mileage.ToString();
                            tb_VIN.Text = vehicle.VIN.ToString();
                            tb_body_number.Text = vehicle.body_number;
                            break;
                        case "Works":
                            WindowBlack.Visibility = Visibility.Visible;
                            CanvasWork.Visibility = Visibility.Visible;
                            List<string> work_base = _context.Database.SqlQuery<string>("SELECT id FROM `Order`").ToList();
                            cb_id_order.ItemsSource = work_base;
                            work_base = _context.Database.SqlQuery<string>("SELECT id FROM Services").ToList();
                            cb_id_service.ItemsSource = work_base;
                            Work work = (Work)dgc.SelectedItem;
                            IDWork.Icon = work.id;
                            // The lists hold the ids as text, so the stored ids select themselves.
                            cb_id_order.SelectedItem = work.id_order.ToString();
                            cb_id_service.SelectedItem = work.id_service.ToString();
                            break;
                        case "Workers":
                            WindowBlack.Visibility = Visibility.Visible;
                            CanvasWorkers.Visibility = Visibility.Visible;
                            List<string> users = _context.Database.SqlQuery<string>("SELECT id FROM Users").ToList();
                            cb_user_id.ItemsSource = users;
                            Workers worker = (Workers)dgc.SelectedItem;
                            IDWorkers.Icon = worker.id;
                            tb_Workers_surname.Text = worker.surname;
                            tb_Workers_name.Text = worker.name;
                            tb_Workers_patronymic.Text = worker.patronymic;
                            tb_Workers_phone_number.Text = worker.phone_number;
                            tb_Workers_post.Text = worker.post;
                            tb_Workers_address.Text = worker.address;
                            // The id is set as text so that it matches one of the items of
                            // cb_user_id, which hold the ids as text.
                            cb_user_id.SelectedItem = worker.user_id.ToString();
                            break;
                        default:
                            MessageBox.Show("Не указанна таблица");
                            break;
                    }
                }
                else
                {
                    MessageBox.Show("Не указанна таблица");
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        /// <summary>
        /// Deletes the selected grid row of the selected table after a yes/no prompt. The DELETE
        /// runs as raw SQL through the entity set's SqlQuery, and First makes the query execute.
        /// Each case refreshes the grid both after First returns and in its catch, so the grid is
        /// queried again whichever way it ends, with no message.
        /// </summary>
        private void btn_delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Read before the table check. With no table selected, it shows the exception
                // text, and the else branch below then shows its own message as well.
                string table = return_en_table();
                if (cb_table.SelectedItem != null)
                {
                    if (MessageBox.Show("Вы хотите удалить запись?", "Удаление записи", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // The cases follow cb_table's positions. The row id goes into the
                        // statement as the integer taken from the entity.
                        switch (cb_table.SelectedIndex)
                        {
                            case 0:
                                try
                                {
                                    Car_brand brand = (Car_brand)dgc.SelectedItem;
                                    _context.Car_brand.SqlQuery($"DELETE FROM {return_en_table()} WHERE id={brand.id}").First();
                                    DataGridFill();
                                }
                                catch
                                {
                                    DataGridFill();
                                }
                                break;
                            case 1:
                                try
                                {
                                    Car_model model = (Car_model)dgc.SelectedItem;
                                    // This case uses the name read into table at the start, while
                                    // the other cases call return_en_table again; both give the
                                    // same text.
                                    _context.Car_model.SqlQuery($"DELETE FROM {table} WHERE id={model.id}").First();
                                    DataGridFill();
                                }
                                catch
                                {
                                    DataGridFill();
                                }
                                break;
                            case 2:
                                try
                                {
                                    Client client = (Client)dgc.SelectedItem;
                                    _context.Client.SqlQuery($"DELETE FROM {return_en_table()} WHERE id={client.id}").First();
                                    DataGridFill();
                                }
                                catch
                                {
                                    DataGridFill();
                                }
                                break;
                            case 3:
                                try
                                {
                                    Consumables consumables = (Consumables)dgc.SelectedItem;
                                    _context.Consumables.SqlQuery($"DELETE FROM {return_en_table()} WHERE id={consumables.id}").First();
                                    DataGridFill();
                                }
                                catch
                                {
                                    DataGridFill();
                                }
                                break;
                            case 4:
                                try
                                {
                                    Order order = (Order)dgc.SelectedItem;
                                    // Only this table name is wrapped in backticks, because ORDER
                                    // is a reserved word in SQL.
                                    _context.Order.SqlQuery($"DELETE FROM `{return_en_table()}` WHERE id={order.id}").First();
                                    DataGridFill();
                                }
                                catch
                                {
                                    DataGridFill();
                                }
                                break;
                            case 5:
                                try
                                {
                                    Rols role = (Rols)dgc.SelectedItem;
                                    _context.Rols.SqlQuery($"DELETE FROM {return_en_table()} WHERE id={role.id}").First();
                                    DataGridFill();
                                }
                                catch
                                {
                                    DataGridFill();
                                }
                                break;
                            case 6:
                                try
                                {
                                    Services service = (Services)dgc.SelectedItem;
                                    _context.Services.SqlQuery($"DELETE FROM {return_en_table()} WHERE id={service.id}").First();
                                    DataGridFill();
                                }
                                catch
                                {
                                    DataGridFill();
                                }
                                break;
                            case 7:
                                try
                                {
                                    Status status = (Status)dgc.SelectedItem;
                                    _context.Status.SqlQuery($"DELETE FROM {return_en_table()} WHERE id={status.id}").First();
                                    DataGridFill();
                                }
                                catch
                                {
                                    DataGridFill();
                                }
                                break;
                            case 8:
                                try
                                {
                                    Users user = (Users)dgc.SelectedItem;
                                    _context.Users.SqlQuery($"DELETE FROM {return_en_table()} WHERE id={user.id}").First();
                                    DataGridFill();
                                }
                                catch
                                {
                                    DataGridFill();
                                }
                                break;
                            case 9:
                                try
                                {
                                    Vehicle vehicle = (Vehicle)dgc.SelectedItem;
                                    _context.Vehicle.SqlQuery($"DELETE FROM {return_en_table()} WHERE id={vehicle.id}").First();
                                    DataGridFill();
                                }
                                catch
                                {
                                    DataGridFill();
                                }
                                break;
                            case 10:
                                try
                                {
                                    Work work = (Work)dgc.SelectedItem;
                                    _context.Works.SqlQuery($"DELETE FROM {return_en_table()} WHERE id={work.id}").First();
                                    DataGridFill();
                                }
                                catch
                                {
                                    DataGridFill();
                                }
                                break;
                            case 11:
                                try
                                {
                                    Workers worker = (Workers)dgc.SelectedItem;
                                    _context.Workers.SqlQuery($"DELETE FROM {return_en_table()} WHERE id={worker.id}").First();
                                    DataGridFill();
                                }
                                catch
                                {
                                    DataGridFill();
                                }
                                break;
                            default:
                                MessageBox.Show("Не указанна таблица");
                                break;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Не указанна таблица");
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
