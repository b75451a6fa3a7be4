/*
 * Entity row for a service tied to a car model, with an optional consumable number and cost, and
 * the work items that use it.
 */
namespace WpfApp1
{
    using System;
    using System.Collections.Generic;
    
    public partial class Services
    {
        public Services()
        {
            this.Works = new HashSet<Work>();
        }
    
        public int id { get; set; }
        public string service { get; set; }
        public Nullable<int> consumable { get; set; }
        public Nullable<int> cost { get; set; }
        /// <summary>
        /// Null leaves the service tied to no model.
        /// </summary>
        public Nullable<int> car_model { get; set; }
    
        public virtual Car_model Car_model1 { get; set; }
        public virtual Consumables Consumables { get; set; }
        public virtual ICollection<Work> Works { get; set; }
    }
}
