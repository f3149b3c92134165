/*
 * A single-purchase shop item: MaxCount is 1 and Count is derived from Bought, so owning it always
 * means a count of 1.
 */
namespace FreakData {
    public class Ballon : FreakItem
    {
        private int _shots;
        public Ballon() : base()
        {
        }

        public override Enums.FreakItem ID
        {
            get
            {
                return Enums.FreakItem.ballon;
            }
        }

        public override int MaxCount
        {
            get
            {
                return 1;
            }
        }

        public override int Price
        {
            get
            {
                return 20;
            }
        }
        /// <summary>
        /// Only a getter is overridden; Bought true gives 1 and Bought false gives 0.
        /// </summary>
        public override int Count
        {
            get
            {
                if (Bought)
                    return 1;
                return 0;
            }
            
        }
        
    }
}
