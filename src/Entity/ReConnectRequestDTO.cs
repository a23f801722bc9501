/*
 * Carries an IP address, user name and password as three string properties. The constructor sets
 * nothing, so each stays null until assigned.
 */
namespace DorsaRio.Entity
{
    public class ReConnectRequestDTO
    {
        private string ipAddress;
        private string userName;
        private string password;
        public ReConnectRequestDTO()
        {
        }
        public string IPAddress { get => ipAddress; set => ipAddress = value; }
        public string UserName { get => userName; set => userName = value; }
        public string Password { get => password; set => password = value; }
    }
}
