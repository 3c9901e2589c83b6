/*
 * Integration tests that run DBConnectV2 against a live MySQL database named ipvoip. The
 * connection settings come from environment variables, with local defaults. xUnit builds a new
 * instance for each test, so the constructor empties fourteen tables before every test.
 * permissionclub is not in that list: its rows must already exist and are looked up by menu text.
 * Fixture rows go in directly through Sql, while customers and their numbers are created through
 * DBConnectV2 itself via Customer. Each test then checks what the DBConnectV2 methods read back.
 */
using System;
using System.Linq;
using MySql.Data.MySqlClient;
using Xunit;

namespace CC1
{
    /// <summary>
    /// The jobs of DBConnectV2 against the real ipvoip database. Each test starts from empty tables;
    /// rows that no code of CC1 writes (agents, grants, settings, groups) are put in by the test.
    /// </summary>
    public class DBConnectV2Tests
    {
        static readonly string server = Environment.GetEnvironmentVariable("CC1_DB_SERVER") ?? "localhost";
        static readonly string user = Environment.GetEnvironmentVariable("CC1_DB_USER") ?? "cc1";
        static readonly string pass = Environment.GetEnvironmentVariable("CC1_DB_PASSWORD") ?? "cc1pass";
        /// <summary>
        /// Each test instance has its own DBConnectV2 using the same settings as Sql, so both see
        /// the same rows.
        /// </summary>
        readonly DBConnectV2 db = new DBConnectV2(server, user, pass);

        public DBConnectV2Tests()
        {
            // TRUNCATE also resets each table's auto-increment counter, so generated ids start
            // again from 1 in every test.
            foreach (string table in new[] { "agentclub", "setpermclub", "customerclub", "customernumberclub", "calllogclub",
                "customercardclub", "customercardlogclub", "customergroupclub", "customergclubid", "groupsclub",
                "clubdatabase", "emailpanelclub", "smspanelclub", "defaultsmstxtclub" })
                Sql("TRUNCATE TABLE " + table);
        }

        // Runs one statement on ipvoip beside DBConnectV2; values are @p0, @p1, ...
        static int Sql(string query, params object[] values)
        {
            // CHARSET=utf8mb4 lets the Persian values in these tests be stored and compared
            // without loss.
            using (var connection = new MySqlConnection("SERVER=" + server + ";DATABASE=ipvoip;Uid=" + user + ";Pwd=" + pass + ";CHARSET=utf8mb4;"))
            {
                connection.Open();
                // Appending SELECT LAST_INSERT_ID() lets one helper serve two purposes. For an
                // INSERT, the first result set is that SELECT, so the new row's id comes back. For
                // a SELECT query, the query's own first value comes back instead, as with the
                // COUNT(*) checks.
                var cmd = new MySqlCommand(query + "; SELECT LAST_INSERT_ID();", connection);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                // If a query finds no row, ExecuteScalar gives null, and Convert.ToInt32 turns
                // that into 0.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Creates a customer through set_customerclub and then adds each number under its id as a
        /// string. For example, Customer("", "سارا", "نوری", "09123456789", "201") stores one
        /// customer with two numbers.
        /// </summary>
        int Customer(string prefix, string first, string last, params string[] numbers)
        {
            int id = (int)db.set_customerclub(new customerclub { Shenase = prefix, Firstname = first, Lastname = last, Mail = "", Membershipdate = DateTime.Now });
            foreach (string number in numbers)
                db.set_customernumberclub(id.ToString(), number);
            return id;
        }

        [Fact]
        public void each_call_opens_and_closes_its_own_connection_to_ipvoip()
        {
            Sql("INSERT INTO customergroupclub (title) VALUES ('طلایی')");
            // The second call must return the same list as the first.
            Assert.Equal(new[] { "طلایی" }, db.get_All_CustomerGroups());
            Assert.Equal(new[] { "طلایی" }, db.get_All_CustomerGroups());
        }

        [Fact]
        public void login_gives_the_agent_id_only_for_the_right_password()
        {
            // The expected digest is 32 lower-case hex characters, the same form that the agent
            // rows store in pass.
            Assert.Equal("5eb65d433a752f20d1da4eb86c784c8a", db.CalculateMD5Hash("secret"));
            int id = Sql("INSERT INTO agentclub (userGroup,name,family,`user`,pass,number,mail) VALUES (3,'رضا','احمدی','reza',@p0,201,'r@club.ir')", db.CalculateMD5Hash("secret"));

            Assert.Equal(id, db.isUserCorrect("reza", "secret"));
            // The password comparison is case-sensitive, so "Secret" fails.
            Assert.Equal(-1, db.isUserCorrect("reza", "Secret"));
            Assert.Equal(-1, db.isUserCorrect("nobody", "secret"));
            // This hash is computed by MySQL's MD5 over a utf8mb4 string. The login only succeeds
            // if CalculateMD5Hash hashes the same UTF-8 bytes.
            int neda = Sql("INSERT INTO agentclub (userGroup,name,family,`user`,pass,number,mail) VALUES (3,'ندا','','neda',MD5(@p0),202,'')", "رمز");
            Assert.Equal(neda, db.isUserCorrect("neda", "رمز"));
            Assert.Equal(-1, db.isUserCorrect("neda", "راز"));
            agentclub agent = db.get_agentclub(id);
            Assert.Equal(new object[] { id, 3, "رضا", "احمدی", "reza", 201, "r@club.ir" },
                new object[] { agent.Id, agent.Usergroup, agent.Name, agent.Family, agent.User, agent.Number, agent.Mail });
        }

        [Fact]
        public void each_permission_is_granted_only_to_the_groups_that_hold_it()
        {
            // The ids are read from the existing permissionclub rows by their menu text. A missing
            // row would give 0.
            int sms = Sql("SELECT id FROM permissionclub WHERE menu='ارسال پیامک'");
            int list = Sql("SELECT id FROM permissionclub WHERE menu='لیست مشتریان'");
            // Group 1 holds only the SMS grant and group 2 holds only the customer-list grant,
            // both with status 1.
            int grant = Sql("INSERT INTO setpermclub (userGroup,actionID,status) VALUES (1,@p0,1)", sms);
            Sql("INSERT INTO setpermclub (userGroup,actionID,status) VALUES (2,@p0,1)", list);
            // The agents exist only in memory. Their Usergroup is the only field these permission
            // checks are given.
            var smsOnly = new agentclub { Usergroup = 1 };
            var listOnly = new agentclub { Usergroup = 2 };

            Assert.True(db.get_permissionSendSMS(smsOnly));
            Assert.False(db.get_permissionListCustomer(smsOnly));
            Assert.False(db.get_permissionSendSMS(listOnly));
            Assert.True(db.get_permissionListCustomer(listOnly));
            Assert.Equal("لیست مشتریان", db.get_permissionclub(list).Menu);
            Assert.Equal(sms, db.get_setpermclub(grant).Actionid);
        }

        [Fact]
        public void a_customer_is_stored_read_back_and_updated()
        {
            // The time is in whole seconds and Local, so it can match exactly after the
            // Unix-seconds round trip tested at the end.
            var joined = new DateTime(2024, 3, 20, 9, 15, 0, DateTimeKind.Local);
            var customer = new customerclub { Shenase = "آقای", Firstname = "علی", Lastname = "محمدی", Mail = "ali@club.ir", Membershipdate = joined, Lastcalldate = joined };
            customer.Id = (int)db.set_customerclub(customer);
            customer.Firstname = "علیرضا";
            customer.Mail = "alireza@club.ir";
            customer.Lastcalldate = joined.AddDays(2);
            // The update must carry the changed Firstname, Mail and Lastcalldate, while Shenase,
            // Lastname and Membershipdate stay as they were.
            db.update_customerclub(customer);

            customerclub read = db.get_customerclub(customer.Id);
            Assert.Equal(new object[] { "آقای", "علیرضا", "محمدی", "alireza@club.ir", joined, joined.AddDays(2) },
                new object[] { read.Shenase, read.Firstname, read.Lastname, read.Mail, read.Membershipdate, read.Lastcalldate });
        }

        [Fact]
        public void numbers_are_added_listed_found_and_removed()
        {
            int id = Customer("", "مریم", "کریمی", "09121110000");
            // The second number is added through the object overload, and it must list after the
            // first.
            db.set_customernumberclub(new customernumberclub { Customerid = id, Customernumbers = "02188880000" });

            Assert.Equal(new[] { "09121110000", "02188880000" }, db.get_listcustomernumberclub(id.ToString()));
            Assert.Equal(id, db.get_customernumberclubNumber("02188880000").Customerid);
            // Looking up by customer id gives the first stored number.
            Assert.Equal("09121110000", db.get_customernumberclubID(id).Customernumbers);
            Assert.Equal(id.ToString(), db.getBaseNumber("02188880000"));
            // The arguments are given in the order number, then customer id.
            db.remove_customernumberclub("09121110000", id.ToString());
            Assert.Equal(new[] { "02188880000" }, db.get_listcustomernumberclub(id.ToString()));
        }

        [Fact]
        public void a_caller_is_known_by_the_exact_number_or_its_last_8_digits()
        {
            Customer("", "سارا", "نوری", "09123456789", "201");

            Assert.True(db.CustomerExist("09123456789"));
            // The exact-match check fails on the international form.
            Assert.False(db.CustomerExist("+989123456789"));
            // Matching uses the last 8 digits, "23456789", which "09123456789" ends with.
            Assert.True(db.CustomerExist8number("+989123456789"));
            Assert.Equal("09123456789", db.CustomerNewNumber("+989123456789"));
            Assert.False(db.CustomerExist8number("09129999999"));
            // A caller shorter than 8 digits is not matched, even though the stored number ends
            // with "789".
            Assert.False(db.CustomerExist8number("789"));
            // Here the stored short number "201" is expected back unchanged.
            Assert.Equal("201", db.CustomerNewNumber("201"));
        }

        [Fact]
        public void the_newest_call_of_the_customer_comes_back_across_its_numbers()
        {
            int id = Customer("", "حسن", "رضایی", "09121112222", "2001");
            var day = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Local);
            // The rows are inserted out of time order. The newest, at 15:00, is the second row,
            // and it is logged under the customer's other number, "2001".
            db.set_calllogclub(new calllogclub { Customernumber = "09121112222", Customerid = id, Userid = 7, Calldate = day, Calltext = "اول" });
            db.set_calllogclub(new calllogclub { Customernumber = "2001", Customerid = id, Userid = 8, Calldate = day.AddHours(5), Calltext = "آخر" });
            db.set_calllogclub(new calllogclub { Customernumber = "09121112222", Customerid = id, Userid = 7, Calldate = day.AddHours(1), Calltext = "دوم" });

            // The lookup is by "09121112222", yet the newest call comes back from "2001", so the
            // search spans all of the customer's numbers.
            calllogclub last = db.get_lastcalllogclub("09121112222");
            Assert.Equal(new object[] { "آخر", "2001", 8, day.AddHours(5) }, new object[] { last.Calltext, last.Customernumber, last.Userid, last.Calldate });
            Assert.Null(db.get_lastcalllogclub("09990000000"));
            Assert.Equal("آخر", db.get_calllogclub(2001).Calltext);
            Assert.Equal(id, db.get_calllogclubCustomerID(id).Customerid);
            Assert.Equal("اول", db.get_calllogclubUserID(7).Calltext);
            // A lookup by "2001" returns the calls from both numbers, listed here in insertion
            // order rather than by time.
            Assert.Equal(new[] { "اول|7|09121112222", "آخر|8|2001", "دوم|7|09121112222" },
                db.getAllCallDetail("2001").Select(c => c.CallDetail + "|" + c.AgentNumber + "|" + c.CallerIdNumber));
        }

        [Fact]
        public void search_finds_customers_by_number_prefix_name_or_family()
        {
            int a = Customer("دکتر", "سارا", "نامی", "09131234567");
            // The second customer swaps the first and last names of the first customer, so NAME
            // and FAMILY must hit different customers.
            int b = Customer("مهندس", "نامی", "سارا", "09351112233");

            // "1234" is a substring of the first customer's number only.
            Assert.Equal(new[] { a }, db.Search("1234", "NUM").Select(c => c.Id));
            Assert.Equal(new[] { b }, db.Search("مهند", "PRE").Select(c => c.Id));
            Assert.Equal(new[] { a }, db.Search("سارا", "NAME").Select(c => c.Id));
            var family = db.Search("سارا", "FAMILY");
            Assert.Equal(new[] { b }, family.Select(c => c.Id));
            Assert.Equal("نامی", family[0].FirstName);
            // A mode other than the four above returns an empty list.
            Assert.Empty(db.Search("سارا", "MAIL"));
        }

        [Fact]
        public void a_customer_joins_a_group_by_its_title_and_an_unknown_title_adds_nothing()
        {
            // The group lives in customergroupclub, and set_customergclubid finds it by its title.
            int vip = Sql("INSERT INTO customergroupclub (title) VALUES ('ویژه')");
            int id = Customer("", "نادر", "صادقی");

            db.set_customergclubid(id, "ویژه");
            db.set_customergclubid(id, "ناشناخته");
            // The unknown title must add no row, leaving exactly one link.
            Assert.Equal(1, Sql("SELECT COUNT(*) FROM customergclubid"));
            Assert.Equal(1, Sql("SELECT COUNT(*) FROM customergclubid WHERE groupcustomerid=@p0 AND customerid=@p1", vip, id));
        }

        [Fact]
        public void card_and_balance_log_rows_store_and_read_back()
        {
            var used = new DateTime(2024, 6, 1, 18, 45, 30, DateTimeKind.Local);
            // No customer row with id 4 exists; these rows are only stored and read back by
            // Customerid.
            db.set_customercardclub(new customercardclub { Customerid = 4, Cardid = "6037-99", Cash = "150000" });
            // A negative Amount must survive the round trip.
            db.set_customercardlogclub(new customercardlogclub { Customerid = 4, Amount = -20000, Type = 2, Usedate = used });

            customercardclub card = db.get_customercardclub(4);
            customercardlogclub log = db.get_customercardlogclub(4);
            Assert.Equal(new object[] { 4, "6037-99", "150000" }, new object[] { card.Customerid, card.Cardid, card.Cash });
            Assert.Equal(new object[] { 4, -20000, 2, used }, new object[] { log.Customerid, log.Amount, log.Type, log.Usedate });
        }

        [Fact]
        public void panel_settings_read_from_their_tables()
        {
            Sql("INSERT INTO clubdatabase (username,password,addr,port) VALUES ('club','pw','localhost',3306)");
            // smtpPort is inserted as the string '587', which matches Smtpport being read back as
            // a string.
            Sql("INSERT INTO emailpanelclub (uname,passwd,smtpAddr,smtpPort,status) VALUES ('mailer','mpw','smtp.local','587',1)");
            int group = Sql("INSERT INTO groupsclub (title) VALUES ('پشتیبانی')");
            Sql("INSERT INTO smspanelclub (userName,pass,requestNum,isSimpleSMS,status) VALUES ('sms','spw','3000',1,0)");
            Sql("INSERT INTO defaultsmstxtclub (caption,text) VALUES ('خوش‌آمد','به باشگاه خوش آمدید'), ('تولد','تولدتان مبارک')");

            clubdatabase club = db.get_clubdatabase();
            emailpanelclub mail = db.get_emailpanelclub();
            smspanelclub sms = db.get_smspanelclub();
            Assert.Equal(new object[] { "club", "pw", "localhost", 3306 }, new object[] { club.Username, club.Password, club.Addr, club.Port });
            Assert.Equal(new object[] { "mailer", "mpw", "smtp.local", "587", 1 }, new object[] { mail.Uname, mail.Passwd, mail.Smtpaddr, mail.Smtpport, mail.Status });
            // The overload that takes an id returns the groupsclub row with that id.
            Assert.Equal("پشتیبانی", db.get_emailpanelclub(group).Title);
            Assert.Equal(new object[] { "sms", "spw", "3000", 1, 0 }, new object[] { sms.Username, sms.Pass, sms.Requestnum, sms.Issimplesms, sms.Status });
            // With two texts stored, the single-row read must return the first one inserted.
            Assert.Equal("به باشگاه خوش آمدید", db.get_defaultsmstxtclub().Text);
            Assert.Equal(new[] { "خوش‌آمد", "تولد" }, db.get_All_defaultsmstxtclub().Select(t => t.Caption));
        }

        [Fact]
        public void dates_are_unix_seconds_read_back_as_the_same_local_time()
        {
            var utc = new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc);
            // Midnight on 1970-01-02 in UTC is one day after the epoch, which is 86400 seconds.
            Assert.Equal("86400", DBConnectV2.DateTimeToUnixTimestamp(utc));
            Assert.Equal(utc.ToLocalTime(), DBConnectV2.UnixTimeStampToDateTime("86400"));
            // The value read back is converted to local time rather than left in UTC.
            Assert.Equal(DateTimeKind.Local, DBConnectV2.UnixTimeStampToDateTime("86400").Kind);
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // fa-IR does not use "." as its decimal separator, so expecting "86400.5" for the
            // extra 500 ms checks that the timestamp ignores the thread culture. The finally block
            // restores the original culture for whatever runs next on the thread.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
            try { Assert.Equal("86400.5", DBConnectV2.DateTimeToUnixTimestamp(utc.AddMilliseconds(500))); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
