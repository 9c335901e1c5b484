/*
 * Entity Framework context for the integration database, whose connection string comes from
 * Helper.GetConnectionString(false). cLogoUtils also uses it to run raw SQL against the Logo
 * database through names qualified with that database. Each SaveChanges stamps audit dates on
 * tracked BaseEntity objects before Entity Framework writes them.
 */
using System;
using System.Data.Entity;
using System.Linq;

namespace IntegrationLib
{
    public class DbModel : DbContext
    {
        public DbModel()
            : base(Helper.GetConnectionString(false))
        {
            
        }

        public override int SaveChanges()
        {
            // Only BaseEntity objects that are Added or Modified are stamped; Deleted and
            // Unchanged entries are left alone. The filter is evaluated when the foreach runs,
            // before base.SaveChanges.
            var entries =
                ChangeTracker
                    .Entries()
                    .Where(e => e.Entity is BaseEntity && (e.State == EntityState.Added || e.State == EntityState.Modified));

            foreach (var entityEntry in entries)
            {

                // New rows get both CreatedDate and UpdatedDate from local DateTime.Now, read
                // twice so the two can differ slightly. Modified rows only get UpdatedDate, so
                // their CreatedDate keeps its stored value.
                if (entityEntry.State == EntityState.Added)
                {
                  
                    ((BaseEntity)entityEntry.Entity).CreatedDate = DateTime.Now;
                    ((BaseEntity)entityEntry.Entity).UpdatedDate = DateTime.Now;
                 
                }
                else
                    ((BaseEntity)entityEntry.Entity).UpdatedDate = DateTime.Now;
            }

            return base.SaveChanges();
        }
    


    public virtual DbSet<SMSale> SMSales { get; set; }
        public virtual DbSet<SMSaleLine> SMSaleLines { get; set; }
        public virtual DbSet<SMCustomer> SMCustomers { get; set; }
    public virtual DbSet<SMBillingDetail> SMBillingDetails { get; set; }
    public virtual DbSet<SMShippingDetail> SMShippingDetails { get; set; }
    public virtual DbSet<SMCreditCard> SMCreditCards { get; set; }
    public virtual DbSet<SMProduct> SMProducts { get; set; }
    public virtual DbSet<SMSanalMagaza> SMSanalMagazas { get; set; }
    public virtual DbSet<SMSanalMagazaEslestirme> SMSanalMagazaEslestirmes { get; set; }
    public virtual DbSet<SMSanalMagazaSetting> SMSanalMagazaSettings { get; set; }
    public virtual DbSet<SMBank> SMBanks { get; set; }
    public virtual DbSet<SMFirm> SMFirms { get; set; }
    public virtual DbSet<SMITEXTParameters> SMITEXTParameters { get; set; }
    public virtual DbSet<SMApp> SMApps { get; set; }
    public virtual DbSet<SMVirman> SMVirman { get; set; }
    public virtual DbSet<SMVirmanLine> SMVirmanLines { get; set; }
}
}
