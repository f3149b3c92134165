/*
 * A stackable shop item whose count lives in _shots. The Count setter clamps negatives to 0, and
 * buying resets the stack to 3. The constructor marks it Bought and Enabled from the start.
 */
namespace FreakData {
    public class Boost : FreakItem
    {
        private int _shots;
        public Boost() : base()
        {
            Bought = true;
            Enabled = true;
        }

        public override Enums.FreakItem ID
        {
            get
            {
                return Enums.FreakItem.Boost;
            }
        }

        public override int MaxCount
        {
            get
            {
                return 99;
            }
        }

        public override int Price
        {
            get
            {
                return 10;
            }
        }

        public override int Count
        {
            get
            {
                return _shots;
            }
            set
            {
                // Only negatives are clamped: Count = -2 stores 0, and Count = 5 stores 5.
                if (value >= 0)
                {
                    _shots = value;
                }
                else
                {
                    _shots = 0;
                }
            }
        }

        public override bool Buy 
        {
            set
            {
                // The base handling runs first; then a true value sets Count to 3, replacing any
                // earlier count, so 7 becomes 3.
                base.Buy = value;
                if (value)
                    Count = 3;
            }
        }
        
    }
}
