/*
 * Entity row for one car model, with its release year, a link to its brand through car_Brand, and
 * the services and vehicles that refer to it.
 */
namespace WpfApp1
{
    using System;
    using System.Collections.Generic;
    
    public partial class Car_model
    {
        public Car_model()
        {
            this.Services = new HashSet<Services>();
            this.Vehicle = new HashSet<Vehicle>();
        }
    
        public int id { get; set; }
        /// <summary>
        /// Nullable, so a model may exist with no brand.
        /// </summary>
        public Nullable<int> car_Brand { get; set; }
        public string car_Model { get; set; }
        public Nullable<int> year_of_release { get; set; }
    
        public virtual Car_brand Car_brand1 { get; set; }
        public virtual ICollection<Services> Services { get; set; }
        public virtual ICollection<Vehicle> Vehicle { get; set; }
    }
}
