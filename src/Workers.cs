/*
 * Entity row for an employee, holding name, phone, post and address, an optional login account and
 * the orders assigned to them.
 */
namespace WpfApp1
{
    using System;
    using System.Collections.Generic;
    
    public partial class Workers
    {
        public Workers()
        {
            this.Order = new HashSet<Order>();
        }
    
        public int id { get; set; }
        public string surname { get; set; }
        public string name { get; set; }
        public string patronymic { get; set; }
        public string phone_number { get; set; }
        public string post { get; set; }
        public string address { get; set; }
        /// <summary>
        /// The main window finds the name to display by matching this value to the logged-in user's
        /// id.
        /// </summary>
        public Nullable<int> user_id { get; set; }
    
        public virtual ICollection<Order> Order { get; set; }
        public virtual Users Users { get; set; }
    }
}
