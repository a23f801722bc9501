/*
 * Declares an empty class with only a parameterless constructor and no members.
 */
namespace DorsaRio.Entity
{
    public class UserRecordRequestDTO
    {
        public UserRecordRequestDTO() { }
    }
}
