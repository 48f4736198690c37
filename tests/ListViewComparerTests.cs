using System;
using System.Windows.Forms;
using Xunit;

namespace Shadow_Copy_Explorer.Tests
{
    public class ListViewComparerTests
    {
        private static int Compare(string x, string y, SortOrder order)
        {
            return new Form1.ListViewComparer(1, order).Compare(new ListViewItem(new[] { "", x }), new ListViewItem(new[] { "", y }));
        }

        [Fact]
        public void NumbersCompareByValue()
        {
            Assert.True(Compare("9", "10", SortOrder.Ascending) < 0);
            Assert.True(Compare("9", "10", SortOrder.Descending) > 0);
        }

        [Fact]
        public void DatesCompareByTime()
        {
            string earlier = new DateTime(2023, 10, 1).ToString(), later = new DateTime(2024, 2, 1).ToString();
            Assert.True(Compare(earlier, later, SortOrder.Ascending) < 0);
            Assert.True(Compare(earlier, later, SortOrder.Descending) > 0);
        }

        [Fact]
        public void OtherTextComparesAsTextAndAMissingColumnAsEmpty()
        {
            Assert.True(Compare("10", "a", SortOrder.Ascending) < 0);
            Assert.True(Compare("10", "a", SortOrder.Descending) > 0);
            var comparer = new Form1.ListViewComparer(1, SortOrder.Ascending);
            Assert.True(comparer.Compare(new ListViewItem("only a date"), new ListViewItem(new[] { "", "a" })) < 0);
        }
    }
}
