/*
 * Holds one connected client's callback channel, login key, role and credentials. It also records
 * when the entry was created so that its age can be measured.
 */
using System;

namespace WfDemo.Core
{
    public class OrderProcessClientEntry
    {
        public IOrderProcessCallback ClientChannel { get; set; }
        public Guid LoginKey { get; set; }
        public bool IsManager { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public DateTime TimeCreated { get; set; }
        /// <summary>
        /// Recomputed from local time on each read, so the value grows between calls; for example,
        /// an entry created 90 seconds ago returns 00:01:30.
        /// </summary>
        public TimeSpan TimeSinceCreated { get { return DateTime.Now - TimeCreated; } }

        public OrderProcessClientEntry(IOrderProcessCallback clientChannel, Guid loginKey, bool isManager, string username, string password)
        {
            this.ClientChannel = clientChannel;
            this.LoginKey = loginKey;
            this.IsManager = isManager;
            this.Username = username;
            this.Password = password;
            this.TimeCreated = DateTime.Now;
        }
    }
}
