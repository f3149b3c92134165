/*
 * Save record of one character's ID, bought flag, level and experience.
 */
using FreakData;

public class SerializableCharater
{
    public Enums.Character ID { get; set; }
    public bool Bought { get; set; }
    public int CurrentLevel { get; set; }
    public int CurrentExp { get; set; }
}
