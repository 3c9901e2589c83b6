/*
 * Maps rows of a MySQL database into objects and writes some of them back: agents, call logs,
 * customers, their phone numbers, cards, message templates, panel settings, groups and
 * permissions. It also checks logins and permissions. Every database method follows the same path:
 * OpenConnection on the one shared connection, run a single command or adapter fill, then
 * CloseConnection, mostly in a finally block. Calls therefore run one after another, and a method
 * that needs another lookup first (such as getBaseNumber) finishes that lookup before opening the
 * connection again. Dates are stored as Unix-second strings and converted on the way in and out by
 * the static converter helpers. Most readers swallow errors and return a default object or an
 * empty list, while most writers let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using MySQL;
using System.Windows.Forms;
using System.Data;

namespace CC1
{
    /// <summary>
    /// All state lives in one instance. Build it with the three-argument constructor before calling
    /// any database method, because only that path creates the connection.
    /// </summary>
    class DBConnectV2
    {
        /// <summary>
        /// The single connection shared by every query and write method. It is opened and closed
        /// around each operation, so it is not kept open between calls.
        /// </summary>
        private MySqlConnection connection;
        /// <summary>
        /// server, database, uid and password are copied in Initialize. They are used only to build
        /// the connection string.
        /// </summary>
        private string server;
        private string database;
        private string uid;
        private string password;

        /// <summary>
        /// The database name is fixed to "ipvoip". Only the server, user and password come from the
        /// caller.
        /// </summary>
        public DBConnectV2(string _server, string _uid, string _pwd)
        {
            Initialize(_server, "ipvoip", _uid, _pwd);
        }
        /// <summary>
        /// An instance built this way has a null connection. Only the static converters and
        /// CalculateMD5Hash can be used on it, because every database method reads
        /// connection.State.
        /// </summary>
        public DBConnectV2()
        {
        }
        //***********************converter********************

        public static string DateTimeToUnixTimestamp(DateTime _dateTime)
        {
            
            // ConvertTimeToUtc treats Local and Unspecified kinds as local time, and the epoch is
            // subtracted in UTC. For example, new DateTime(1970,1,2,0,0,0,DateTimeKind.Utc) gives
            // 86400. Fractional seconds survive in the double, so the text can look like
            // "86400.5".
            double unixTimestamp = (System.TimeZoneInfo.ConvertTimeToUtc(_dateTime) - new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
            // Invariant culture keeps '.' as the decimal separator whatever the regional settings
            // are. The stored text is then parsed back by UnixTimeStampToDateTime.
            return unixTimestamp.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Parses the text with the current culture, then delegates to the static overload, so the
        /// result is UTC seconds as text.
        /// </summary>
        private string DateTimeToUnixTimestamp(string _dateTime)
        {
            DateTime date = DateTime.Parse(_dateTime);
            return DateTimeToUnixTimestamp(date);
        }
        public static DateTime UnixTimeStampToDateTime(string _unixTimeStamp)
        {
            double seconds = Convert.ToDouble(_unixTimeStamp);

            // Unix timestamp is seconds past epoch
            System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            // Adds the seconds to the UTC epoch, then shifts into the machine's local zone. For
            // example, "0" becomes midnight 1970-01-01 UTC shown in local time. Because the kind
            // is Local, passing the result back to DateTimeToUnixTimestamp yields the same
            // seconds.
            dtDateTime = dtDateTime.AddSeconds(seconds).ToLocalTime();
            return dtDateTime;
        }

        /// <summary>
        /// Only builds the MySqlConnection and does not open it. Opening happens per operation in
        /// OpenConnection.
        /// </summary>
        private void Initialize(string _server, string _database, string _uid, string _pwd)
        {
            server = _server;
            database = _database;
            uid = _uid;
            password = _pwd;

            // Key/value pairs joined with ';'. CHARSET=utf8 makes the client exchange text with
            // the server as UTF-8.
            string connectionString;
            connectionString = "SERVER=" + server + ";" + "DATABASE=" +
            database + ";" + "Uid=" + uid + ";" + "Pwd=" + password + ";CHARSET=utf8;";

            connection = new MySqlConnection(connectionString);
        }

        //open connection to database
        private bool OpenConnection()
        {
            // Returns true whether the connection was just opened or was already open. A call made
            // while another operation holds it open reuses it without reopening.
            try
            {
                // Checks the state first so that Open is never called on an already open
                // connection.
                if (connection.State != System.Data.ConnectionState.Open)
                {
                    connection.Open();
                }
                return true;
            }
            catch (MySqlException ex)
            {
                //When handling errors, you can your application's response based 
                //on the error number.
                //The two most common error numbers when connecting are as follows:
                //0: Cannot connect to server.
                //1045: Invalid user name and/or password.
                switch (ex.Number)
                {
                    // Only error numbers 0, 1045 and 1042 show a message. Any other MySqlException
                    // returns false silently, and other exception types are not caught here.
                    case 0:
                        MessageBox.Show("Cannot connect to server.  Contact administrator");
                        break;
                    case 1045:
                        MessageBox.Show("Invalid username/password, please try again");
                        break;
                    case 1042:
                        MessageBox.Show("Unable to connect to any of the specified MySQL hosts.");
                        break;
                }

                // On false, every caller skips its command. Readers then return their freshly
                // built object or an empty list, writers do nothing, and set_customerclub returns
                // 0.
                return false;
            }
        }

        //Close connection
        private bool CloseConnection()
        {
            // Closing is skipped unless the state is Open, so calling this twice, or after a
            // failed open, is harmless.
            try
            {
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    connection.Close();
                }
                return true;
            }
            catch (MySqlException ex)
            {
                // A close failure is shown in a message box and reported as false. All callers
                // ignore the return value.
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        //select functions

        internal agentclub get_agentclub(int _id)
        {
            // Starts as a fresh agentclub. If the connection fails, no row matches, or an
            // exception is swallowed below, this object is returned as it stands.
            agentclub _agentclub = new agentclub();
            try
            {
                // The integer id is concatenated straight into the SQL text. Because it is an int,
                // it can only contribute digits and a minus sign.
                string query = "SELECT * FROM agentclub WHERE id=" + _id;

                //Open connection
                if (this.OpenConnection() == true)
                {
                    //Create Command
                    MySqlCommand cmd = new MySqlCommand(query, connection);
                    //Create a data reader and Execute the command
                    MySqlDataReader dataReader = cmd.ExecuteReader();

                    // Every matching row overwrites the same object, so with several rows the last
                    // one read wins. With zero rows the loop never runs and even Id stays unset.
                    while (dataReader.Read())
                    {
                        // Id comes from the parameter rather than the id column, and only once a
                        // row has actually been read.
                        _agentclub.Id = _id;
                        // Appending "" turns DBNull into an empty string, which makes int.Parse
                        // throw. The fields assigned before that point stay set, and the rest keep
                        // their defaults.
                        _agentclub.Usergroup = int.Parse(dataReader["userGroup"] + "");
                        _agentclub.Name = (dataReader["name"] + "");
                        _agentclub.Family = (dataReader["family"] + "");
                        _agentclub.User = (dataReader["user"] + "");
                        _agentclub.Pass = (dataReader["pass"] + "");
                        _agentclub.Number = int.Parse(dataReader["number"] + "");
                        _agentclub.Mail = (dataReader["mail"] + "");
                        
                    }
                    //close Data Reader
                    dataReader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                // Runs on success, on swallowed errors and on a failed open. When nothing was
                // opened, CloseConnection simply does nothing.
                this.CloseConnection();
            }
            return _agentclub;

        }

        /// <summary>
        /// Fill leaves the already open connection open, so CloseConnection in finally is what
        /// releases it. Only Rows[0] is mapped. Zero rows throw IndexOutOfRangeException, which is
        /// swallowed, and an empty calllogclub comes back.
        /// </summary>
        internal calllogclub get_calllogclub(int _customerNumber)
        {
            calllogclub _calllogclub = new calllogclub();
            try
            {
                string query = "SELECT * FROM calllogclub WHERE customerNumber=" + _customerNumber;
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    // Fields are filled in this order. If, say, customerID is NULL, Id and
                    // Customernumber are already set when int.Parse throws, and the rest stay
                    // default.
                    _calllogclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _calllogclub.Customernumber = (ds.Tables[0].Rows[0]["customerNumber"] + "");
                    _calllogclub.Customerid = int.Parse(ds.Tables[0].Rows[0]["customerID"] + "");
                    _calllogclub.Userid = int.Parse(ds.Tables[0].Rows[0]["userID"] + "");
                    // callDate holds Unix seconds as text and is converted to local time. A NULL
                    // value throws here and leaves Calltext unset.
                    _calllogclub.Calldate = UnixTimeStampToDateTime((ds.Tables[0].Rows[0]["callDate"] + ""));
                    _calllogclub.Calltext = (ds.Tables[0].Rows[0]["callText"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _calllogclub;
        }

        /// <summary>
        /// Same mapping as get_calllogclub, but filtered on customerID. There is no ORDER BY, so
        /// which matching row is Rows[0] is up to the server.
        /// </summary>
        internal calllogclub get_calllogclubCustomerID(int _customerID)
        {
            calllogclub _calllogclub = new calllogclub();
            try
            {
                string query = "SELECT * FROM calllogclub WHERE customerID=" + _customerID;
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _calllogclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _calllogclub.Customernumber = (ds.Tables[0].Rows[0]["customerNumber"] + "");
                    _calllogclub.Customerid = int.Parse(ds.Tables[0].Rows[0]["customerID"] + "");
                    _calllogclub.Userid = int.Parse(ds.Tables[0].Rows[0]["userID"] + "");
                    _calllogclub.Calldate = UnixTimeStampToDateTime((ds.Tables[0].Rows[0]["callDate"] + ""));
                    _calllogclub.Calltext = (ds.Tables[0].Rows[0]["callText"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _calllogclub;
        }

        /// <summary>
        /// Same mapping again, filtered on userID. As with the other two, only the first returned
        /// row is kept.
        /// </summary>
        internal calllogclub get_calllogclubUserID(int _userID)
        {
            calllogclub _calllogclub = new calllogclub();
            try
            {
                string query = "SELECT * FROM calllogclub WHERE userID=" + _userID;
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _calllogclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _calllogclub.Customernumber = (ds.Tables[0].Rows[0]["customerNumber"] + "");
                    _calllogclub.Customerid = int.Parse(ds.Tables[0].Rows[0]["customerID"] + "");
                    _calllogclub.Userid = int.Parse(ds.Tables[0].Rows[0]["userID"] + "");
                    _calllogclub.Calldate = UnixTimeStampToDateTime((ds.Tables[0].Rows[0]["callDate"] + ""));
                    _calllogclub.Calltext = (ds.Tables[0].Rows[0]["callText"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _calllogclub;
        }

        /// <summary>
        /// No WHERE clause: the first row of the whole table is read, as a single settings record.
        /// The port is parsed to int, so a non-numeric or NULL port stops the mapping there.
        /// </summary>
        internal clubdatabase get_clubdatabase()
        {
            clubdatabase _clubdatabase = new clubdatabase();
            try
            {
                string query = "SELECT * FROM clubdatabase";
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _clubdatabase.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _clubdatabase.Username = (ds.Tables[0].Rows[0]["username"] + "");
                    _clubdatabase.Password = (ds.Tables[0].Rows[0]["password"] + "");
                    _clubdatabase.Addr = (ds.Tables[0].Rows[0]["addr"] + "");
                    _clubdatabase.Port = int.Parse(ds.Tables[0].Rows[0]["port"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _clubdatabase;
        }

        /// <summary>
        /// Reads the first card row for a customer. Cash is kept as the column's text rather than
        /// parsed into a number.
        /// </summary>
        internal customercardclub get_customercardclub(int _customerID)
        {
            customercardclub _customercardclub = new customercardclub();
            try
            {
                string query = "SELECT * FROM customercardclub WHERE customerID=" + _customerID;
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _customercardclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _customercardclub.Customerid = int.Parse(ds.Tables[0].Rows[0]["customerID"] + "");
                    _customercardclub.Cardid = (ds.Tables[0].Rows[0]["cardID"] + "");
                    _customercardclub.Cash = (ds.Tables[0].Rows[0]["cash"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _customercardclub;
        }

        /// <summary>
        /// The mapping reads "customerid" although the SQL filters on customerID. A DataRow column
        /// lookup falls back to a case-insensitive match, so both resolve to the same column.
        /// </summary>
        internal customercardlogclub get_customercardlogclub(int _customerID)
        {
            customercardlogclub _customercardlogclub = new customercardlogclub();
            try
            {
                string query = "SELECT * FROM customercardlogclub WHERE customerID=" + _customerID;
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _customercardlogclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _customercardlogclub.Customerid = int.Parse(ds.Tables[0].Rows[0]["customerid"] + "");
                    _customercardlogclub.Amount = int.Parse(ds.Tables[0].Rows[0]["amount"] + "");
                    _customercardlogclub.Type = int.Parse(ds.Tables[0].Rows[0]["type"] + "");
                    // useDate is Unix seconds as text, like the other date columns. It is
                    // converted to local time.
                    _customercardlogclub.Usedate = UnixTimeStampToDateTime(ds.Tables[0].Rows[0]["useDate"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _customercardlogclub;
        }

        /// <summary>
        /// Looks a customer up by primary key. Both dates are Unix-second strings, and if either is
        /// NULL the conversion throws, leaving Mail and any later fields unset.
        /// </summary>
        internal customerclub get_customerclub(int _id)
        {
            customerclub _customerclub = new customerclub();
            try
            {
                string query = "SELECT * FROM customerclub WHERE id=" + _id;
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _customerclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _customerclub.Shenase = (ds.Tables[0].Rows[0]["shenase"] + "");
                    _customerclub.Firstname = (ds.Tables[0].Rows[0]["firstName"] + "");
                    _customerclub.Lastname = (ds.Tables[0].Rows[0]["lastName"] + "");
                    _customerclub.Membershipdate = UnixTimeStampToDateTime((ds.Tables[0].Rows[0]["membershipDate"] + ""));
                    _customerclub.Lastcalldate = UnixTimeStampToDateTime((ds.Tables[0].Rows[0]["lastCallDate"] + ""));
                    _customerclub.Mail = (ds.Tables[0].Rows[0]["mail"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _customerclub;
        }

        /// <summary>
        /// Returns the first phone-number row owned by the customer id. Customernumbers holds one
        /// number per row, as the text of the column.
        /// </summary>
        internal customernumberclub get_customernumberclubID(int _customerID)
        {
            customernumberclub _customernumberclub = new customernumberclub();
            try
            {
                string query = "SELECT * FROM customernumberclub WHERE customerID=" + _customerID;
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _customernumberclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _customernumberclub.Customerid = int.Parse(ds.Tables[0].Rows[0]["customerid"] + "");
                    _customernumberclub.Customernumbers = ds.Tables[0].Rows[0]["customernumbers"] + "";
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _customernumberclub;
        }
        /// <summary>
        /// Reverse of the lookup above: finds the row for an exact phone number, passed as a
        /// parameter. getBaseNumber builds on this to turn a phone number into a customer id.
        /// </summary>
        internal customernumberclub get_customernumberclubNumber(string _customerNumber)
        {
            customernumberclub _customernumberclub = new customernumberclub();
            try
            {
                string query = "SELECT * FROM customernumberclub WHERE customernumbers=@customernumbers";
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    da.SelectCommand.Parameters.AddWithValue("@customernumbers", _customerNumber);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _customernumberclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _customernumberclub.Customerid = int.Parse(ds.Tables[0].Rows[0]["customerid"] + "");
                    _customernumberclub.Customernumbers = ds.Tables[0].Rows[0]["customernumbers"] + "";
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _customernumberclub;
        }

        /// <summary>
        /// Only the first template row is returned. get_All_defaultsmstxtclub returns every row.
        /// </summary>
        internal defaultsmstxtclub get_defaultsmstxtclub()
        {
            defaultsmstxtclub _defaultSMSTXT = new defaultsmstxtclub();
            try
            {
                string query = "SELECT * FROM defaultsmstxtclub";
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _defaultSMSTXT.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _defaultSMSTXT.Caption = (ds.Tables[0].Rows[0]["caption"] + "");
                    _defaultSMSTXT.Text = (ds.Tables[0].Rows[0]["text"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _defaultSMSTXT;
        }

        /// <summary>
        /// The first row of the email settings table. Status is parsed to int, and smtpPort is kept
        /// as text.
        /// </summary>
        internal emailpanelclub get_emailpanelclub()
        {
            emailpanelclub _emailpanelclub = new emailpanelclub();
            try
            {
                string query = "SELECT * FROM emailpanelclub";
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _emailpanelclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _emailpanelclub.Uname = (ds.Tables[0].Rows[0]["uname"] + "");
                    _emailpanelclub.Passwd = (ds.Tables[0].Rows[0]["passwd"] + "");
                    _emailpanelclub.Smtpaddr = (ds.Tables[0].Rows[0]["smtpAddr"] + "");
                    _emailpanelclub.Smtpport = (ds.Tables[0].Rows[0]["smtpPort"] + "");
                    _emailpanelclub.Status = int.Parse(ds.Tables[0].Rows[0]["status"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _emailpanelclub;
        }

        /// <summary>
        /// Reads a groupsclub row by id despite sharing its name with the parameterless method.
        /// Overload resolution picks between them: no argument returns emailpanelclub, an int
        /// returns groupsclub.
        /// </summary>
        internal groupsclub get_emailpanelclub(int _id)
        {
            groupsclub _groupsclub = new groupsclub();
            try
            {
                string query = "SELECT * FROM groupsclub where id =" + _id;
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _groupsclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _groupsclub.Title = (ds.Tables[0].Rows[0]["title"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _groupsclub;
        }

        /// <summary>
        /// Looks a permission row up by id. get_permissionclub(string) does the same by menu title
        /// and returns only the Id.
        /// </summary>
        internal permissionclub get_permissionclub(int _id)
        {
            permissionclub _permissionclub = new permissionclub();
            try
            {
                string query = "SELECT * FROM permissionclub where id =" + _id;
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _permissionclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _permissionclub.Menu = (ds.Tables[0].Rows[0]["menu"] + "");
                    _permissionclub.Action = (ds.Tables[0].Rows[0]["action"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _permissionclub;
        }

        /// <summary>
        /// Maps one setpermclub row, which links a userGroup to an actionID with a status. All four
        /// columns are parsed as integers.
        /// </summary>
        internal setpermclub get_setpermclub(int _id)
        {
            setpermclub _setpermclub = new setpermclub();
            try
            {
                string query = "SELECT * FROM setpermclub where id =" + _id;
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _setpermclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _setpermclub.Usergroup = int.Parse(ds.Tables[0].Rows[0]["userGroup"] + "");
                    _setpermclub.Actionid = int.Parse(ds.Tables[0].Rows[0]["actionID"] + "");
                    _setpermclub.Status = int.Parse(ds.Tables[0].Rows[0]["status"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _setpermclub;
        }

        /// <summary>
        /// The first row of the SMS settings table. Requestnum stays text, and Issimplesms and
        /// Status are parsed to int.
        /// </summary>
        internal smspanelclub get_smspanelclub()
        {
            smspanelclub _smspanelclub = new smspanelclub();
            try
            {
                string query = "SELECT * FROM smspanelclub";
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _smspanelclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _smspanelclub.Username = (ds.Tables[0].Rows[0]["userName"] + "");
                    _smspanelclub.Pass = (ds.Tables[0].Rows[0]["pass"] + "");
                    _smspanelclub.Requestnum = (ds.Tables[0].Rows[0]["requestNum"] + "");
                    _smspanelclub.Issimplesms = int.Parse(ds.Tables[0].Rows[0]["isSimpleSMS"] + "");
                    _smspanelclub.Status = int.Parse(ds.Tables[0].Rows[0]["status"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _smspanelclub;
        }

        //set functions

        internal void set_calllogclub(calllogclub cl)
        {

            // Inserts one call log row. There is no catch here, so a failing insert throws to the
            // caller after finally has closed the connection. A failed open does nothing, and the
            // caller is not told.
            string query = "INSERT INTO calllogclub (customernumber,customerid,userid,calldate,calltext) " +
                           "VALUES(@customernumber,@customerid,@userid,@calldate,@calltext)";

            //open connection
            if (this.OpenConnection() == true)
            {
                //create command and assign the query and connection from the constructor
                MySqlCommand cmd = new MySqlCommand(query, connection);
                // Named parameters carry the values separately from the SQL text. The parameter
                // names match the placeholders in the query above.
                cmd.Parameters.AddWithValue("@customernumber", cl.Customernumber);
                cmd.Parameters.AddWithValue("@customerid", cl.Customerid);
                cmd.Parameters.AddWithValue("@userid", cl.Userid);
                // The DateTime is stored as Unix-second text, which is the form the readers
                // convert back with UnixTimeStampToDateTime.
                cmd.Parameters.AddWithValue("@calldate", DateTimeToUnixTimestamp(cl.Calldate));
                cmd.Parameters.AddWithValue("@calltext", cl.Calltext);

                //Execute command
                try
                {
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    //close connection
                    this.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Inserts a customer and returns the auto-increment id of the new row. It returns 0 when
        /// the connection could not be opened.
        /// </summary>
        internal long set_customerclub(customerclub cc)
        {
            long getlastid = 0;
            string query = "INSERT INTO customerclub (shenase,firstname,lastname,membershipdate,lastcalldate,mail) " +
                           "VALUES(@shenase,@firstname,@lastname,@membershipdate,@lastcalldate,@mail);";

            //open connection
            if (this.OpenConnection() == true)
            {
                //create command and assign the query and connection from the constructor
                MySqlCommand cmd = new MySqlCommand(query, connection);
                cmd.Parameters.AddWithValue("@shenase", cc.Shenase);
                cmd.Parameters.AddWithValue("@firstname", cc.Firstname);
                cmd.Parameters.AddWithValue("@lastname", cc.Lastname);
                cmd.Parameters.AddWithValue("@membershipdate", DateTimeToUnixTimestamp(cc.Membershipdate));
                cmd.Parameters.AddWithValue("@lastcalldate", DateTimeToUnixTimestamp(cc.Lastcalldate));
                cmd.Parameters.AddWithValue("@mail", cc.Mail);
                //Execute command
                try
                {
                    cmd.ExecuteNonQuery();
                    // LastInsertedId is read from this same command right after execution, so it
                    // is the id generated by this insert.
                    getlastid = cmd.LastInsertedId;
                }
                finally
                {
                    //close connection
                    this.CloseConnection();
                }
                
            }
            return getlastid;
        }

        /// <summary>
        /// Inserts a card row for a customer. Cash is passed as whatever value the object holds,
        /// and errors propagate to the caller like the other set methods.
        /// </summary>
        internal void set_customercardclub(customercardclub ccc)
        {
            string query = "INSERT INTO customercardclub (customerid,cardid,cash) " +
                           "VALUES(@customerid,@cardid,@cash)";
            //open connection
            if (this.OpenConnection() == true)
            {
                //create command and assign the query and connection from the constructor
                MySqlCommand cmd = new MySqlCommand(query, connection);
                cmd.Parameters.AddWithValue("@customerid", ccc.Customerid);
                cmd.Parameters.AddWithValue("@cardid", ccc.Cardid);
                cmd.Parameters.AddWithValue("@cash", ccc.Cash);

                //Execute command
                try
                {
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    //close connection
                    this.CloseConnection();
                }
            }
            
        }

        /// <summary>
        /// Inserts one card usage entry. The date is stored as Unix seconds, like every other date
        /// column here.
        /// </summary>
        internal void set_customercardlogclub(customercardlogclub cclc)
        {
            string query = "INSERT INTO customercardlogclub (customerid,amount,type,usedate) " +
                           "VALUES(@customerid,@amount,@type,@usedate)";
            //open connection
            if (this.OpenConnection() == true)
            {
                //create command and assign the query and connection from the constructor
                MySqlCommand cmd = new MySqlCommand(query, connection);
                cmd.Parameters.AddWithValue("@customerid", cclc.Customerid);
                cmd.Parameters.AddWithValue("@amount", cclc.Amount);
                cmd.Parameters.AddWithValue("@type", cclc.Type);
                cmd.Parameters.AddWithValue("@usedate", DateTimeToUnixTimestamp(cclc.Usedate));

                //Execute command
                try
                {
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    //close connection
                    this.CloseConnection();
                }
            }
        }
        /// <summary>
        /// Hashes the UTF-8 bytes of the input and returns 32 lowercase hex characters.
        /// BitConverter writes pairs such as "0A-FF"; removing the dashes and lowering gives
        /// "0aff". Stored pass values must use that same form to compare equal.
        /// </summary>
        public string CalculateMD5Hash(string input)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(input);
            var md5 = System.Security.Cryptography.MD5.Create();
            byte[] hash = md5.ComputeHash(bytes);
            string ret = BitConverter.ToString(hash).Replace("-", "").ToLower();
            return ret;
        }
        /// <summary>
        /// Returns the agent's id when the MD5 of the given password equals the stored pass of the
        /// first row whose user matches, and -1 otherwise.
        /// </summary>
        internal int isUserCorrect(string _uname, string _passwd)
        {
            agentclub _agentclub = new agentclub();
            // The plain password is replaced by its hash before any query, so only the hash is
            // compared.
            _passwd = CalculateMD5Hash(_passwd);
            try
            {
                string query = "SELECT * FROM agentclub WHERE user=@user;";
                

                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    da.SelectCommand.Parameters.AddWithValue("@user", _uname);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _agentclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _agentclub.Usergroup = int.Parse(ds.Tables[0].Rows[0]["userGroup"] + "");
                    _agentclub.Name = (ds.Tables[0].Rows[0]["name"] + "");
                    _agentclub.Family = (ds.Tables[0].Rows[0]["family"] + "");
                    _agentclub.User = (ds.Tables[0].Rows[0]["user"] + "");
                    _agentclub.Pass = (ds.Tables[0].Rows[0]["pass"] + "");
                    _agentclub.Number = int.Parse(ds.Tables[0].Rows[0]["number"] + "");
                    _agentclub.Mail = (ds.Tables[0].Rows[0]["mail"] + "");
                }
            }
            catch 
            {
                // No matching user makes Rows[0] throw, which lands here. The finally block still
                // closes the connection before -1 is returned.
                return -1;
            }
            finally
            {
                this.CloseConnection();
            }

            // This is an exact, case-sensitive string comparison, so the stored hash must be
            // lowercase hex to match CalculateMD5Hash.
            if (_agentclub.Pass == _passwd)
            {
                return _agentclub.Id;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Tells whether an exact phone number exists in customernumberclub. It returns false when
        /// the connection cannot be opened.
        /// </summary>
        internal bool CustomerExist(string _customernumbers)
        {
            // EXISTS yields 0 or 1, so result > 0 means at least one row matched.
            string query = "SELECT EXISTS(SELECT 1 FROM customernumberclub WHERE customernumbers=@customernumbers);";
            int result=-1;
            //Open connection
            if (this.OpenConnection() == true)
            {
                MySqlCommand myCommand = new MySqlCommand(query, connection);
                myCommand.Parameters.AddWithValue("@customernumbers", _customernumbers);
                // There is no try/finally here: if ExecuteScalar throws, the exception reaches the
                // caller before CloseConnection runs.
                result = int.Parse(myCommand.ExecuteScalar() + "");
                this.CloseConnection();
                if (result>0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns every call log row whose customerNumber equals the given number exactly. A new
        /// object is built per row, so the list entries are distinct.
        /// </summary>
        private List<calllogclub> get_listcalllogclub(string _customernumbers)
        {
            List<calllogclub> _calllogclublist = new List<calllogclub>();
            calllogclub _calllogclub = new calllogclub();
            try
            {
                string query = "SELECT * FROM calllogclub where customerNumber =@customernumber;";

                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlCommand cmd = new MySqlCommand(query, connection);
                    cmd.Parameters.AddWithValue("@customernumber", _customernumbers);
                    MySqlDataReader dataReader = cmd.ExecuteReader();

                    while (dataReader.Read())
                    {
                        // A new instance is created for each row. Reusing one would make every
                        // list entry the same object holding the last row.
                        _calllogclub = new calllogclub();
                        _calllogclub.Calldate = UnixTimeStampToDateTime(dataReader["calldate"] + "");
                        _calllogclub.Calltext = (dataReader["calltext"] + "");
                        _calllogclub.Customerid = int.Parse(dataReader["customerid"] + "");
                        _calllogclub.Customernumber = (dataReader["customernumber"] + "");
                        _calllogclub.Id = int.Parse(dataReader["id"] + "");
                        _calllogclub.Userid = int.Parse(dataReader["userid"] + "");
                        _calllogclublist.Add(_calllogclub);
                    }

                    //close Data Reader
                    dataReader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _calllogclublist;
        }
        /// <summary>
        /// Maps a phone number to its owning customer id as text, through
        /// get_customernumberclubNumber. With no match, it returns whatever Customerid a fresh
        /// customernumberclub holds.
        /// </summary>
        internal string getBaseNumber(string phoneNumber)
        {
            return get_customernumberclubNumber(phoneNumber).Customerid.ToString();
        }
        internal calllogclub get_lastcalllogclub(string _customernumbers)
        {
            // getBaseNumber opens and closes the connection itself, and finishes before this
            // method opens it again.
            string _customerID = getBaseNumber(_customernumbers);
            List<calllogclub> _calllogclublist = new List<calllogclub>();
            try
            {
                // Newest first by calldate. Only element 0 of the filled list is returned.
                string query = "SELECT * FROM calllogclub where customerid ='" + _customerID + "' ORDER BY calldate DESC;";

                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlCommand cmd = new MySqlCommand(query, connection);
                    MySqlDataReader dataReader = cmd.ExecuteReader();

                    while (dataReader.Read())
                    {
                        calllogclub _calllogclub = new calllogclub();
                        _calllogclub.Calldate = UnixTimeStampToDateTime(dataReader["calldate"] + "");
                        _calllogclub.Calltext = (dataReader["calltext"] + "");
                        _calllogclub.Customerid = int.Parse(dataReader["customerid"] + "");
                        _calllogclub.Customernumber = (dataReader["customernumber"] + "");
                        _calllogclub.Id = int.Parse(dataReader["id"] + "");
                        _calllogclub.Userid = int.Parse(dataReader["userid"] + "");
                        _calllogclublist.Add(_calllogclub);
                    }

                    //close Data Reader
                    dataReader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            // The result is null when the customer has no calls, or when the query failed, so
            // callers must check for null.
            if (_calllogclublist.Count == 0)
                return null;
            else
                return _calllogclublist[0];
        }
        /// <summary>
        /// Returns all phone numbers stored for a customer id, one string per row. The list is
        /// empty on no rows or on error.
        /// </summary>
        internal List<string> get_listcustomernumberclub(string _customerID)
        {
            List<string> _customernumberclublist = new List<string>();
            try
            {
                string query = "SELECT * FROM customernumberclub where customerid =@customerid;";

                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlCommand cmd = new MySqlCommand(query, connection);
                    cmd.Parameters.AddWithValue("@customerid", _customerID);
                    MySqlDataReader dataReader = cmd.ExecuteReader();

                    while (dataReader.Read())
                    {
                        _customernumberclublist.Add(dataReader["customernumbers"] + "");
                    }

                    //close Data Reader
                    dataReader.Close();
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _customernumberclublist;
        }

        /// <summary>
        /// Resolves the caller's number to its customer id, then lists every call of that customer
        /// across all of its numbers, in the order the server returns them.
        /// </summary>
        internal List<CallDetails> getAllCallDetail(string _callerID)
        {
            string _customerID = getBaseNumber(_callerID);
            List<CallDetails> callDetailList = new List<CallDetails>();

            try
            {
                string query = "SELECT * FROM calllogclub where customerid ='" + _customerID + "';";

                if (this.OpenConnection() == true)
                {
                    MySqlCommand cmd = new MySqlCommand(query, connection);

                    MySqlDataReader dataReader = cmd.ExecuteReader();
                    while (dataReader.Read())
                    {
                        CallDetails callDetail = new CallDetails();
                        // AgentNumber receives the userid column as text, and CallerIdNumber
                        // receives the number that was logged for that call.
                        callDetail.AgentNumber = dataReader["userid"] + "";
                        callDetail.CallDateTime = UnixTimeStampToDateTime(dataReader["calldate"] + "");
                        callDetail.CallDetail = dataReader["calltext"] + "";
                        callDetail.CallerIdNumber = dataReader["customernumber"] + "";
                        callDetailList.Add(callDetail);
                    }

                    //close Data Reader
                    dataReader.Close();

                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();


            }
            return callDetailList;

        }

        /// <summary>
        /// Deletes the row that pairs this customer id with this number. In MySQL, &amp;&amp; means
        /// AND, so both values must match.
        /// </summary>
        internal void remove_customernumberclub(string _phoneNumber, string _id_custommer)
        {
            string query = "DELETE FROM customernumberclub WHERE customerid=@customerid && customernumbers=@customernumbers";

            //open connection
            if (this.OpenConnection() == true)
            {
                //create command and assign the query and connection from the constructor
                MySqlCommand cmd = new MySqlCommand(query, connection);
                cmd.Parameters.AddWithValue("@customerid", _id_custommer);
                cmd.Parameters.AddWithValue("@customernumbers", _phoneNumber);

                //Execute command
                try
                {
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    //close connection
                    this.CloseConnection();
                }
            }
        }
        /// <summary>
        /// Adds one phone number to a customer. Both values are bound as strings, and MySQL
        /// converts customerid to the column's type.
        /// </summary>
        internal void set_customernumberclub(string ID_customer, string _new_PhoneNumber)
        {
            string query = "INSERT INTO customernumberclub (customerid,customernumbers) " +
                           "VALUES(@customerid,@customernumbers)";

            //open connection
            if (this.OpenConnection() == true)
            {
                //create command and assign the query and connection from the constructor
                MySqlCommand cmd = new MySqlCommand(query, connection);
                cmd.Parameters.AddWithValue("@customerid", ID_customer);
                cmd.Parameters.AddWithValue("@customernumbers", _new_PhoneNumber);

                //Execute command
                try
                {
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    //close connection
                    this.CloseConnection();
                }
            }
        }
        /// <summary>
        /// searchType chooses the column: PRE, NAME or FAMILY match customerclub fields, and NUM
        /// searches phone numbers. Each query returns at most 50 rows.
        /// </summary>
        internal List<Custommer> Search(string searchText, string searchType)
        {
            List<Custommer> _Custommers = new List<Custommer>();
            try
            {
                // An unknown searchType leaves this empty. Executing an empty command throws, the
                // catch absorbs it, and an empty list is returned.
                string query="";
                switch (searchType)
                {

                    case "NUM":
                        // Returns before this method opens anything. finally still calls
                        // CloseConnection, which does nothing because SearchByNumber has already
                        // closed the connection.
                        return SearchByNumber(searchText);
                    case "PRE":
                        query = "SELECT * FROM customerclub WHERE shenase LIKE @search LIMIT 50";
                        break;
                    case "NAME":
                        query = "SELECT * FROM customerclub WHERE firstName LIKE @search LIMIT 50";
                        break;
                    case "FAMILY":
                        query = "SELECT * FROM customerclub WHERE lastName LIKE @search LIMIT 50";
                        break;

                }

                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlCommand cmd = new MySqlCommand(query, connection);
                    // The text is wrapped in % wildcards, so it matches anywhere in the field. For
                    // example, "ab" matches "cabin".
                    cmd.Parameters.AddWithValue("@search", "%" + searchText + "%");
                    MySqlDataReader dataReader = cmd.ExecuteReader();

                    while (dataReader.Read())
                    {
                        Custommer _c = new Custommer();
                        // A direct cast requires the driver to deliver id as Int32, otherwise it
                        // throws InvalidCastException. After the catch, the rows added so far are
                        // still returned.
                        _c.Id = (int)dataReader["id"];
                        _c.PrefixName = (dataReader["shenase"] + "");
                        _c.FirstName = (dataReader["firstname"] + "");
                        _c.LastName = (dataReader["lastname"] +"");
                        _Custommers.Add(_c);
                    }

                    //close Data Reader
                    dataReader.Close();

                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _Custommers;

        }

        /// <summary>
        /// Works in two phases. First it collects up to 50 customer ids whose numbers contain the
        /// text, then it loads each customer in a separate query.
        /// </summary>
        private List<Custommer> SearchByNumber(string searchText)
        {
            List<Custommer> _custommerlist = new List<Custommer>();
            string query = "SELECT * FROM customernumberclub WHERE customernumbers LIKE @search LIMIT 50";
            List<int> ids = new List<int>();
            //search id in customernumberclub that has
            try
            {
                if (this.OpenConnection() == true)
                {
                    MySqlCommand cmd = new MySqlCommand(query, connection);
                    cmd.Parameters.AddWithValue("@search", "%" + searchText + "%");
                    MySqlDataReader dataReader = cmd.ExecuteReader();

                    while (dataReader.Read())
                    {
                        // A customer with several matching numbers is added to ids once per
                        // number, so that customer appears that many times in the result.
                        int _id = int.Parse(dataReader["customerid"] + "");
                        ids.Add(_id);
                    }

                    //close Data Reader
                    dataReader.Close();

                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }

            //search information of customer 
            foreach (int _id in ids)
            {
                 // Each id gets its own open, query and close cycle. A failure on one id is
                 // swallowed, and the loop moves on to the next.
                 query = "SELECT * FROM customerclub WHERE id=" + _id;
                try
                {
                    if (this.OpenConnection() == true)
                    {
                        MySqlCommand cmd = new MySqlCommand(query, connection);
                        MySqlDataReader dataReader = cmd.ExecuteReader();


                        while (dataReader.Read())
                        {
                            Custommer _custommer = new Custommer();
                            _custommer.Id = (int)dataReader["id"];
                            _custommer.PrefixName = (dataReader["shenase"] + "");
                            _custommer.FirstName = (dataReader["firstname"] + "");
                            _custommer.LastName = (dataReader["lastname"] + "");
                            _custommerlist.Add(_custommer);
                        }

                        //close Data Reader
                        dataReader.Close();

                    }
                }
                catch
                {
                }
                finally
                {
                    this.CloseConnection();
                }
            }


            return _custommerlist;
        }

        /// <summary>
        /// Returns every template row in server order. A parse failure stops reading, and the rows
        /// gathered so far are returned.
        /// </summary>
        internal List<defaultsmstxtclub> get_All_defaultsmstxtclub()
        {
            List<defaultsmstxtclub> _defaultsmstxtclubList = new List<defaultsmstxtclub>();
            defaultsmstxtclub _defaultSMSTXT = new defaultsmstxtclub();
            try
            {
                string query = "SELECT * FROM defaultsmstxtclub";
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlCommand cmd = new MySqlCommand(query, connection);
                    MySqlDataReader dataReader = cmd.ExecuteReader();
                    

                    while (dataReader.Read())
                    {
                        // A fresh object for each row keeps the list entries from all pointing at
                        // one instance.
                        _defaultSMSTXT = new defaultsmstxtclub();
                        _defaultSMSTXT.Id = int.Parse(dataReader["id"] + "");
                        _defaultSMSTXT.Caption = (dataReader["caption"] + "");
                        _defaultSMSTXT.Text = (dataReader["text"] + "");
                        _defaultsmstxtclubList.Add(_defaultSMSTXT);
                    }


                    //close Data Reader
                    dataReader.Close();

                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }

            return _defaultsmstxtclubList;
        }

        /// <summary>
        /// Converts both fields to strings and delegates to the string overload, which performs the
        /// insert.
        /// </summary>
        internal void set_customernumberclub(customernumberclub cnc)
        {
            set_customernumberclub(cnc.Customerid.ToString(), cnc.Customernumbers.ToString());
        }

        /// <summary>
        /// Updates the customer row matched by id. membershipdate is not in the SET list, so it
        /// keeps its stored value.
        /// </summary>
        internal void update_customerclub(customerclub cc)
        {
            string query = "UPDATE customerclub SET shenase=@shenase, firstname=@firstname, lastname=@lastname, mail=@mail, lastcalldate=@lastcalldate WHERE id=@id";
               
 

            //open connection
            if (this.OpenConnection() == true)
            {
                //create command and assign the query and connection from the constructor
                MySqlCommand cmd = new MySqlCommand(query, connection);
                cmd.Parameters.AddWithValue("@shenase", cc.Shenase);
                cmd.Parameters.AddWithValue("@firstname", cc.Firstname);
                cmd.Parameters.AddWithValue("@lastname", cc.Lastname);
                cmd.Parameters.AddWithValue("@mail", cc.Mail);
                cmd.Parameters.AddWithValue("@lastcalldate", DateTimeToUnixTimestamp(cc.Lastcalldate));
                cmd.Parameters.AddWithValue("@id", cc.Id);
                //Execute command
                try
                {
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    //close connection
                    this.CloseConnection();
                }

            }

        }

        /// <summary>
        /// Returns the title of every customer group. set_customergclubid later turns such a title
        /// back into an id.
        /// </summary>
        internal List<string> get_All_CustomerGroups()
        { 
        
        List<string> _custommerGroups = new List<string>();
            
            try
            {
                string query = "SELECT * FROM customergroupclub";
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlCommand cmd = new MySqlCommand(query, connection);
                    MySqlDataReader dataReader = cmd.ExecuteReader();


                    while (dataReader.Read())
                    {
                        _custommerGroups.Add(dataReader["title"] + ""); 
                    }


                    //close Data Reader
                    dataReader.Close();

                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }

            return _custommerGroups;
        }

        /// <summary>
        /// Links a customer to a group given by title. The title is resolved first with its own
        /// connection cycle.
        /// </summary>
        internal void set_customergclubid(int id_custommer, string _name_group_custommer)
        {
            //take id of name of group
            int id_group_custommer = select_id_from_customergroupclub(_name_group_custommer);
            // An unknown title (or a lookup error) gives -1, and the method returns without
            // inserting anything.
            if (id_group_custommer == -1)
                return;
            // Both values are ints, so the concatenated text can only hold digits and a sign.
            // MySQL converts the quoted values to the column types.
            string query = "INSERT INTO customergclubid (groupcustomerid,customerid) " +
                           "VALUES('" + id_group_custommer + "','" + id_custommer + "')";

            //open connection
            if (this.OpenConnection() == true)
            {
                //create command and assign the query and connection from the constructor
                MySqlCommand cmd = new MySqlCommand(query, connection);

                //Execute command
                try
                {
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    //close connection
                    this.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Returns the id of the group with this exact title, or -1 if none is found. If several
        /// rows share the title, the last one read wins.
        /// </summary>
        private int select_id_from_customergroupclub(string _name_group_custommer)
        {
            int _idgroupcustommer = -1;
            string query = "SELECT * FROM customergroupclub WHERE title=@title;";
            try
            {
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlCommand cmd = new MySqlCommand(query, connection);
                    cmd.Parameters.AddWithValue("@title", _name_group_custommer);
                    MySqlDataReader dataReader = cmd.ExecuteReader();


                    while (dataReader.Read())
                    {
                        _idgroupcustommer = int.Parse(dataReader["id"]+"");
                    }


                    //close Data Reader
                    dataReader.Close();

                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _idgroupcustommer;
        }

        /// <summary>
        /// Returns true when any setpermclub row for the agent's usergroup has an actionid equal to
        /// the id of a fixed permission menu title. Otherwise it returns false, including on error.
        /// </summary>
        internal bool get_permissionSendSMS(agentclub _agentclub)
        {
            
            //take the id of SMS Question
            int id_sms = get_permissionclub("ارسال پیامک");
            //take the usergroup
            int usergroup = _agentclub.Usergroup;

            // usergroup is an int, so concatenating it adds only digits and a sign to the SQL.
            string query = "SELECT * FROM setpermclub where userGroup =" + usergroup;

            try
            {
                if (this.OpenConnection() == true)
                {
                    MySqlCommand cmd = new MySqlCommand(query, connection);
                    MySqlDataReader dataReader = cmd.ExecuteReader();

                    while (dataReader.Read())
                    {
                        int _actionid = int.Parse(dataReader["actionid"] + "");
                        // Returning from inside the loop skips dataReader.Close. finally still
                        // closes the connection, which also ends the reader.
                        if (_actionid == id_sms)
                            return true;
                    }
                    //close Data Reader
                    dataReader.Close();
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                this.CloseConnection();
            }
            return false;
            
        }
        /// <summary>
        /// Returns the id of the first permissionclub row whose menu equals the given title. If
        /// none is found, it returns whatever Id a fresh permissionclub holds.
        /// </summary>
        private int get_permissionclub(string _permName)
        {
            permissionclub _permissionclub = new permissionclub();
            try
            {
                string query = "SELECT * FROM permissionclub where menu =@menu;";
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    da.SelectCommand.Parameters.AddWithValue("@menu", _permName);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _permissionclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _permissionclub.Menu = (ds.Tables[0].Rows[0]["menu"] + "");
                    _permissionclub.Action = (ds.Tables[0].Rows[0]["action"] + "");
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            return _permissionclub.Id ;
        }

        /// <summary>
        /// Same check as get_permissionSendSMS, but for a different fixed menu title. It returns
        /// true on the first setpermclub row of the group that carries that action id.
        /// </summary>
        internal bool get_permissionListCustomer(agentclub _agentclub)
        {
            //take the id of  list of Custommer Question
            int id_listcustomer = get_permissionclub("لیست مشتریان");
            //take the usergroup
            int usergroup = _agentclub.Usergroup;

            string query = "SELECT * FROM setpermclub where userGroup =" + usergroup;

            try
            {
                if (this.OpenConnection() == true)
                {
                    MySqlCommand cmd = new MySqlCommand(query, connection);
                    MySqlDataReader dataReader = cmd.ExecuteReader();

                    while (dataReader.Read())
                    {
                        int _actionid = int.Parse(dataReader["actionid"] + "");
                        if (_actionid == id_listcustomer)
                            return true;
                    }
                    //close Data Reader
                    dataReader.Close();
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                this.CloseConnection();
            }
            return false;

        }
        /// <summary>
        /// Matches on the last 8 characters so that numbers stored with different prefixes still
        /// match. For example, "12345678901" becomes "%45678901" and matches any stored number
        /// ending in 45678901.
        /// </summary>
        internal bool CustomerExist8number(string _customernumbers)
        {
            // Inputs shorter than 8 characters are used as-is with no wildcard, so LIKE then acts
            // as an exact match.
            _customernumbers = _customernumbers.Length < 8 ? _customernumbers : "%" + _customernumbers.Substring(_customernumbers.Length - 8);
            string query = "SELECT EXISTS(SELECT 1 FROM customernumberclub WHERE customernumbers LIKE @customernumbers);";
            int result = -1;
            //Open connection
            if (this.OpenConnection() == true)
            {
                MySqlCommand myCommand = new MySqlCommand(query, connection);
                myCommand.Parameters.AddWithValue("@customernumbers", _customernumbers);
                // There is no try/finally here either: if ExecuteScalar throws, the exception
                // reaches the caller before CloseConnection runs.
                result = int.Parse(myCommand.ExecuteScalar() + "");
                this.CloseConnection();
                if (result > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Uses the same last-8-character suffix match as CustomerExist8number, and returns the
        /// full number as stored in the first matching row.
        /// </summary>
        internal string CustomerNewNumber(string _customernumbers)
        {
            _customernumbers = _customernumbers.Length < 8 ? _customernumbers : "%" + _customernumbers.Substring(_customernumbers.Length - 8);
            customernumberclub _customernumberclub = new customernumberclub();
            try
            {
                string query = "SELECT * FROM customernumberclub WHERE customernumbers LIKE @customernumbers";
                //Open connection
                if (this.OpenConnection() == true)
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(query, connection);
                    da.SelectCommand.Parameters.AddWithValue("@customernumbers", _customernumbers);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    _customernumberclub.Id = int.Parse(ds.Tables[0].Rows[0]["id"] + "");
                    _customernumberclub.Customerid = int.Parse(ds.Tables[0].Rows[0]["customerid"] + "");
                    _customernumberclub.Customernumbers = ds.Tables[0].Rows[0]["customernumbers"] + "";
                }
            }
            catch
            {
            }
            finally
            {
                this.CloseConnection();
            }
            // With no match or an error, this is the Customernumbers of a fresh customernumberclub
            // rather than any stored value.
            return _customernumberclub.Customernumbers;
        }


    }
}
