/*
 * Keeps its GameObject alive across scene loads when it wakes in any scene other than GameScene.
 */
using UnityEngine;

public class CarDeliverer : MonoBehaviour
{

    void Awake()
    {
        if (Application.loadedLevelName != "GameScene")
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
