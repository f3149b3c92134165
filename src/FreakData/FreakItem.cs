/*
 * Abstract shop item: subclasses fix ID, Price and MaxCount, while Bought, Count and Enabled are
 * writable, and setting Buy sets both Bought and Enabled.
 */
using UnityEngine;

namespace FreakData
{
    public abstract class FreakItem
    {
        public abstract Enums.FreakItem ID { get; }
        public abstract int Price { get; }
        public abstract int MaxCount { get; }

        public virtual bool Bought { get; set; }
        public virtual int Count { get; set; }
        public virtual bool Enabled { get; set; }
        public virtual bool Buy { set { Bought = value; Enabled = value; } }
    }

}
