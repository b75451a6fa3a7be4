/*
 * Entity row for a client, holding a three-part name and a phone number kept as text, plus the
 * vehicles that belong to the client.
 */
namespace WpfApp1
{
    using System.Collections.Generic;
    
    public partial class Client
    {
        public Client()
        {
            this.Vehicle = new HashSet<Vehicle>();
        }
    
        public int id { get; set; }
        public string surname { get; set; }
        public string name { get; set; }
        public string patronymic { get; set; }
        public string phone_number { get; set; }
    
        public virtual ICollection<Vehicle> Vehicle { get; set; }
    }
}
