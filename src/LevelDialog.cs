/*
 * Fills the level dialog each time it is enabled. It shows star sprites and challenge ticks from
 * the current checkpoint's objectives, the challenge texts, best time, checkpoint number and fuel
 * cost, and then a recommended vehicle for the current episode. OnEnable hides every star and tick
 * before it reads the objectives, so results from an earlier checkpoint never remain.
 * SetRecommendVehicle instantiates a model of the suggested vehicle under the dialog and picks
 * which of the buy, choose or chosen buttons to show. OnDisable destroys that model, so an enable
 * followed by a disable leaves no model behind.
 */
using UnityEngine;

using System.Collections.Generic;

public class LevelDialog : MonoBehaviour {

    public Sprite NoDamageIcon;
    public Sprite BallSackIcon;

    /// <summary>
    /// Indexed by the same numbers as PlayerProgression.Vehicles, because SetRecommendVehicle uses
    /// one index for both the data entry and the prefab.
    /// </summary>
    public GameObject[] Vehicles; // this is kept here so it can be instantiated in order to show the current vehicle progress and recommendation

    //real data
    private GameObject Vehicle;
    /// <summary>
    /// Index taken from EpisodeToRecommendVehiclesMap; it is passed as the parameter of the Buy or
    /// Choose button.
    /// </summary>
    private int vehicle_index;
    
    /// <summary>
    /// Maps each episode to one index into both PlayerProgression.Vehicles and Vehicles.
    /// </summary>
    private Dictionary<Enums.Episode, int> EpisodeToRecommendVehiclesMap = new Dictionary<Enums.Episode, int>()
    {
        {Enums.Episode.Hillbilly, 1 },
        {Enums.Episode.Ghetto, 6 },
        {Enums.Episode.Scifi,2},
        {Enums.Episode.Communism,3 },
        {Enums.Episode.Escobar, 4 },
        {Enums.Episode.NorvaVel, 7 },
    };

    public FreakData.Vehicle vehicleRecommend;

    void OnEnable(){

        // set default data
	    transform.FindChild("1st Star Sprite").GetComponent<SpriteRenderer>().enabled = false;
	    transform.FindChild("2nd Star Sprite").GetComponent<SpriteRenderer>().enabled = false;
	    transform.FindChild("3rd Star Sprite").GetComponent<SpriteRenderer>().enabled = false;
	    transform.FindChild("Challenge 1/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = false;
	    transform.FindChild("Challenge 2/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = false;
	    transform.FindChild("Challenge 3/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = false;

        int index = 0;
        //objective data
        foreach(Objective o in GameInfo.CurrentCheckpointData.Objectives)
        {
            // Stars and ticks depend on the objective's type, not its place in the list: Completed
            // lights slot 1 and FastTime lights slot 2. NoDamage and BallSack share slot 3, which
            // also takes that objective's icon.
            if(o is Completed)
            {
                if(o.Done)
                {
                    transform.FindChild("1st Star Sprite").GetComponent<SpriteRenderer>().enabled = true;
                    transform.FindChild("Challenge 1/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            else if (o is FastTime)
            {
                if (o.Done)
                {
                    transform.FindChild("2nd Star Sprite").GetComponent<SpriteRenderer>().enabled = true;
                    transform.FindChild("Challenge 2/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = true;
                }

                // The text is set whether or not the goal is done, showing the required time in
                // basic clock format followed by GameInfo.ExtraTimeText.
                transform.FindChild("Challenge 2/Challenge Text").GetComponent<Translatable>().SetText("Challenge.BeatTime", " " + BellariaUtils.GetClockFormat((o as FastTime).Requirement, Enums.ClockFormat.Basic)+GameInfo.ExtraTimeText);
                
            }
            else if (o is NoDamage)
            {
                if (o.Done)
                {
                    transform.FindChild("3rd Star Sprite").GetComponent<SpriteRenderer>().enabled = true;
                    transform.FindChild("Challenge 3/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = true;
                }
                string text= Translatable.GetTranslation("Challenge.NoDamage");
                transform.FindChild("Challenge 3/Challenge Text").GetComponent<Translatable>().SetText(text);
                transform.FindChild("Challenge 3/Challenge Icon").GetComponent<SpriteRenderer>().sprite= NoDamageIcon;
            }
            else if (o is BallSack)
            {
                if (o.Done)
                {
                    transform.FindChild("3rd Star Sprite").GetComponent<SpriteRenderer>().enabled = true;
                    transform.FindChild("Challenge 3/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = true;
                }
                // Requirement is cast to int so the sack count shows as a whole number, e.g. a
                // requirement of 3 fills the translation with 3.
                string text= Translatable.GetTranslation("Challenge.DeliverSacks_1", ((int)(o as BallSack).Requirement).ToString());
                transform.FindChild("Challenge 3/Challenge Text").GetComponent<Translatable>().SetText(text);
                transform.FindChild("Challenge 3/Challenge Icon").GetComponent<SpriteRenderer>().sprite = BallSackIcon;
            }
            index++;
        }

        GameObject buyCredits=transform.FindChild("Buy Credits Button").gameObject;
        GameObject buyItem = transform.FindChild("Buy Item Button").gameObject;
        GameObject playButton = transform.FindChild("Play Button").gameObject;

        GameObject bestTimeText= transform.FindChild("Best Time Text").gameObject;
        GameObject bestTime= transform.FindChild("Best Time").gameObject;
        GameObject chapterText=transform.FindChild("Number Text").gameObject;

        
        // A best time of 0 means no time is recorded, so both the label and the value are blanked
        // instead of showing a zeroed clock.
        if(GameInfo.CurrentCheckpointData.BestTime!=0)
        {
            bestTimeText.GetComponent<Translatable>().SetText("UI.BestTime", string.Empty);
            bestTime.GetComponent<TextMesh>().text = BellariaUtils.GetClockFormat(GameInfo.CurrentCheckpointData.BestTime,Enums.ClockFormat.WatchClock);
        }
        else
        {
            bestTimeText.GetComponent<Translatable>().SetText(string.Empty, string.Empty);
            bestTime.GetComponent<TextMesh>().text =string.Empty;
        }
        chapterText.GetComponent<TextMesh>().text = GameInfo.CurrentCheckpoint.ToString();

        GameObject costText = transform.FindChild("Play Button/Play Checkpoint Sprite/Fuel Cost Text").gameObject;
        GameObject costIcon = transform.FindChild("Play Button/Play Checkpoint Sprite/Fuel Icon").gameObject;

        // With unlimited fuel, the cost text and icon are hidden instead of showing a cost.
        if (!PlayerProgression.UnlimitedFuel)
            costText.GetComponent<TextMesh>().text = GameInfo.CurrentEpisodeData.FuelCost.ToString();
        else
        {
            costText.SetActive(false);
            costIcon.SetActive(false);
        }

        // Every opening starts with both buy buttons hidden and the play button shown.
        buyCredits.SetActive(false);
        buyItem.SetActive(false);
        playButton.SetActive(true);

        SetRecommendVehicle();
    }

    public void SetRecommendVehicle()
    {
        #region //recommend vehicles for episode
        // When the episode has no entry, TryGetValue leaves vehicle_index at 0, so the first
        // vehicle is recommended.
        EpisodeToRecommendVehiclesMap.TryGetValue(GameInfo.CurrentEpisodeData.Code, out vehicle_index);
        vehicleRecommend = PlayerProgression.Vehicles [vehicle_index];

        // Every call makes a new model, and only the latest one is held in Vehicle for OnDisable
        // to destroy. SetParent with false keeps the prefab's local values, and the position is
        // then zeroed so the model sits on vehicle_position.
        Vehicle = Instantiate (Vehicles [vehicle_index]) as GameObject;
        Vehicle.transform.SetParent (transform.FindChild("Tip_Car/vehicle_position"), false);
        Vehicle.transform.localPosition = Vector3.zero;

        string vehicle_name= vehicleRecommend.LanguageKey;
        transform.FindChild("Tip_Car/Name").GetComponent<Translatable>().SetText(vehicle_name,string.Empty);

        // related items for buy
        if (vehicleRecommend.Bought) {
            if ( GameInfo.CurrentVehicle == vehicleRecommend ) {
                transform.FindChild ("Tip_Car/Buy_button").gameObject.SetActive (false);
                transform.FindChild ("Tip_Car/Choose Button").gameObject.SetActive (false);
                transform.FindChild ("Tip_Car/Chosen Button").gameObject.SetActive (true);
            } else {
                transform.FindChild ("Tip_Car/Buy_button").gameObject.SetActive (false);
                transform.FindChild ("Tip_Car/Choose Button").gameObject.SetActive (true);
                transform.FindChild ("Tip_Car/Chosen Button").gameObject.SetActive (false);

                transform.FindChild ("Tip_Car/Choose Button").GetComponent<Button>().Parameter=vehicle_index;
            }
        } else {
            transform.FindChild ("Tip_Car/Buy_button").GetComponent<Button>().Parameter=vehicle_index;
            transform.FindChild ("Tip_Car/Buy_button/text").GetComponent<TextMesh> ().text = vehicleRecommend.BasePrice.ToString ();
            transform.FindChild ("Tip_Car/Buy_button").gameObject.SetActive (true);
            transform.FindChild ("Tip_Car/Choose Button").gameObject.SetActive (false);
            transform.FindChild ("Tip_Car/Chosen Button").gameObject.SetActive (false);
        }
        #endregion
    }

    /// <summary>
    /// Rebuilds the challenge 2 text the same way OnEnable does, from the first FastTime objective,
    /// so the shown time can follow changes to it or to ExtraTimeText without reopening the dialog.
    /// </summary>
    public void RefreshTimeText()
    {
		Objective fastTime = GameInfo.CurrentCheckpointData.Objectives.Find(x => x is FastTime);
		transform.FindChild("Challenge 2/Challenge Text").GetComponent<Translatable>().SetText("Challenge.BeatTime", " " + BellariaUtils.GetClockFormat((fastTime as FastTime).Requirement, Enums.ClockFormat.Basic)+GameInfo.ExtraTimeText);
    }

    /// <summary>
    /// Destroys the model at once so the next OnEnable does not place a second one under
    /// vehicle_position.
    /// </summary>
    void OnDisable(){
        if (Vehicle != null) {
            DestroyImmediate (Vehicle);
        }
    }
}
