/*
 * Steps through a list of tutorial objects one at a time, showing only the current one.
 * ShowTutorial must run first. ChangeState then hides the current slide and shows the next until
 * the list runs out, when TutorialEnd saves player data and destroys the manager. Slides marked
 * clickToNext also advance on a new touch in Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TutorialObject
{
    public GameObject tutorialObject;
    public bool clickToNext;
}

/// <summary>
/// T is the derived manager type, so each subclass gets its own static instance field.
/// </summary>
public class BaseTutorialManager<T> : MonoBehaviour where T : BaseTutorialManager<T>
{
    private static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }

    public List<TutorialObject> tutorialObjects;
    public bool isActiveTutorial = false;
    protected int currentTutorialIndex;

    public virtual void ShowTutorial()
    {
        isActiveTutorial = true;
        currentTutorialIndex = 0;
        // Expects at least one entry in tutorialObjects.
        tutorialObjects[currentTutorialIndex].tutorialObject.SetActive(true);
    }

    public virtual void ChangeState()
    {
        tutorialObjects[currentTutorialIndex].tutorialObject.SetActive(false);
        currentTutorialIndex++;

        if (currentTutorialIndex < tutorialObjects.Count) // Still slides to go to
        {
            tutorialObjects[currentTutorialIndex].tutorialObject.SetActive(true);
        }
        else // Tutorial ended
        {
            TutorialEnd();
        }
    }

    public virtual void TutorialEnd()
    {
        BellariaUtils.SavePlayerData();
        // Clearing the flag stops Update from indexing past the end, since the index now equals
        // the count.
        isActiveTutorial = false;
        DestroyObject(this.gameObject);
    }

    protected virtual void Update()
    {
        // Only once ShowTutorial has run.
        if (isActiveTutorial && tutorialObjects[currentTutorialIndex].clickToNext)
        {
            // A touch advances once, on the frame it begins.
            if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
            {
                ChangeState();
            }
        }
    }
}
