/*
 * Entity row for an order status, holding its id, its name text and the orders that carry it.
 */
namespace WpfApp1
{
    using System.Collections.Generic;
    
    public partial class Status
    {
        public Status()
        {
            this.Order = new HashSet<Order>();
        }
    
        public int id { get; set; }
        public string status { get; set; }
    
        public virtual ICollection<Order> Order { get; set; }
    }
}
