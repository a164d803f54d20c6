/*
 * Holds four strings for one buddy-approval record (IM, login name, request ID and description) as
 * plain get/set properties with no checks or events.
 */
using System;

namespace Pelralix.Chat
{
    public class BuddyApprove
    {
        private String im, loginname, requestID, description;
        public String IM { get { return im; } set { im = value; } }
        public String LoginName { get { return loginname; } set { loginname = value; } }
        public String RequestID { get { return requestID; } set { requestID = value; } }
        public String Description { get { return description; } set { description = value; } }

        public BuddyApprove()
        {
        }
    }
}
