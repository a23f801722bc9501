/*
 * Login reply carrying only the user id string.
 */
namespace DorsaRio.DTO
{
    public class LoginResponseDTO
    {
        public string UserID { get; set; }
    }
}
