/*
 * Plays the end-of-level boss scene. When the front tire enters this trigger while the player is
 * alive, the level is finished, the vehicle is frozen and the camera moves to a fixed spot. The
 * episode's dialogue is then typed out one character at a time. Start picks the translated text by
 * episode, and the trigger handler starts a repeating WriteDialog call that reads and advances the
 * shared index.
 */
using UnityEngine;

public class BossZoneScript : MonoBehaviour {

    private UIManagerGame ui;
    private string dialogue;
    private int index = 0 ;

    private void Start() {
        this.ui = FindObjectOfType<UIManagerGame>();
        // Episodes 1 to 3 share the same key; any other episode value leaves dialogue unassigned.
        switch (GameInfo.CurrentEpisode) {
            case 1:
                this.dialogue = Translatable.GetTranslation("Dialogue.Hillbilly", false);
                break;
            case 2:
                this.dialogue = Translatable.GetTranslation("Dialogue.Hillbilly", false);
                break;
            case 3:
                this.dialogue = Translatable.GetTranslation("Dialogue.Hillbilly", false);
                break;
            case 4:
                this.dialogue = Translatable.GetTranslation("Dialogue.Communism", false);
                break;
            case 5:
                this.dialogue = Translatable.GetTranslation("Dialogue.Winter", false);
                break;
            case 6:
                this.dialogue = Translatable.GetTranslation("Dialogue.NorvaVel", false);
                break;
        }
        

    }

    void OnTriggerEnter2D(Collider2D other) {

        if (GameManager.IsDead == false) {

            if (other.CompareTag("front_tire")) {
                GameEvents.instance.FinishLevel(transform);

                // Every Rigidbody2D under the tire's parent is made kinematic, so the whole
                // vehicle stops reacting to physics.
                Rigidbody2D[] bodies = other.transform.parent.GetComponentsInChildren<Rigidbody2D>();
                foreach (Rigidbody2D body in bodies) {
                    body.isKinematic = true;
                }
                SmoothCamera2D.instance.SetTarget(GameObject.Find("Camera Position").transform);
                GameManager.IsPaused = true;

                GameSoundManager.instance.SetBossDialogueVolume();
                this.ui.DisableUI();
                // The first call comes after 0.5 s and then one every 0.1 s, so a 20-character
                // line is fully shown about 2.5 s after the trigger.
                InvokeRepeating("WriteDialog", 0.5f, 0.1f);
            }

        }
    }

    private void WriteDialog() {

        // index runs from 0 to Length inclusive, so the text grows from empty to complete; for
        // "Hi" the calls show "", "H" and "Hi", and the fourth call cancels the repeat.
        if (this.index <= this.dialogue.Length) {
            this.ui.SetDialogueText(this.dialogue.Substring(0, this.index));
            this.index++;
        } else {
            CancelInvoke();
        }
    }

}
