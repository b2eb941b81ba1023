/*
 * Defines two entity types keyed by an integer Code, where Child also carries a ForeignId, and an
 * EF Core context that maps both onto a SQLite connection the caller supplies.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Talmelix.MedDra.Tools;

namespace Talmelix.MedDra.Example
{
    public class Root : IMedDra
    {
        [Key]
        public int Code { get; set; }
        public string Name { get; set; } = "";
    }

    public class Child : IMedDra, IMeddraHasParent
    {
        [Key]
        public int Code { get; set; }
        public string Name { get; set; } = "";
        public int ForeignId { get; set; }
    }

    public class MedDraContext(SqliteConnection connection) : DbContext
    {
        public DbSet<Root> Roots => Set<Root>();
        public DbSet<Child> Children => Set<Child>();

        /// <summary>
        /// The context uses the caller's connection, so the caller opens and disposes it.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite(connection);
    }
}
