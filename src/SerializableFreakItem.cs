/*
 * Save record of a freak item's ID, count, bought and enabled flags.
 */
using FreakData;

public class SerializableFreakItem
{

    public Enums.FreakItem ID { get; set; }
    public int Count { get; set; }
    public bool Bought { get; set; }
    public bool Enabled { get; set; }

}
