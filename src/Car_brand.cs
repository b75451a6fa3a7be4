/*
 * Entity row for a car brand: its name and the set of models that belong to it.
 */
namespace WpfApp1
{
    using System.Collections.Generic;
    
    public partial class Car_brand
    {
        public Car_brand()
        {
            // Starts empty so models can be added before any are loaded.
            this.Car_model = new HashSet<Car_model>();
        }
    
        public int id { get; set; }
        public string car_brand { get; set; }
    
        public virtual ICollection<Car_model> Car_model { get; set; }
    }
}
