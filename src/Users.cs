/*
 * Entity row for an account, whose login and password the main window compares against SHA-256 hex
 * hashes.
 */
namespace WpfApp1
{
    using System;
    using System.Collections.Generic;
    
    public partial class Users
    {
        public Users()
        {
            this.Workers = new HashSet<Workers>();
        }
    
        public int id { get; set; }
        public string login { get; set; }
        public string password { get; set; }
        public Nullable<int> role { get; set; }
    
        /// <summary>
        /// A null role here makes the main window refuse the login with its no-rights message.
        /// </summary>
        public virtual Rols Rols { get; set; }
        public virtual ICollection<Workers> Workers { get; set; }
    }
}
