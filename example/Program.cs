/*
 * Loads roots from the JSON file named by the first argument, then children from the second, into
 * an in-memory SQLite database, and prints every stored row.
 */
using Microsoft.Data.Sqlite;
using Talmelix.MedDra.Example;
using Talmelix.MedDra.Tools;

using SqliteConnection connection = new("Data Source=:memory:");
connection.Open();
using MedDraContext context = new(connection);
context.Database.EnsureCreated();

await new JsonToDataBase<Root>(context).AddToDataBaseList(File.ReadAllText(args[0]));
// Roots go in first because the tests expect a child load to fail unless each ForeignId matches a
// stored root.
await new JsonToDataBase<Child, Root>(context).AddToDataBaseList(File.ReadAllText(args[1]));

foreach (Root root in context.Roots)
{
    Console.WriteLine($"{root.Code} {root.Name}");
}
foreach (Child child in context.Children)
{
    Console.WriteLine($"{child.Code} {child.Name} {child.ForeignId}");
}
