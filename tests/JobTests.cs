/*
 * Checks the lookups, updates, picker and error path against a database seeded per test through
 * the Database helpers. Each test inserts rows with fixed numbers and times and builds the
 * program's objects as Program does. It then compares schedule numbers, fields or raw SQL results
 * with values worked out from those rows. Dates hang off one fixed day, so results do not depend
 * on the clock. The history test alone counts back from today.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LawnMower_Manager.Tests
{
    /// <summary>
    /// One test a job, through the classes as the program calls them, then the rules they rest on.
    /// </summary>
    public class JobTests : Database
    {
        static readonly DateTime Day = new DateTime(2026, 6, 10);

        static int[] Numbers(List<service> services)
        {
            // Projects jobs to their schedule numbers; tests that assert no order sort them with
            // OrderBy first.
            return services.Select(s => s.ScheduleNumber).ToArray();
        }

        void ThreeProperties()
        {
            Client(1, "Lee");
            Client(2, "Kim");
            // Properties are inserted out of address order, with client 1 owning properties 1 and
            // 2 and client 2 owning property 3, so sorting by address gives 2, 3, 1 rather than
            // insertion order.
            Property(1, 1, "30 Oak St");
            Property(2, 1, "10 Elm St");
            Property(3, 2, "20 Ash St");
        }

        [Fact]
        public void PickerListsPropertiesByAddressAndReturnsThePickedNumber()
        {
            ThreeProperties();
            using (propertyList picker = new propertyList())
            {
                // Single also asserts that the form holds exactly one ListView, and below exactly
                // one Button, among its top-level controls.
                ListView list = picker.Controls.OfType<ListView>().Single();
                Assert.Equal(new[] { "10 Elm St", "20 Ash St", "30 Oak St" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                // Rows 0 and 2 are aqua and row 1 is not, so row colours alternate.
                Assert.Equal(Color.Aqua, list.Items[0].BackColor);
                Assert.NotEqual(Color.Aqua, list.Items[1].BackColor);
                Assert.Equal(Color.Aqua, list.Items[2].BackColor);

                // Show makes the button visible, and Button.PerformClick raises Click only when
                // the button can be selected, which needs it visible.
                picker.Show();
                list.Items[2].Selected = true;
                picker.Controls.OfType<Button>().Single().PerformClick();
                // Row 2 is 30 Oak St, which is property 1, so the picked number is 1; the click
                // also disposes the form.
                Assert.Equal(1, picker.PropertyNumber);
                Assert.True(picker.IsDisposed);
            }
            using (propertyList picker = new propertyList(1))
            {
                ListView list = picker.Controls.OfType<ListView>().Single();
                Assert.Equal(new[] { "10 Elm St", "30 Oak St" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void PropertiesAreLookedUpAllByClientAndByNumber()
        {
            ThreeProperties();
            // With no filter every property comes back by address, client 1 gives its two, and an
            // unknown client gives an empty list, not null.
            Assert.Equal(new[] { 2, 3, 1 }, new returnProperties().PropertyList.Select(p => p.Number));
            Assert.Equal(new[] { 2, 1 }, new returnProperties(1).PropertyList.Select(p => p.Number));
            Assert.Empty(new returnProperties(9).PropertyList);

            returnProperties one = new returnProperties(0, 3);
            Assert.Equal("20 Ash St", one.Property.Address);
            Assert.Equal(2, one.Property.ClientNumber);
            Assert.Equal(62701, one.Property.Zip);
            // A single lookup of an unknown number leaves Property null instead of throwing.
            Assert.Null(new returnProperties(0, 9).Property);
        }

        [Fact]
        public void DeleteClientRemovesOnlyThatAccount()
        {
            Client(1, "Lee");
            Client(2, "Kim");
            new deleteClient(1);
            Assert.Equal(2L, Execute("SELECT [Account Number] FROM Clients"));
            Assert.Equal(1L, Execute("SELECT COUNT(*) FROM Clients"));
        }

        [Fact]
        public void CalendarListsOneDaysJobsWithinExclusiveBounds()
        {
            Property(1, 1, "10 Elm St");
            Job(1, 1, Day.AddDays(-1).AddHours(9), Day.AddDays(-1).AddHours(10), "no", "no");
            Job(2, 1, Day.AddHours(13), Day.AddHours(14), "no", "no");
            Job(3, 1, Day.AddDays(1).AddHours(9), Day.AddDays(1).AddHours(10), "no", "no");

            // Job 1 is on the day before and job 3 on the day after; only job 2, on the day
            // itself, comes back, with its full start time.
            returnCalender calendar = new returnCalender(Day.AddDays(-1), Day.AddDays(1), Day.ToShortDateString());
            Assert.Equal(new[] { 2 }, Numbers(calendar.ServiceList));
            Assert.Equal(Day.AddHours(13), calendar.ServiceList[0].StartTime);

            // Job 3 lies inside the range but on another day.
            Assert.Equal(new[] { 2 }, Numbers(new returnCalender(Day.AddDays(-1), Day.AddDays(2), Day.ToShortDateString()).ServiceList));
        }

        [Fact]
        public void ServicesAreLookedUpByNumberAndBetweenExclusiveDatesSortedByDate()
        {
            Property(1, 1, "10 Elm St");
            Job(1, 1, Day.AddDays(2).AddHours(9), Day.AddDays(2).AddHours(10), "no", "no");
            Job(2, 1, Day.AddHours(9), Day.AddHours(10), "no", "no");
            Job(3, 1, Day.AddDays(1).AddHours(9), Day.AddDays(1).AddHours(10), "no", "no");
            Job(4, 1, Day.AddDays(3).AddHours(9), Day.AddDays(3).AddHours(10), "no", "no");

            service one = new returnServices(3).Service;
            Assert.Equal("10 Elm St", one.PropertyAddress);
            Assert.Equal(1, one.PropertyNumber);
            Assert.Equal(Day.AddDays(1), one.Date);
            Assert.Equal(Day.AddDays(1).AddHours(10), one.EndTime);
            Assert.Null(new returnServices(9).Service);

            // From the day before to three days on, both exclusive: jobs on the day, the day after
            // and two days on come back as 2, 3, 1 in date order, while job 4, dated on the upper
            // bound, is left out.
            Assert.Equal(new[] { 2, 3, 1 }, Numbers(new returnServices(Day.AddDays(-1), Day.AddDays(3)).ServiceList));
            // From the day to two days on, only job 3, dated on the day in between, remains.
            Assert.Equal(new[] { 3 }, Numbers(new returnServices(Day, Day.AddDays(2)).ServiceList));
        }

        [Fact]
        public void OverlapsAreFoundOnTheDayLeavingOutTheGivenJob()
        {
            Property(1, 1, "10 Elm St");
            Job(1, 1, Day.AddHours(9), Day.AddHours(10), "no", "no");
            Job(2, 1, Day.AddHours(10).AddMinutes(30), Day.AddHours(12), "no", "no");
            Job(3, 1, Day.AddHours(13), Day.AddHours(14), "no", "no");

            // The 09:30 to 11:00 window overlaps job 1, which runs 09:00 to 10:00, and job 2,
            // which runs 10:30 to 12:00.
            Assert.Equal(new[] { 1, 2 }, Numbers(new returnServices(Day, Day.AddHours(9.5), Day.AddHours(11)).ServiceList).OrderBy(n => n));
            // Job 3 ends at 14:00, exactly where this window starts, and still counts, so touching
            // ends overlap.
            Assert.Equal(new[] { 3 }, Numbers(new returnServices(Day, Day.AddHours(14), Day.AddHours(15)).ServiceList));
            // The fourth argument leaves job 1 out of the same window.
            Assert.Equal(new[] { 2 }, Numbers(new returnServices(Day, Day.AddHours(9.5), Day.AddHours(11), 1).ServiceList));
            // A job that starts before and ends after the window overlaps it too.
            Assert.Equal(new[] { 2 }, Numbers(new returnServices(Day, Day.AddHours(11), Day.AddHours(11.5)).ServiceList));
            Assert.Equal(new[] { 2 }, Numbers(new returnServices(Day, Day.AddHours(11), Day.AddHours(11.5), 1).ServiceList));
            // The day given must be the jobs' day.
            Assert.Empty(new returnServices(Day.AddDays(1), Day.AddHours(9.5), Day.AddHours(11)).ServiceList);
        }

        [Fact]
        public void InvoiceManagementListsEachAction()
        {
            ThreeProperties();
            Job(1, 1, Day.AddHours(9), Day.AddHours(10), "yes", "no");
            Job(2, 1, Day.AddHours(11), Day.AddHours(12), "no", "no");
            Job(3, 3, Day.AddHours(13), Day.AddHours(14), "yes", "no");
            Job(4, 2, Day.AddHours(15), Day.AddHours(16), "yes", "yes");

            List<service> all = new returnInvoiceMgmt("", "", 0, "all").ServiceList;
            Assert.Equal(new[] { 1, 2, 3, 4 }, Numbers(all).OrderBy(n => n));
            Assert.Equal("20 Ash St", all.Single(s => s.ScheduleNumber == 3).PropertyAddress);
            // The completed action keeps jobs 1 and 3, done but not invoiced; job 2 is not done
            // and job 4 is already invoiced.
            Assert.Equal(new[] { 1, 3 }, Numbers(new returnInvoiceMgmt("", "", 0, "completed").ServiceList).OrderBy(n => n));
            Assert.Equal(new[] { 4 }, Numbers(new returnInvoiceMgmt("", "", 0, "completedinvoiced").ServiceList));
            // Client 1 owns jobs 1, 2 and 4 through properties 1 and 2, yet only job 1 comes back,
            // so the client filter also drops the unfinished job 2 and the invoiced job 4.
            Assert.Equal(new[] { 1 }, Numbers(new returnInvoiceMgmt("", "", 1, "client").ServiceList));
            Assert.Equal(new[] { 3 }, Numbers(new returnInvoiceMgmt("", "", 3, "property").ServiceList));
            // An unknown action gives a null list, not an empty one.
            Assert.Null(new returnInvoiceMgmt("", "", 0, "unknown").ServiceList);
            // Confirms the lookups above left no handle open on the database file.
            Assert.True(AllConnectionsClosed());
        }

        [Fact]
        public void HistorySumsThePeriodBeforeTheLast()
        {
            // Four estimates ten days back, three of them accepted, give 4 estimates and a 75
            // percent rate for the week before the last.
            foreach (string accepted in new[] { "yes", "yes", "yes", "no" })
            {
                Execute("INSERT INTO Estimates VALUES (@p0, @p1)", DateTime.Today.AddDays(-10), accepted);
            }
            // This estimate and the 900 invoice below are three days back, inside the latest week,
            // and stay out of the totals.
            Execute("INSERT INTO Estimates VALUES (@p0, 'no')", DateTime.Today.AddDays(-3));
            Execute("INSERT INTO Invoices VALUES (@p0, 500, 40, 200, 100)", DateTime.Today.AddDays(-10));
            Execute("INSERT INTO Invoices VALUES (@p0, 120.5, 10, 60, 20)", DateTime.Today.AddDays(-8));
            Execute("INSERT INTO Invoices VALUES (@p0, 900, 0, 0, 0)", DateTime.Today.AddDays(-3));

            returnLastYearHistory week = new returnLastYearHistory("week");
            Assert.Equal(4, week.TotalEstimates);
            Assert.Equal(75.0, week.ConversionRate, 6);
            // Earnings are 500 + 120.5 = 620.5; profit takes the other three amounts off each:
            // (500 - 40 - 200 - 100) + (120.5 - 10 - 60 - 20) = 160 + 30.5 = 190.5.
            Assert.Equal(620.5, week.TotalEarnings, 6);
            Assert.Equal(190.5, week.TotalProfit, 6);
            Assert.True(AllConnectionsClosed());

            // A period word other than the expected ones leaves every figure at zero.
            returnLastYearHistory unknown = new returnLastYearHistory("decade");
            Assert.Equal(0, unknown.TotalEstimates);
            Assert.Equal(0.0, unknown.ConversionRate);
            Assert.Equal(0.0, unknown.TotalEarnings);
        }

        [Fact]
        public void EditedServiceIsSaved()
        {
            Property(1, 1, "10 Elm St");
            Property(2, 1, "30 Oak St");
            Job(1, 1, Day.AddHours(9), Day.AddHours(10), "no", "no");
            Job(2, 1, Day.AddHours(11), Day.AddHours(12), "no", "no");

            service edited = new returnServices(1).Service;
            edited.PropertyNumber = 2;
            edited.Date = Day.AddDays(1);
            edited.StartTime = Day.AddDays(1).AddHours(8);
            edited.EndTime = Day.AddDays(1).AddHours(9);
            edited.Description = "Edge and mow";
            new updateServices(edited);

            // On the property side only PropertyNumber changed, yet the re-read address is the new
            // property's; job 2 keeps its date.
            service saved = new returnServices(1).Service;
            Assert.Equal("30 Oak St", saved.PropertyAddress);
            Assert.Equal(Day.AddDays(1), saved.Date);
            Assert.Equal(Day.AddDays(1).AddHours(8), saved.StartTime);
            Assert.Equal(Day.AddDays(1).AddHours(9), saved.EndTime);
            Assert.Equal("Edge and mow", saved.Description);
            Assert.Equal(Day, new returnServices(2).Service.Date);
        }

        [Fact]
        public void CompleteAndInvoiceMoveAJobBetweenTheInvoiceLists()
        {
            Property(1, 1, "10 Elm St");
            Job(1, 1, Day.AddHours(9), Day.AddHours(10), "no", "no");
            Job(2, 1, Day.AddHours(11), Day.AddHours(12), "no", "no");

            new updateServices(1, "complete");
            new updateServices(2, "complete");
            new updateServices(2, "invoice");
            Assert.Equal("yes", new returnServices(1).Service.Completed);
            // Completing writes yes but invoicing writes Yes; the invoice lists below still treat
            // job 2 as invoiced, just as they treat job 4's lowercase yes in the other test.
            Assert.Equal("Yes", new returnServices(2).Service.Invoiced);

            Assert.Equal(new[] { 1 }, Numbers(new returnInvoiceMgmt("", "", 0, "completed").ServiceList));
            Assert.Equal(new[] { 2 }, Numbers(new returnInvoiceMgmt("", "", 0, "completedinvoiced").ServiceList));
        }

        [Fact]
        public void EditedServiceItemsAreSaved()
        {
            Execute("INSERT INTO [Service Items] VALUES (1, 'Mulch', 2, 30, 40, 10, 80, 'yes')");
            Execute("INSERT INTO [Service Items] VALUES (2, 'Edging', 1, 20, 0, 0, 20, 'no')");

            serviceItems item = new serviceItems();
            item.ItemNumber = 1;
            item.Item = "Red mulch";
            item.Quantity = 3;
            item.Labor = 45;
            item.Materials = 60.5;
            item.MarkUp = 12;
            item.Total = 117.5;
            item.Taxable = "no";
            // Only item 1 is given; the SQL below shows it rewritten field by field and item 2
            // left as it was.
            new updateServiceItems(new List<serviceItems> { item });

            Assert.Equal("Red mulch|3|45|60.5|12|117.5|no", Execute("SELECT Item || '|' || Quantity || '|' || Labor || '|' || Materials || '|' || Markup || '|' || Total || '|' || Taxable FROM [Service Items] WHERE Number = 1"));
            Assert.Equal("Edging|1|20", Execute("SELECT Item || '|' || Quantity || '|' || Labor FROM [Service Items] WHERE Number = 2"));
        }

        [Fact]
        public void DatabaseErrorsReachTheCallerAsSqlCeException()
        {
            // Dropping a table makes the next statement fail; the SQLite error reaches the test as
            // SqlCeException thrown from the constructor rather than being swallowed.
            Execute("DROP TABLE Clients");
            Assert.Throws<SqlCeException>(() => new deleteClient(1));
            Execute("DROP TABLE Schedule");
            Assert.Throws<SqlCeException>(() => new returnInvoiceMgmt("", "", 0, "all"));
        }
    }
}
