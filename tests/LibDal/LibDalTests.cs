using System;
using System.Data;
using System.IO;
using ICSharpCode.SharpDevelop;
using LibDal;
using Xunit;

// Namespace Tests.Dal, not Tests.LibDal: a namespace Tests.LibDal would hide the LibDal namespace
// from every test under Tests.
namespace Tests.Dal
{
    // Rules of the data layer that the checkout and the code-table screens rely on, on a database
    // created afresh from the program's schema and seed (the configured DatabaseFile).
    public class LibDalTests
    {
        static void FreshDatabase()
        {
            File.Delete(DataBaseService.DatabaseFile);
            DataBaseService.CreateIfMissing();
        }

        [Fact]
        public void PayingADesksOrdersBillsTheirTotalAndFreesTheDeskOnlyWhenNoneIsLeftOpen()
        {
            FreshDatabase();
            // B01 (牡丹厅) is in use with two open orders: B01-0001 (48 + 78 + 26) and B01-0002 (4 × 8 + 2 × 22).
            Assert.True(Menu.AddPayRecord("B01", "0001", "70", new string[] { "B01-0002" }));
            Assert.Equal("1", Menu.getDeskState("B01"));
            Assert.Equal(3, Menu.GetRecord("B01").Tables[0].Rows.Count);

            Assert.True(Menu.AddPayRecord("B01", "0001", "150", new string[] { "B01-0001" }));
            Assert.Equal("9", Menu.getDeskState("B01"));
            Assert.Empty(Menu.GetRecord("B01").Tables[0].Rows);
            // An order that is already paid is not billed twice.
            Assert.False(Menu.AddPayRecord("B01", "0001", "150", new string[] { "B01-0001" }));

            DataTable bills = Menu.GetPay(DateTime.Now, "0001").Tables[0];
            DataRow last = bills.Select("deskname = '牡丹厅'", "id")[1];
            Assert.Equal(152.0, (double)last["yf"]);
            Assert.Equal(150.0, (double)last["pay"]);
            Assert.Equal(3, Menu.GetRecordByPayid(last["id"].ToString()).Tables[0].Rows.Count);
        }

        [Fact]
        public void DeletingACodeRemovesTheCodesBelowItAndAnEmptyCodeDeletesNothing()
        {
            FreshDatabase();
            Assert.False(Menu.DeleteTaste(""));
            Assert.Equal(8, Menu.GetTableDataTasteTree().Tables[0].Rows.Count);

            Assert.True(Menu.DeleteTaste("01"));
            DataTable tree = Menu.GetTableDataTasteTree().Tables[0];
            Assert.Equal(new string[] { "02", "0201", "0202" }, Array.ConvertAll(tree.Select(), r => r[0].ToString()));
        }
    }
}
