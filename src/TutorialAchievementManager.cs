/*
 * During the tutorial, disables the achievements container's collider and makes the reclaim button
 * unscrollable. When it ends, records completion and re-enables both before the base class
 * finishes. ShowTutorial must run before TutorialEnd, because it is what fills container.
 */
using UnityEngine;

public class TutorialAchievementManager : BaseTutorialManager <TutorialAchievementManager>{

    Transform container;

    public override void ShowTutorial()
    {
        
        container = UIManagerMenu.instance.StatsPanel.transform.FindChild("Achievements Container");
        container.GetComponent<BoxCollider2D>().enabled = false;
        container.FindChild("Achievements Holder/Achievement Item/Reclaim Button").GetComponent<Button>().Scrollable = false;
        base.ShowTutorial();
    }

    public override void TutorialEnd()
    {
        PlayerProgression.AchievementTutorialCompleted = true;
        container.GetComponent<BoxCollider2D>().enabled = true;
        container.FindChild("Achievements Holder/Achievement Item/Reclaim Button").GetComponent<Button>().Scrollable = true;
        base.TutorialEnd();
    }
}
