/*
 * Stops the character panel from scrolling while the tutorial shows. On end, it marks the
 * character tutorial completed and lets the panel scroll again before handing off to the base
 * class.
 */
using UnityEngine;

public class TutorialCharacterManager : BaseTutorialManager <TutorialCharacterManager> {

    public override void ShowTutorial()
    {
        UIManagerMenu.instance.CharacterPanel.GetComponent<CharacterScroll>().scrollable = false;
        base.ShowTutorial();
    }

    public override void TutorialEnd()
    {
        PlayerProgression.CharacterTutorialCompleted = true;
        UIManagerMenu.instance.CharacterPanel.GetComponent<CharacterScroll>().scrollable = true;
        base.TutorialEnd();
    }
}
