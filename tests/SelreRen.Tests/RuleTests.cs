/*
 * Checks three helpers without a database: the token key check, the day difference between two
 * slash-separated dates, and WithAdjacentGrouping, which makes GroupBy group only runs of equal
 * neighbours.
 */
using System;
using System.Linq;
using SelreRen.Helper;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>Rules the jobs rest on that need no database.</summary>
    public class RuleTests
    {
        [Fact]
        public void TokenKeyIsTheTimeTimes3593AndGoesStale()
        {
            Assert.True(Util.checkTokenKey(ServiceFixture.Token()));
            // Keys two hours back or ahead are refused, as are keys that do not parse and 3593
            // itself, whose quotient 1 is no valid time.
            Assert.False(Util.checkTokenKey(ServiceFixture.Token(at: DateTime.Now.AddHours(-2))));
            Assert.False(Util.checkTokenKey(ServiceFixture.Token(at: DateTime.Now.AddHours(2))));
            Assert.False(Util.checkTokenKey(new SecurityToken { Key = "abc" }));
            Assert.False(Util.checkTokenKey(new SecurityToken { Key = "3593" }));
        }

        [Fact]
        public void DiffDateShamsiCountsDaysBetweenPersianDates()
        {
            // The result is the first date minus the second: 10 less 1 gives 9, a year back gives
            // -365, and unpadded month and day compare equal to padded ones.
            Assert.Equal(9, Util.DiffDateShamsi("1403/05/10", "1403/05/01"));
            Assert.Equal(-365, Util.DiffDateShamsi("1402/01/01", "1403/01/01"));
            Assert.Equal(0, Util.DiffDateShamsi("1403/5/1", "1403/05/01"));
            // Each date's month is sized by its own month, so the two orders differ only in sign.
            Assert.Equal(-Util.DiffDateShamsi("1402/02/10", "1402/08/10"), Util.DiffDateShamsi("1402/08/10", "1402/02/10"));
            Assert.Equal(-Util.DiffDateShamsi("1403/02/10", "1403/12/10"), Util.DiffDateShamsi("1403/12/10", "1403/02/10"));
        }

        [Fact]
        public void AdjacentGroupByGroupsOnlyNeighbours()
        {
            // "AABA" gives keys A, B, A with counts 2, 1, 1, as the last A is not next to the
            // first two.
            var groups = "AABA".WithAdjacentGrouping().GroupBy(c => c).ToList();
            Assert.Equal(new[] { 'A', 'B', 'A' }, groups.Select(g => g.Key));
            Assert.Equal(new[] { 2, 1, 1 }, groups.Select(g => g.Count()));
            Assert.Empty("".WithAdjacentGrouping().GroupBy(c => c));
        }
    }
}
