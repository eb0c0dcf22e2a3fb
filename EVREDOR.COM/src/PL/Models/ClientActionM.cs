/*
 * A plain data record of one client action: who did it (client ID, name and contact details),
 * which action it was, and when it happened.
 */
using System;

namespace EVREDOR.COM.PL.Models
{
    public class ClientActionM
    {
        public int Id { get; set; }
        public string ClientUid { get; set; }
        public string ActionName { get; set; }
        public DateTime ActDateAndTime { get; set; }
        public string Email { get; set; }
        public string CompanyName { get; set; }
        public string Phone { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
