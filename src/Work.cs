/*
 * Entity row linking one order to one service; both links are nullable.
 */
namespace WpfApp1
{
    using System;
    
    public partial class Work
    {
        public int id { get; set; }
        public Nullable<int> id_order { get; set; }
        public Nullable<int> id_service { get; set; }
    
        public virtual Order Order { get; set; }
        public virtual Services Service { get; set; }
    }
}
