/*
 * Runs the JSON loader against a fresh in-memory database in each test, covering a repeated root
 * load, children whose ForeignId has no matching root, and a type pair with no parent link.
 */
using Microsoft.Data.Sqlite;
using Talmelix.MedDra.Example;
using Talmelix.MedDra.Tools;
using Xunit;

namespace Talmelix.MedDra.Tests
{
    public class JsonToDataBaseTests
    {
        private const string Roots = """[{"Code":1,"Name":"A"},{"Code":2,"Name":"B"}]""";

        /// <summary>
        /// The connection stays open because closing it would discard the in-memory database; each
        /// call opens its own, so tests share no rows.
        /// </summary>
        private static MedDraContext NewContext()
        {
            SqliteConnection connection = new("Data Source=:memory:");
            connection.Open();
            MedDraContext context = new(connection);
            context.Database.EnsureCreated();
            return context;
        }

        [Fact]
        public async Task RootListIsSaved()
        {
            MedDraContext context = NewContext();
            JsonToDataBase<Root> loader = new(context);
            await loader.AddToDataBaseList(Roots);
            Assert.Equal(2, context.Roots.Count());

            // The second load repeats codes 1 and 2, so the test expects
            // InvalidOperationException.
            await Assert.ThrowsAsync<InvalidOperationException>(() => loader.AddToDataBaseList(Roots));
        }

        [Fact]
        public async Task ChildListIsSavedOnlyWhenEveryParentExists()
        {
            MedDraContext context = NewContext();
            await new JsonToDataBase<Root>(context).AddToDataBaseList("""[{"Code":1,"Name":"A"}]""");
            JsonToDataBase<Child, Root> loader = new(context);

            // Child 6 points at ForeignId 2, which has no root, so the whole list must fail and
            // leave Children empty, not just child 6; ThrowsAsync matches the exact type
            // Exception.
            await Assert.ThrowsAsync<Exception>(() => loader.AddToDataBaseList("""[{"Code":5,"ForeignId":1},{"Code":6,"ForeignId":2}]"""));
            Assert.Empty(context.Children);

            await loader.AddToDataBaseList("""[{"Code":5,"ForeignId":1},{"Code":6,"ForeignId":1}]""");
            Assert.Equal(2, context.Children.Count());
        }

        [Fact]
        public async Task ChildTypeWithoutParentSavesNothing()
        {
            MedDraContext context = NewContext();
            // Root stands as its own child type here though it has no ForeignId, and the test
            // expects a throw with no rows written.
            await Assert.ThrowsAsync<Exception>(() => new JsonToDataBase<Root, Root>(context).AddToDataBaseList(Roots));
            Assert.Empty(context.Roots);
        }
    }
}
