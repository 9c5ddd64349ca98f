using System;
using System.Data;
using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Components.OrderEntry;
using Xunit;

namespace CALBETEC.Mercury.Tests
{
    public class NewIDTests
    {
        [Fact]
        public void GetNewID_HandsOutIncreasingIDsPerTable()
        {
            SaveSaleDataAccess save = new SaveSaleDataAccess();
            int first = save.GetNewID("SALE");
            Assert.True(first > 0);
            Assert.Equal(first + 1, save.GetNewID("SALE"));
            Assert.Equal(-1, save.GetNewID(string.Empty));
        }
    }
}
