/*
 * Entity row for a repair order, holding the vehicle, worker and status it refers to by number,
 * four dates spanning its repair, and the work items listed under it.
 */
namespace WpfApp1
{
    using System;
    using System.Collections.Generic;
    
    public partial class Order
    {
        public Order()
        {
            this.Works = new System.Collections.Generic.HashSet<Work>();
        }
    
        public int id { get; set; }
        public int vechicle { get; set; }
        /// <summary>
        /// Nullable, unlike vechicle and status, so an order may have no worker.
        /// </summary>
        public Nullable<int> worker { get; set; }
        public int status { get; set; }
        public System.DateTime repair_start_date { get; set; }
        public System.DateTime repair_completion_date { get; set; }
        public System.DateTime request_date { get; set; }
        public System.DateTime transfer_date { get; set; }
    
        public virtual Status Status1 { get; set; }
        public virtual Vehicle Vehicle { get; set; }
        public virtual Workers Workers { get; set; }
        public virtual ICollection<Work> Works { get; set; }
    }
}
