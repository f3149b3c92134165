/*
 * Reskins the player car at scene start from the upgrade sprites held under the scene's "Car
 * Deliverer" object. Start copies sprites by child name onto the car's SpriteRenderers, picking
 * the name mapping from the current vehicle type, and hides the boost motors when boost is off.
 * Tutorial runs, scenes without the deliverer, and vehicle types outside the three branches keep
 * the car's default sprites.
 */
using UnityEngine;
using FreakData;

public class CarGraphics : MonoBehaviour {
    void Start() {
        // In the tutorial the car keeps its prefab sprites and boost motors, whatever the boost
        // setting.
        if (GameInfo.Tutorial)
            return;

        // GameObject.Find matches by name, so the deliverer must carry exactly this name; when it
        // is absent nothing below runs.
        GameObject carDeliverer = GameObject.Find("Car Deliverer");
        if (carDeliverer != null) {
            // The deliverer's first child must have children named "Wheel Front", "Suspension
            // Front", "Motor" and "Body", each with a SpriteRenderer.
            Transform UpgradeAssets = carDeliverer.transform.GetChild(0);

            // Disabling the motors here also keeps them out of the renderer searches below, since
            // GetComponentsInChildren without arguments skips inactive objects.
            if (!GameInfo.BoostEnabled)
                transform.FindChild("Body/Car Parts/Boost Motors").gameObject.SetActive(false);

            // Seven vehicle types share one mapping, in which the front, rear and middle tires all
            // take the single "Wheel Front" sprite.
            if (GameInfo.CurrentVehicle is FreakData.HillbillyCar ||
                GameInfo.CurrentVehicle is FreakData.GhettoCar || GameInfo.CurrentVehicle is FreakData.TankCar ||
                GameInfo.CurrentVehicle is FreakData.DiggerCar || GameInfo.CurrentVehicle is FreakData.BatManCar ||
                GameInfo.CurrentVehicle is FreakData.PandaCar || GameInfo.CurrentVehicle is FreakData.F1) {

                SpriteRenderer[] renderers = transform.GetComponentsInChildren<SpriteRenderer>();
                foreach (var renderer in renderers) {
                    // Renderers are matched by exact object name and any other name is left
                    // untouched; both suspension renderers take the "Suspension Front" sprite.
                    if (renderer.gameObject.name == "Front Tire" || renderer.gameObject.name == "Rear Tire" ||
                        renderer.gameObject.name ==
                        "Middle Tire")
                        renderer.sprite = UpgradeAssets.FindChild("Wheel Front").GetComponent<SpriteRenderer>().sprite;
                    else if (renderer.gameObject.name == "SuspensionF" || renderer.gameObject.name == "SuspensionR")
                        renderer.sprite = UpgradeAssets.FindChild("Suspension Front").GetComponent<SpriteRenderer>().
                            sprite;
                    else if (renderer.gameObject.name == "Motor")
                        renderer.sprite = UpgradeAssets.FindChild("Motor").GetComponent<SpriteRenderer>().sprite;
                    else if (renderer.gameObject.name == "Body")
                        renderer.sprite = UpgradeAssets.FindChild("Body").GetComponent<SpriteRenderer>().sprite;
                }
            }
            else if (GameInfo.CurrentVehicle is FreakData.ScifiCar) {
                // ScifiCar differs only in its wheel: the renderer named "Fake Wheel" takes the
                // wheel sprite in place of the tire names.
                SpriteRenderer[] renderers = transform.GetComponentsInChildren<SpriteRenderer>();
                foreach (var renderer in renderers) {
                    if (renderer.gameObject.name == "Fake Wheel")
                        renderer.sprite = UpgradeAssets.FindChild("Wheel Front").GetComponent<SpriteRenderer>().sprite;
                    else if (renderer.gameObject.name == "SuspensionF" || renderer.gameObject.name == "SuspensionR")
                        renderer.sprite = UpgradeAssets.FindChild("Suspension Front").GetComponent<SpriteRenderer>().
                            sprite;
                    else if (renderer.gameObject.name == "Motor")
                        renderer.sprite = UpgradeAssets.FindChild("Motor").GetComponent<SpriteRenderer>().sprite;
                    else if (renderer.gameObject.name == "Body")
                        renderer.sprite = UpgradeAssets.FindChild("Body").GetComponent<SpriteRenderer>().sprite;
                }
            }
            else if (GameInfo.CurrentVehicle is FreakData.EscobarCar) {
                // EscobarCar uses the same mapping as the seven-type branch above.
                SpriteRenderer[] renderers = transform.GetComponentsInChildren<SpriteRenderer>();
                foreach (var renderer in renderers) {
                    if (renderer.gameObject.name == "Front Tire" || renderer.gameObject.name == "Rear Tire" ||
                        renderer.gameObject.name ==
                        "Middle Tire")
                        renderer.sprite = UpgradeAssets.FindChild("Wheel Front").GetComponent<SpriteRenderer>().sprite;
                    else if (renderer.gameObject.name == "SuspensionF" || renderer.gameObject.name == "SuspensionR")
                        renderer.sprite = UpgradeAssets.FindChild("Suspension Front").GetComponent<SpriteRenderer>().
                            sprite;
                    else if (renderer.gameObject.name == "Motor")
                        renderer.sprite = UpgradeAssets.FindChild("Motor").GetComponent<SpriteRenderer>().sprite;
                    else if (renderer.gameObject.name == "Body")
                        renderer.sprite = UpgradeAssets.FindChild("Body").GetComponent<SpriteRenderer>().sprite;
                }
            }
        }
    }
}
