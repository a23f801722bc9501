/*
 * Control command whose constructor presets Type to SendUserDuress; it adds no fields.
 */
namespace DorsaRio.Entity
{
    public class IRApiControlActivityDuress : IRApiControlBase
    {
        public IRApiControlActivityDuress()
        {
            this.Type = IRApiActivityType.SendUserDuress;
        }
    }
}
