using System;
using System.IO;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.CacheCD;
using Xunit;

namespace Velberel.Tests.Model
{
    [Collection(SystemWebLastOrderer.Collection)]
    public class TableCacheTests
    {
        [Fact]
        public void StoresPagesOfABoardOnDiskAndCleansThem()
        {
            Quadro table = new Quadro { PrintTableNumber = "C" + Guid.NewGuid().ToString("N") };
            Quadro other = new Quadro { PrintTableNumber = "D" + Guid.NewGuid().ToString("N"), TableDirection = TableDirection.Return };

            TableCacheManager.AddTableEntry(table, 1, 1.5f, "page 1");
            TableCacheManager.AddTableEntry(table, 1, 1.5f, "page 1 again");
            TableCacheManager.AddTableEntry(table, 2, 1.5f, "page 2");
            Assert.Equal("page 1 again", TableCacheManager.GetTableEntry(table, 1, 1.5f));
            Assert.Null(TableCacheManager.GetTableEntry(table, 1, 2f));

            string file = TableCacheManager.SaveTableEntryState(table);
            Assert.True(File.Exists(file));
            Assert.Null(TableCacheManager.GetTableEntry(table, 2, 1.5f));

            TableCacheManager.LoadTableEntryState(table, null);
            Assert.Equal("page 2", TableCacheManager.GetTableEntry(table, 2, 1.5f));
            Assert.Equal(table.PDFTableName + "_data.xml", TableCacheManager.GetTableEntry(table.PDFTableName).DataFileName);

            TableCacheManager.AddTableEntry(other, 1, 1f, "other");
            TableCacheManager.CleanCache();
            Assert.Null(TableCacheManager.GetTableEntry(table, 2, 1.5f));
            Assert.Null(TableCacheManager.GetTableEntry(other, 1, 1f));
            Assert.False(File.Exists(file));
        }
    }
}
