/*
 * User duress request. Its constructor passes the IRApiControlActivityDuress to the
 * ActivityRequestDTO base and adds no fields of its own.
 */
using DorsaRio.DTO.Base;
using DorsaRio.Entity;

namespace DorsaRio.DTO
{
    public class UserDuressActivityRequestDTO : ActivityRequestDTO
    {
        public UserDuressActivityRequestDTO() { }

        public UserDuressActivityRequestDTO(IRApiControlActivityDuress model)
        : base(model) { }
    }
}
