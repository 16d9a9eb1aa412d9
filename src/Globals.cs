/*
 * Holds process-wide settings as static members: a MySQL connection, a Flow URL and content group,
 * and datafeed options. It persists them to a settings.ini file in the common application data
 * folder. Most values sit behind properties that each take one shared lock per get or set, while a
 * few are plain public fields. ReadPreferences loads the file into these members, or creates the
 * file from the current values when it is missing. WritePreferences saves every member under the
 * same sections and keys, so both methods must change together.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BLSoft;

namespace dummyReader
{
    public class Globals
    {
        /// <summary>
        /// One lock serves every locked property, so each single get or set is atomic. A sequence
        /// such as ReadPreferences still updates values one at a time, and another thread can see a
        /// mix of old and new settings.
        /// </summary>
        private static readonly object locker = new object();

        private static string _MySQLServer = "localhost";

        public static string MySQLServer
        {
            get
            {
                lock (locker) 
                {
                    return _MySQLServer;
                };
            }
            set 
            {
                lock (locker)
                {
                    _MySQLServer = value;
                };
            }
        }

        private static string _MySQLUserid = "Updater";

        public static string MySQLUserid
        {
            get
            {
                lock (locker)
                {
                    return _MySQLUserid;
                };
            }
            set
            {
                lock (locker)
                {
                    _MySQLUserid = value;
                };
            }
        }

        private static string _MySQLPassword = "<password>";

        public static string MySQLPassword
        {
            get
            {
                lock (locker)
                {
                    return _MySQLPassword;
                };
            }
            set
            {
                lock (locker)
                {
                    _MySQLPassword = value;
                };
            }
        }

        private static string _DatabaseName = "superticker";

        public static string DatabaseName
        {
            get
            {
                lock (locker)
                {
                    return _DatabaseName;
                };
            }
            set
            {
                lock (locker)
                {
                    _DatabaseName = value;
                };
            }
        }

        /// <summary>
        /// Initial values like this one are what WritePreferences saves on the first run, when no
        /// settings file exists yet.
        /// </summary>
        private static Int32 _MySQLPort = 3306;

        public static Int32 MySQLPort
        {
            get
            {
                lock (locker)
                {
                    return _MySQLPort;
                };
            }
            set
            {
                lock (locker)
                {
                    _MySQLPort = value;
                };
            }
        }
        
        private static String _MySQLParams = string.Empty;

        public static String MySQLParams
        {
            get
            {
                lock (locker)
                {
                    return _MySQLParams;
                };
            }
            set
            {
                lock (locker)
                {
                    _MySQLParams = value;
                };
            }
        }
        public static string flowURL = "localhost/chameleon";

        private static DateTime _electionDate = DateTime.Now;

        public static DateTime electionDate
        {
            get
            {
                lock (locker)
                {
                    return _electionDate;
                };
            }
            set
            {
                lock (locker)
                {
                    _electionDate = value;
                };
            }
        }

        public static string contentGroup = "Global";

        private static string _apikey = "";

        public static string apikey
        {
            get
            {
                lock (locker)
                {
                    return _apikey;
                };
            }
            set
            {
                lock (locker)
                {
                    _apikey = value;
                };
            }
        }

        public static Boolean enabled = true;
        public static int clockInterval = 2;

        /// <summary>
        /// CommonAppDataPath ends in a version folder, and taking Parent drops it, so every program
        /// version finds the same settings file. CreateDirectory makes sure the folder exists
        /// before any read or write.
        /// </summary>
        public static string dataDir = Directory.CreateDirectory(Application.CommonAppDataPath).Parent.FullName;

        /// <summary>
        /// Must stay declared after dataDir. Static initializers run in textual order, so otherwise
        /// dataDir would still be null here and the path would collapse to a bare backslash plus
        /// the file name.
        /// </summary>
        private static String settingsINI = dataDir + "\\settings.ini";

        public static void ReadPreferences()
        {
            // A missing file is created by writing the current values, so it then lists every key
            // ready for editing. Nothing is read from disk in that case.
            if (!File.Exists(settingsINI)) WritePreferences();
            else
            {
                IniFile myIni = new IniFile(settingsINI);

                // Each call passes the member's current value as the default argument, so a key
                // absent from the file leaves that setting as it was. Typed overloads handle the
                // int, bool and DateTime values below.
                MySQLServer = myIni.ReadValue("MySQL", "Server", MySQLServer);
                MySQLUserid = myIni.ReadValue("MySQL", "Userid", MySQLUserid);
                MySQLPassword = myIni.ReadValue("MySQL", "Password", MySQLPassword);
                MySQLPort = myIni.ReadValue("MySQL", "Port", MySQLPort);
                DatabaseName = myIni.ReadValue("MySQL", "Database", DatabaseName);
                MySQLParams = myIni.ReadValue("MySQL", "Params", MySQLParams);

                flowURL = myIni.ReadValue("Flow", "URL", flowURL);
                contentGroup = myIni.ReadValue("Flow", "Content Group", contentGroup);

                clockInterval = myIni.ReadValue("Datafeed", "Read Interval", clockInterval);
                enabled = myIni.ReadValue("Datafeed", "Enabled", enabled);
                apikey = myIni.ReadValue("Datafeed", "API Key", apikey);
                electionDate = myIni.ReadValue("Datafeed", "Election Date", electionDate);
            }
        }

        public static void WritePreferences()
        {
            // Section and key names here must match those in ReadPreferences exactly, or saved
            // values will not be read back.
            IniFile myIni = new IniFile(settingsINI);

            myIni.WriteValue("MySQL", "Server", MySQLServer);
            myIni.WriteValue("MySQL", "Userid", MySQLUserid);
            myIni.WriteValue("MySQL", "Password", MySQLPassword);
            myIni.WriteValue("MySQL", "Port", MySQLPort);
            myIni.WriteValue("MySQL", "Database", DatabaseName);
            myIni.WriteValue("MySQL", "Params", MySQLParams);

            myIni.WriteValue("Flow", "URL", flowURL);
            myIni.WriteValue("Flow", "Content Group", contentGroup);

            myIni.WriteValue("Datafeed", "Read Interval", clockInterval);
            myIni.WriteValue("Datafeed", "Enabled", enabled);
            myIni.WriteValue("Datafeed", "API Key", apikey);
            myIni.WriteValue("Datafeed", "Election Date", electionDate);
        }
    }
}
