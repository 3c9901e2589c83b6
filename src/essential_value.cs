/*
 * Bundles three values, an agentclub, a DBConnectV2 and a caller ID string, behind plain
 * properties that store and return whatever is assigned, with no checks or copying.
 */
namespace CC1
{
    class essential_value
    {
        private agentclub agentc;
        private DBConnectV2 dBC;
        string callerID;

        internal agentclub Agentc
        {
            get
            {
                return agentc;
            }

            set
            {
                agentc = value;
            }
        }

        internal DBConnectV2 DBC
        {
            get
            {
                return dBC;
            }

            set
            {
                dBC = value;
            }
        }

        public string CallerID
        {
            get
            {
                return callerID;
            }

            set
            {
                callerID = value;
            }
        }

        /// <summary>
        /// The constructor sets nothing, so all three properties read as null until a caller
        /// assigns them.
        /// </summary>
        public essential_value()
        {
        }
    }
}
