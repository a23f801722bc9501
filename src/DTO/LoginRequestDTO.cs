/*
 * Login request body carrying a user name and a password as strings.
 */
namespace DorsaRio.DTO
{
    public class LoginRequestDTO
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
