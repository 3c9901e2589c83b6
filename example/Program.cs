/*
 * Logs a call-centre agent in from the command line and shows what is known about one caller. The
 * six arguments are the server, database user, database password, agent user, agent password and
 * caller number. The connection, the agent and the caller go into an essential_value, and every
 * later lookup goes through its DBC. The program prints the agent's name and two permissions, then
 * the matched customer, the last call and the call history. It exits with 2 for a wrong argument
 * count, 1 for a failed login and 0 otherwise, including for an unknown caller.
 */
using System;
using System.Text;
using MySQL;

namespace CC1
{
    /// <summary>
    /// Does the part of CC1's caller: logs an agent in, fills the shared essential_value and looks
    /// up the number that is calling.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // Passing false leaves out the UTF-8 byte-order mark, so the output starts directly
            // with text such as the Persian names stored in the database.
            Console.OutputEncoding = new UTF8Encoding(false);
            if (args.Length != 6)
            {
                Console.WriteLine("usage: mono CC1.Example.exe server user password agent-user agent-password caller-number");
                return 2;
            }
            DBConnectV2 dbc = new DBConnectV2(args[0], args[1], args[2]);
            // -1 covers both an unknown user name and a wrong password.
            int agentId = dbc.isUserCorrect(args[3], args[4]);
            if (agentId == -1)
            {
                Console.WriteLine("Wrong agent user name or password.");
                return 1;
            }

            essential_value ev = new essential_value();
            ev.DBC = dbc;
            ev.Agentc = ev.DBC.get_agentclub(agentId);
            ev.CallerID = args[5];
            Console.WriteLine("Agent: " + ev.Agentc.Name + " " + ev.Agentc.Family);
            Console.WriteLine("May send SMS: " + ev.DBC.get_permissionSendSMS(ev.Agentc));
            Console.WriteLine("May see the customer list: " + ev.DBC.get_permissionListCustomer(ev.Agentc));

            string number = ev.CallerID;
            // The exact number is tried first and the last 8 digits second. For example,
            // "+989123456789" misses the exact match but finds the stored "09123456789", and
            // CustomerNewNumber turns it into that stored form before the lookups below.
            if (!ev.DBC.CustomerExist(number))
            {
                if (!ev.DBC.CustomerExist8number(number))
                {
                    Console.WriteLine("New caller: " + number);
                    return 0;
                }
                number = ev.DBC.CustomerNewNumber(number);
            }
            // getBaseNumber gives the customer id as a string, so it is parsed to an int for
            // get_customerclub.
            customerclub customer = ev.DBC.get_customerclub(int.Parse(ev.DBC.getBaseNumber(number)));
            Console.WriteLine("Customer " + customer.Id + ": " + customer.Shenase + " " + customer.Firstname + " " + customer.Lastname);
            calllogclub last = ev.DBC.get_lastcalllogclub(number);
            // A customer with no logged call gives null here.
            if (last != null)
                Console.WriteLine("Last call: " + last.Calldate + " " + last.Calltext);
            foreach (CallDetails call in ev.DBC.getAllCallDetail(number))
                Console.WriteLine("  " + call.CallDateTime + "  agent " + call.AgentNumber + "  " + call.CallerIdNumber + "  " + call.CallDetail);
            return 0;
        }
    }
}
