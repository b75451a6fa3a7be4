/*
 * Entity row for a role and the users that hold it. The main window picks a menu from its id, 1 to
 * 3.
 */
namespace WpfApp1
{
    using System.Collections.Generic;
    
    public partial class Rols
    {
        public Rols()
        {
            this.Users = new HashSet<Users>();
        }
    
        public int id { get; set; }
        public string role { get; set; }
    
        public virtual ICollection<Users> Users { get; set; }
    }
}
