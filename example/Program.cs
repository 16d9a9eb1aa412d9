/*
 * Loads the shared static Globals settings, prints each on its own labelled console line, then
 * saves them. Printing must follow the read, or it shows only the values held before loading.
 */
using System;
using System.IO;
using dummyReader;

namespace example
{
    /// <summary>
    /// Loads settings.ini (writing it on first run), prints the settings and saves them back.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // With no settings.ini yet, this call writes one from the current values.
            Globals.ReadPreferences();

            Console.WriteLine("Settings file: " + Path.Combine(Globals.dataDir, "settings.ini"));
            Console.WriteLine("MySQL Server: " + Globals.MySQLServer);
            Console.WriteLine("MySQL Userid: " + Globals.MySQLUserid);
            Console.WriteLine("MySQL Password: " + Globals.MySQLPassword);
            Console.WriteLine("MySQL Port: " + Globals.MySQLPort);
            Console.WriteLine("MySQL Database: " + Globals.DatabaseName);
            Console.WriteLine("MySQL Params: " + Globals.MySQLParams);
            Console.WriteLine("Flow URL: " + Globals.flowURL);
            Console.WriteLine("Flow Content Group: " + Globals.contentGroup);
            Console.WriteLine("Datafeed Read Interval: " + Globals.clockInterval);
            Console.WriteLine("Datafeed Enabled: " + Globals.enabled);
            Console.WriteLine("Datafeed API Key: " + Globals.apikey);
            Console.WriteLine("Datafeed Election Date: " + Globals.electionDate);

            // A key missing or unreadable in the file is saved with the value Globals kept.
            Globals.WritePreferences();
        }
    }
}
