/*
 * Entity row for a vehicle, holding its model, optional owner, plate number, mileage, VIN and body
 * number, plus the orders raised for it.
 */
namespace WpfApp1
{
    using System;
    using System.Collections.Generic;
    
    public partial class Vehicle
    {
        public Vehicle()
        {
            this.Order = new HashSet<Order>();
        }
    
        public int id { get; set; }
        /// <summary>
        /// Nullable, so a vehicle may have no client, while car_model is always required.
        /// </summary>
        public Nullable<int> client { get; set; }
        public int car_model { get; set; }
        public string state_number { get; set; }
        public int mileage { get; set; }
        public string VIN { get; set; }
        public string body_number { get; set; }
    
        public virtual Car_model Car_model1 { get; set; }
        public virtual Client Client1 { get; set; }
        public virtual ICollection<Order> Order { get; set; }
    }
}
