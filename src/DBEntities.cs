/*
 * Entity Framework context for the workshop database, opened from the connection string named
 * DBEntities in the application config, with one set per table. GetContext creates one instance on
 * its first call and returns it on every later call. Every caller therefore shares one change
 * tracker, so entities loaded or edited through one caller are seen by the others.
 */
namespace WpfApp1
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    public partial class DBEntities : DbContext
    {
        private static DBEntities _context;
        public static DBEntities GetContext()
        {
            if (_context == null)
            {
                _context = new DBEntities();
            }
            return _context;
        }
        public DBEntities()
            : base("name=DBEntities")
        {
        }


        /// <summary>
        /// Throwing here stops Code First from building a model out of these classes, so the
        /// mapping must come from the metadata that the connection string names.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<Car_brand> Car_brand { get; set; }
        public virtual DbSet<Car_model> Car_model { get; set; }
        public virtual DbSet<Client> Client { get; set; }
        public virtual DbSet<Consumables> Consumables { get; set; }
        public virtual DbSet<Order> Order { get; set; }
        public virtual DbSet<Rols> Rols { get; set; }
        public virtual DbSet<Services> Services { get; set; }
        public virtual DbSet<Status> Status { get; set; }
        public virtual DbSet<Users> Users { get; set; }
        public virtual DbSet<Vehicle> Vehicle { get; set; }
        public virtual DbSet<Workers> Workers { get; set; }
        public virtual DbSet<Work> Works { get; set; }
    }
}
