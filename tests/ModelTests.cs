using System;
using System.Data;
using Model.JsonClass;
using Xunit;

namespace Backend.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ResponseJson_starts_as_failure_and_a_result_turns_it_into_success()
        {
            // A new response counts as a failure and carries an empty payload until a result is
            // set.
            var res = new ResponseJson();
            Assert.Equal("0", res.Success);
            Assert.Equal("", res.ResData);

            res.ToResJsonObj("error", "no rows");
            Assert.Equal("0", res.Success);
            Assert.Equal("no rows", res.Detail);

            var table = new DataTable();
            // Passing a result flips Success to "1" and keeps the same DataTable instance. MsgType
            // still holds the "error" left by the call before it.
            res.ToResJsonObj(table);
            Assert.Equal("1", res.Success);
            Assert.Same(table, res.ResData);
            Assert.Equal("error", res.MsgType);
        }

        [Fact]
        public void Dashboard_request_computes_its_date_range_from_DateType()
        {
            var now = DateTime.Now;
            var day = new ReqJsonGetStatsBoardOfBuySaleReport { DateType = "Day" };
            Assert.Equal(now.ToString("yyyy-MM-dd"), day.BeginDate);
            Assert.Equal(now.ToString("yyyy-MM-dd"), day.EndDate);

            var week = new ReqJsonGetStatsBoardOfBuySaleReport { DateType = "Week" };
            var begin = DateTime.Parse(week.BeginDate);
            Assert.Equal(DayOfWeek.Monday, begin.DayOfWeek);
            Assert.Equal(begin.AddDays(6).ToString("yyyy-MM-dd"), week.EndDate);

            // Lower-case "day" matches neither "Day" nor "Week", so the range is the whole current
            // month. In a 30-day month that is yyyy-MM-01 to yyyy-MM-30.
            var month = new ReqJsonGetStatsBoardOfBuySaleReport { DateType = "day" };
            Assert.Equal(now.ToString("yyyy-MM-01"), month.BeginDate);
            Assert.Equal(now.ToString("yyyy-MM-") + DateTime.DaysInMonth(now.Year, now.Month), month.EndDate);
        }

        [Fact]
        public void GetOrderBySql_sorts_by_safe_columns_only()
        {
            var req = new GetBTypeAPTotalReportRootObject { SortType = "0" };
            // SortType "0" sorts descending and "1" ascending. The column text goes in as given,
            // after two spaces.
            Assert.Equal(" ORDER BY  Name DESC", req.GetOrderBySql("Name"));
            req.SortType = "1";
            Assert.Equal(" ORDER BY  [b].Total ASC", req.GetOrderBySql("[b].Total"));
            // "Empty", a blank name and text such as "Name; drop table x" all give no ORDER BY
            // clause at all.
            Assert.Equal("", req.GetOrderBySql("Empty"));
            Assert.Equal("", req.GetOrderBySql(" "));
            Assert.Equal("", req.GetOrderBySql("Name; drop table x"));
        }
    }
}
