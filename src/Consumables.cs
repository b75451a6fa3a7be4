/*
 * Entity row for a consumable item with its cost and a service number, plus the set of services
 * that refer back to it.
 */
namespace WpfApp1
{
    using System.Collections.Generic;
    
    public partial class Consumables
    {
        public Consumables()
        {
            this.Services = new HashSet<Services>();
        }
    
        public int id { get; set; }
        public int service { get; set; }
        public int cost { get; set; }
        public string consumable { get; set; }
    
        public virtual ICollection<Services> Services { get; set; }
    }
}
