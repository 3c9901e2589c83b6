using System;

namespace MySQL
{
    /// <summary>
    /// One call of a customer's history: the agent, the time, the agent's text and the number
    /// that called.
    /// </summary>
    class CallDetails
    {
        public string AgentNumber { get; set; }
        public DateTime CallDateTime { get; set; }
        public string CallDetail { get; set; }
        public string CallerIdNumber { get; set; }
    }
}
