/*
 * Runs Globals' load and save against the real settings.ini under Globals.dataDir, checking both
 * fields and exact file lines. The tests cover first-run writing, reloading each value type after
 * a save, and a hand-written file with odd spacing, case and bad values.
 */
using System;
using System.IO;
using dummyReader;
using Xunit;

namespace tests
{
    /// <summary>
    /// One class, since Globals is static state; each test starts with no settings.ini.
    /// </summary>
    public class GlobalsTests
    {
        private static readonly string settingsIni = Globals.dataDir + "\\settings.ini";

        public GlobalsTests()
        {
            // xUnit makes a new instance per test, so this runs before each test; File.Delete does
            // nothing when the file is absent.
            File.Delete(settingsIni);
        }

        [Fact]
        public void FirstRunWritesTheCurrentValues()
        {
            Globals.MySQLServer = "firsthost";
            Globals.MySQLPort = 3310;
            Globals.electionDate = new DateTime(2024, 11, 5, 20, 0, 0);

            Globals.ReadPreferences();

            // A missing file gets three sections in this fixed order, with the date stored as
            // yyyy-MM-dd HH:mm:ss.
            string[] expected =
            {
                "[MySQL]", "Server=firsthost", "Userid=" + Globals.MySQLUserid,
                "Password=" + Globals.MySQLPassword, "Port=3310", "Database=" + Globals.DatabaseName,
                "Params=" + Globals.MySQLParams, "[Flow]", "URL=" + Globals.flowURL,
                "Content Group=" + Globals.contentGroup, "[Datafeed]",
                "Read Interval=" + Globals.clockInterval, "Enabled=" + Globals.enabled,
                "API Key=" + Globals.apikey, "Election Date=2024-11-05 20:00:00",
            };
            Assert.Equal(expected, File.ReadAllLines(settingsIni));
        }

        [Fact]
        public void SaveThenLoadBringsBackEachType()
        {
            DateTime election = new DateTime(2026, 11, 3, 21, 30, 15);
            Globals.contentGroup = "Results";
            Globals.clockInterval = 7;
            Globals.enabled = false;
            // The saved text keeps whole seconds only, so the reload should drop these 400 ms.
            Globals.electionDate = election.AddMilliseconds(400);
            Globals.WritePreferences();

            Globals.contentGroup = "other";
            Globals.clockInterval = 1;
            Globals.enabled = true;
            Globals.electionDate = DateTime.MinValue;
            Globals.ReadPreferences();

            Assert.Equal("Results", Globals.contentGroup);
            Assert.Equal(7, Globals.clockInterval);
            Assert.False(Globals.enabled);
            Assert.Equal(election, Globals.electionDate);
        }

        [Fact]
        public void HandWrittenFileKeepsCurrentValuesForMissingOrUnreadableKeysAndItsComments()
        {
            // The padded, lower-case " [mysql] " and " server = dbhost " test trimmed, case-blind
            // names. Port=abc can't be read as a number, and Params splits only at its first '=',
            // so "SslMode=None;" survives whole.
            File.WriteAllLines(settingsIni, new[]
            {
                "; written by hand", " [mysql] ", " server = dbhost ", "Port=abc",
                "Params=SslMode=None;", "", "[Datafeed]", "Election Date=2024-11-05 20:00",
            });
            Globals.MySQLUserid = "kept";
            Globals.MySQLPort = 3311;

            Globals.ReadPreferences();
            Globals.WritePreferences();

            Assert.Equal("dbhost", Globals.MySQLServer);
            Assert.Equal("kept", Globals.MySQLUserid);
            Assert.Equal(3311, Globals.MySQLPort);
            Assert.Equal("SslMode=None;", Globals.MySQLParams);
            Assert.Equal(new DateTime(2024, 11, 5, 20, 0, 0), Globals.electionDate);
            string[] lines = File.ReadAllLines(settingsIni);
            Assert.Equal("; written by hand", lines[0]);
            // Index 3 is the old Port=abc line, replaced in place with the kept value.
            Assert.Equal("Port=3311", lines[3]);
        }
    }
}
