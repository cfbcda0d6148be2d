/*
 * Runs one command, named by the first argument, against the program's database classes and prints
 * the result to the console. Main switches on that word and turns the remaining arguments into
 * numbers, days or times. It builds the matching lookup or update object and passes what that
 * object exposes to one of the Print overloads. After each write, a fresh lookup reprints the row
 * as the database now holds it. An empty or unknown command prints the usage text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LawnMower_Manager.Example
{
    /// <summary>
    /// Does the calling program's part: runs one job on lwnmanager.sdf in the current folder and
    /// prints what comes back. Days read as yyyy-MM-dd, times as "yyyy-MM-dd HH:mm".
    /// </summary>
    static class Program
    {
        const string Words = @"properties [CLIENT]
property NUMBER
pick [CLIENT]
calendar DAY
services FROM TO
service NUMBER
overlaps DAY START END [SCHEDULE]
invoices all|completed|completedinvoiced|client|property [NUMBER]
history week|month|year
complete NUMBER
invoice NUMBER
reschedule NUMBER DAY START FINISH
items NUMBER:ITEM:QUANTITY:LABOR:MATERIALS:MARKUP:TOTAL:TAXABLE ...
delete CLIENT";

        static DateTime Day(string text)
        {
            // ParseExact with the invariant culture accepts only this exact form, such as
            // 2026-06-10, whatever the machine's locale, and throws FormatException for anything
            // else.
            return DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        static DateTime Time(string text)
        {
            // Date and time are needed together, as in 2026-06-10 13:30, since start and finish
            // are full DateTime values.
            return DateTime.ParseExact(text, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
        }

        static void Print(property property)
        {
            if (property == null)
            {
                Console.WriteLine("none");
                return;
            }
            Console.WriteLine("{0}  {1}, {2}, {3} {4}  client {5}", property.Number, property.Address, property.City, property.State, property.Zip, property.ClientNumber);
        }

        static void Print(service service)
        {
            if (service == null)
            {
                Console.WriteLine("none");
                return;
            }
            Console.WriteLine("{0}  {1:yyyy-MM-dd}  {2:HH:mm}-{3:HH:mm}  {4}  completed {5}  invoiced {6}  {7}", service.ScheduleNumber, service.Date, service.StartTime, service.EndTime, service.PropertyAddress, service.Completed, service.Invoiced, service.Description);
        }

        static void Print(List<service> services)
        {
            // A null list prints nothing, which is what an unknown invoices action gives, since
            // its list comes back null.
            foreach (service service in services ?? new List<service>())
            {
                Print(service);
            }
        }

        /// <summary>
        /// Windows Forms expects a single-threaded apartment on the thread that shows the picker
        /// dialog.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Apart from the optional ones, arguments are read without a count check, so a missing
            // one throws IndexOutOfRangeException before any database call.
            switch (args.Length > 0 ? args[0] : "")
            {
                case "properties":
                    returnProperties properties = args.Length > 1 ? new returnProperties(int.Parse(args[1])) : new returnProperties();
                    properties.PropertyList.ForEach(Print);
                    break;
                case "property":
                    // The 0 before the number is the same form the tests use for a lookup by
                    // property number; an unknown number prints none.
                    Print(new returnProperties(0, int.Parse(args[1])).Property);
                    break;
                case "pick":
                    using (propertyList picker = args.Length > 1 ? new propertyList(int.Parse(args[1])) : new propertyList())
                    {
                        // PropertyNumber is read after ShowDialog returns; the tests show the form
                        // already disposed by then, yet still giving the number.
                        picker.ShowDialog();
                        Console.WriteLine(picker.PropertyNumber);
                    }
                    break;
                case "calendar":
                    DateTime day = Day(args[1]);
                    // The bounds are the day before and the day after, and the short date string
                    // in the current culture narrows the list to that day alone; for 2026-06-10
                    // the call gets June 9, June 11 and the day's text.
                    Print(new returnCalender(day.AddDays(-1), day.AddDays(1), day.ToShortDateString()).ServiceList);
                    break;
                case "services":
                    // Both days are exclusive bounds, so services 2026-06-10 2026-06-12 lists only
                    // jobs dated the 11th, sorted by date.
                    Print(new returnServices(Day(args[1]), Day(args[2])).ServiceList);
                    break;
                case "service":
                    Print(new returnServices(int.Parse(args[1])).Service);
                    break;
                case "overlaps":
                    // The optional schedule number leaves that job out, so a job's own window can
                    // be checked without it reporting itself.
                    Print(args.Length > 4
                        ? new returnServices(Day(args[1]), Time(args[2]), Time(args[3]), int.Parse(args[4])).ServiceList
                        : new returnServices(Day(args[1]), Time(args[2]), Time(args[3])).ServiceList);
                    break;
                case "invoices":
                    // args[1] is the action and args[2] is the client or property number it
                    // filters on, 0 when absent; the two empty strings are passed just as the
                    // tests pass them.
                    Print(new returnInvoiceMgmt("", "", args.Length > 2 ? int.Parse(args[2]) : 0, args[1]).ServiceList);
                    break;
                case "history":
                    returnLastYearHistory history = new returnLastYearHistory(args[1]);
                    Console.WriteLine("estimates {0}  conversion rate {1:0.##}%  earnings {2:0.00}  profit {3:0.00}", history.TotalEstimates, history.ConversionRate, history.TotalEarnings, history.TotalProfit);
                    break;
                case "complete":
                case "invoice":
                    new updateServices(int.Parse(args[1]), args[0]);
                    Print(new returnServices(int.Parse(args[1])).Service);
                    break;
                case "reschedule":
                    // An unknown number leaves service null, and setting Date then throws
                    // NullReferenceException; otherwise the whole row is saved, so fields not set
                    // here keep the values just read.
                    service service = new returnServices(int.Parse(args[1])).Service;
                    service.Date = Day(args[2]);
                    service.StartTime = Time(args[3]);
                    service.EndTime = Time(args[4]);
                    new updateServices(service);
                    Print(new returnServices(service.ScheduleNumber).Service);
                    break;
                case "items":
                    List<serviceItems> items = new List<serviceItems>();
                    for (int i = 1; i < args.Length; i++)
                    {
                        // Each argument holds eight colon-separated fields in the order shown in
                        // Words; fewer throw IndexOutOfRangeException, and decimals need a dot
                        // because they parse with the invariant culture.
                        string[] parts = args[i].Split(':');
                        serviceItems item = new serviceItems();
                        item.ItemNumber = int.Parse(parts[0]);
                        item.Item = parts[1];
                        item.Quantity = int.Parse(parts[2]);
                        item.Labor = double.Parse(parts[3], CultureInfo.InvariantCulture);
                        item.Materials = double.Parse(parts[4], CultureInfo.InvariantCulture);
                        item.MarkUp = double.Parse(parts[5], CultureInfo.InvariantCulture);
                        item.Total = double.Parse(parts[6], CultureInfo.InvariantCulture);
                        item.Taxable = parts[7];
                        items.Add(item);
                    }
                    new updateServiceItems(items);
                    Console.WriteLine("{0} items saved", items.Count);
                    break;
                case "delete":
                    new deleteClient(int.Parse(args[1]));
                    // A database error surfaces as SqlCeException from the constructor, so this
                    // line prints only once the delete has run.
                    Console.WriteLine("client {0} deleted", args[1]);
                    break;
                default:
                    Console.WriteLine(Words);
                    break;
            }
        }
    }
}
