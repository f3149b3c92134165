/*
 * Turns screen touches into car control on each physics step, but only while the game is running,
 * unpaused and not dead. Each active touch is raycast through the GUI camera at 2D colliders; gas
 * and brake buttons shrink while pressed, and boost and spring fire their game events. The
 * combined gas and brake state becomes car.Direction.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour {
    public Car car;
    public Camera GUICamera;
    public GameObject GasSprite;
    public GameObject BrakeSprite;

    bool gasDown;
    Vector3 pressedScale = new Vector3(0.28f, 0.28f, 1);
    Vector3 normalScale = new Vector3(0.3f, 0.3f, 1);
    

    void Start()
    {
        if (car == null)
        {
            car = GameObject.FindGameObjectWithTag("Player").GetComponent<Car>();
        }
    }

    void FixedUpdate()
    {
        if (!GameManager.IsPaused && !GameManager.IsDead && GameManager.IsRunning)
        {
            Touch[] multiTouch = Input.touches;
            // Direction and both button scales reset every step, so lifting a finger returns them
            // to neutral without any separate release handling.
            car.Direction = 0;

            GasSprite.transform.localScale = normalScale;
            BrakeSprite.transform.localScale = normalScale;
            
            if (multiTouch.Length > 0)
            {
                bool gasTouched = false;
                bool brakeTouched = false;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    // Ended and Canceled touches are skipped, so a finger that lifts during this
                    // step does not count as a press.
                    if (Input.GetTouch(i).phase == TouchPhase.Began
                        || Input.GetTouch(i).phase == TouchPhase.Moved
                        || Input.GetTouch(i).phase == TouchPhase.Stationary)
                    {
                        // A zero-direction raycast returns the collider under the touch point;
                        // controls are matched by object name, so renaming the Break, Gas, Boost
                        // or Spring objects stops that control from responding.
                        RaycastHit2D hit = Physics2D.Raycast(GUICamera.ScreenToWorldPoint(multiTouch[i].position), Vector2.zero);
                        if (hit.collider != null)
                        {
                            if (hit.collider.name == "Break")
                            {
                                BrakeSprite.transform.localScale = pressedScale;
                                brakeTouched = true;
                            }

                            if (hit.collider.name == "Gas")
                            {
                                GasSprite.transform.localScale = pressedScale;

                                gasTouched = true;
                            }

                            if (hit.collider.name == "Boost")
                            {
                                // Boost and spring fire on every physics step the touch stays on
                                // them, not only on the step the touch begins.
                                GameEvents.instance.UseBoost();
                            }
                            if (hit.collider.name == "Spring")
                            {
                                GameEvents.instance.UseSpring();
                            }
                        }
                    }
                }
                // Gas and brake together while airborne give 2; brake alone, or brake with gas on
                // the ground, gives -1; gas alone gives 1; no button leaves 0.
                if (gasTouched && brakeTouched && CarInfo.isAir)
                {
                    car.Direction = 2;
                }
                else if (brakeTouched)
                {
                    car.Direction = -1;
                }
                else if (gasTouched)
                {
                    car.Direction = 1;
                }
            }
        }
    }
}
