/*
 * Vehicle save record: ID, bought flag, and the four upgrade counts that Shop.CanUpgrade reads
 * from a Vehicle.
 */
using FreakData;

public class SerializableVehicle
{
    public Enums.Vehicle ID { get; set; }
    public bool Bought { get; set; }
   
    public int TopSpeedUpgrades { get; set; }
    public int TireUpgrades { get; set; }
    public int SuspensionUpgrades { get; set; }
    public int SpinUpgrades { get; set; }    
}
