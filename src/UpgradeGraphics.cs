/*
 * Swaps a vehicle's part sprites to match its upgrade levels and, for a bought vehicle, shows its
 * boost motors when boosting is enabled. UpdateParts finds child renderers by name under this
 * object, so those children must exist. SetUpgrades can also be called on its own to show or hide
 * the boost motors.
 */
using UnityEngine;
using static Enums;
using FreakData;

public class UpgradeGraphics : MonoBehaviour
{
    public Enums.Vehicle CarCode;

    /// <summary>
    /// Each array is indexed by an upgrade level minus one, so level 1 picks element 0; every level
    /// used must be between 1 and its array's length.
    /// </summary>
    public Sprite[] MotorSprites;
    public Sprite[] BodySprites;
    public Sprite[] SuspensionSprites;
    public Sprite[] TireSprites;


    //Updates now body parts
    public void UpdateParts(FreakData.Vehicle vehicle)
    {
        switch (vehicle.GetID())
        {
            // The Third vehicle has only a front suspension and a front wheel, so only four
            // renderers change; in both branches the whole swap is skipped when no motor sprites
            // are assigned.
            case Enums.Vehicle.Third:
                if (this.MotorSprites.Length != 0)
                { 
                    // Body art follows the spin upgrade level; there is no separate body level.
                    transform.FindChild("Body").GetComponent<SpriteRenderer>().sprite = BodySprites[vehicle.SpinUpgrades - 1];
                    transform.FindChild("Motor").GetComponent<SpriteRenderer>().sprite = MotorSprites[vehicle.TopSpeedUpgrades - 1];
                    transform.FindChild("Suspension Front").GetComponent<SpriteRenderer>().sprite = SuspensionSprites[vehicle.SuspensionUpgrades - 1];
                    transform.FindChild("Wheel Front").GetComponent<SpriteRenderer>().sprite = TireSprites[vehicle.TireUpgrades - 1];
                }
                break;

            default:
                if (this.MotorSprites.Length != 0)
                { 
                    transform.FindChild("Body").GetComponent<SpriteRenderer>().sprite = BodySprites[vehicle.SpinUpgrades - 1];
                    transform.FindChild("Motor").GetComponent<SpriteRenderer>().sprite = MotorSprites[vehicle.TopSpeedUpgrades - 1];
                    transform.FindChild("Suspension Front").GetComponent<SpriteRenderer>().sprite = SuspensionSprites[vehicle.SuspensionUpgrades - 1];
                    transform.FindChild("Suspension Back").GetComponent<SpriteRenderer>().sprite = SuspensionSprites[vehicle.SuspensionUpgrades - 1];
                    transform.FindChild("Wheel Front").GetComponent<SpriteRenderer>().sprite = TireSprites[vehicle.TireUpgrades - 1];
                    transform.FindChild("Wheel Back").GetComponent<SpriteRenderer>().sprite = TireSprites[vehicle.TireUpgrades - 1];
                    // The Fourth vehicle also has a middle wheel, which gets the same tire sprite
                    // as the front and back wheels.
                    if (vehicle.GetID() == Enums.Vehicle.Fourth)
                        transform.FindChild("Wheel Middle").GetComponent<SpriteRenderer>().sprite = TireSprites[vehicle.TireUpgrades - 1];
                }
                break;
        }

        if (vehicle.Bought)
            SetUpgrades();
    }

    public void SetUpgrades(bool visible = true)
    {
        if (GameInfo.BoostEnabled)
            transform.FindChild("Boost Motors").gameObject.SetActive(visible);
    }


}
