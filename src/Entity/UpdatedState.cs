/*
 * Holds one state update: a string id, three integers (reporting id, state value, public state)
 * and two info strings. The constructor sets nothing, so the integers start at zero and the
 * strings at null. No property checks its value.
 */
namespace DorsaRio.Entity
{
    public class UpdatedState
    {
        private string id;
        private int reportingId;
        private int stateValue;
        private int publicState;
        private string info1;
        private string info2;
        public UpdatedState()
        {

        }

        public string Id { get => id; set => id = value; }
        public int ReportingId { get => reportingId; set => reportingId = value; }
        public int StateValue { get => stateValue; set => stateValue = value; }

        public int PublicState { get => publicState; set => publicState = value; }

        public string Info1 { get => info1; set => info1 = value; }

        public string Info2 { get => info2; set => info2 = value; }
    }
}
