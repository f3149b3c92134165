/*
 * Initializes translations, then loads the scene whose build index is GameInfo.NextScene; isPro is
 * set to true just before the check, so Start always takes the asynchronous branch and waits on
 * the load inside its coroutine.
 */
using UnityEngine;
using System.Collections;

public class Preloader : MonoBehaviour {

    CurtainPanel curtain;
    GameObject instantiatedCurtain;

    bool isPro;
    AsyncOperation operation;

    IEnumerator Start()
    {
        Translatable.Init();

        isPro = true;
        if (isPro)
        {
            operation = Application.LoadLevelAsync((int)GameInfo.NextScene);
            yield return operation;
        }
        else
        {
            Application.LoadLevel((int)GameInfo.NextScene);
        }
    }

    void Update()
    {
    }
}
