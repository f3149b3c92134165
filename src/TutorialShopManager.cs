/*
 * Runs the shop tutorial on top of the generic tutorial manager. ShowTutorial locks garage car
 * scrolling, the "Tab 3 Content" list and every button under its target, then starts the base
 * tutorial. At the sliderIndex step the list is unlocked and a finger animates upward until the
 * player drags far enough. TutorialEnd restores all scrolling and refreshes each shop item.
 */
using UnityEngine;

public class TutorialShopManager : BaseTutorialManager<TutorialShopManager>
{
    public Transform sliderFinger;
    public int sliderIndex = 7;
    VerticalScroll Tab3Content;
    Transform Target;
    Button[] buttons;

    public override void ShowTutorial()
    {
        UIManagerMenu.instance.GaragePanel.GetComponent<CarScroll>().scrollable = false;
        Tab3Content = UIManagerMenu.instance.TabContainer.transform.FindChild("Tab 3 Content").GetComponent<VerticalScroll>();
        Target = Tab3Content.Target;
        // Buttons are cached here so TutorialEnd re-enables exactly the ones locked now;
        // ShowTutorial must run before the other methods.
        buttons = new Button[Target.childCount];
        for (int i = 0; i < Target.childCount; i++)
        {
            var button = Target.GetChild(i).GetComponent<Button>();
            button.Scrollable = false;
            buttons[i] = button;
        }
        Tab3Content.scrollDisable = true;
        base.ShowTutorial();
    }

    public override void ChangeState()
    {
        base.ChangeState();
        // The base call advances currentTutorialIndex first, so this checks the step just entered.
        if (currentTutorialIndex == sliderIndex)
        {
            Tab3Content.scrollDisable = false;
        }
    }

    protected override void Update()
    {
        if (currentTutorialIndex == sliderIndex)
        {
            // Past 7.5 the list is locked again, snapped back to 7.5 and the tutorial moves on,
            // which also stops this branch.
            if (Target.localPosition.y > 7.5f)
            {
                Tab3Content.scrollDisable = true;
                Target.localPosition = new Vector2(Target.localPosition.x, 7.5f);
                ChangeState();
            }
            // The finger rises 0.05 per frame until y reaches 5, then jumps back to its start,
            // looping.
            if (sliderFinger.localPosition.y < 5)
            {
                sliderFinger.Translate(Vector3.up * 0.05f);
            }
            else
            {
                sliderFinger.localPosition = new Vector3(-1.4f, 0.3f, -0.1f);
            }
        }
    }

    public override void TutorialEnd()
    {
        PlayerProgression.ShopTutorialCompleted = true;
        UIManagerMenu.instance.GaragePanel.GetComponent<CarScroll>().scrollable = true;
        Tab3Content.scrollDisable = false;
        foreach (var button in buttons)
        {
            button.Scrollable = true;
            button.GetComponent<FreakShopItem>().Refresh();
        }
        base.TutorialEnd();
    }
}
