/*
 * Handles a tappable menu sprite. Pressing shrinks its height to 80% and fades it, releasing
 * restores it, and a completed click is routed by the collider's tag to a handler on
 * MenuEvents.instance, followed by a click sound that the handler may change. Scrollable buttons
 * watch the drag and, past a small threshold, set the shared MenuEvents scrolling flag, which
 * turns the release into a scroll instead of a click. OnMouseDown records the drag start,
 * OnMouseUp snapshots whether scrolling began and then clears it, and OnMouseUpAsButton reads that
 * snapshot.
 */
using static Enums;
using UnityEngine;
using System;

[RequireComponent (typeof(BoxCollider2D))]
public class Button : MonoBehaviour {
	
	public GameObject ButtonSpriteObject;
	public bool Selected;
	public bool Scrollable;
	public ScrollDirection ScrollDirection;
	/// <summary>
	/// Integer argument passed to the handlers for the credits_button, event_tab, gift_Pack and
	/// event_content tags.
	/// </summary>
	public int Parameter;
	/// <summary>
	/// When false, pressing does not squash the sprite; Recolor likewise controls the fade on press
	/// and the white restore on release.
	/// </summary>
	public bool Rescale = true;
	public bool Recolor = true;
	
	private bool _disabled;
	private bool isDragging;
	private Vector3 originalSize, currentSize;
	private Vector2 originalPosition, newPosition;
	private GameObject pressedButton;
	private float distanceScrolled;
	private Vector2 dragStart;
	private bool scrolled;
	

	
	/// <summary>
	/// Setting Disabled also turns the BoxCollider2D off or on, so a disabled button receives no
	/// mouse events, and Update keeps its sprite faded while disabled.
	/// </summary>
	public bool Disabled {
		get{ return _disabled;}
		set{ 
			_disabled =  value;
			BoxCollider2D collider = this.gameObject.GetComponent<BoxCollider2D>();
			if(collider != null){
				collider.enabled = !value;
			}
		}
	}
	
	/// <summary>
	/// Set by other code before a press (AchievementItem does this for reclaim buttons) and
	/// forwarded to the use_gems_button and reclaim_button handlers; ObjectParameter goes to the
	/// reclaim handler alongside it.
	/// </summary>
	public Component ComponentParameter {
		get;
		set;
	}
	
	public object ObjectParameter {
		get;
		set;
	}
	
	// Use this for initialization
	void Start () {
		// Falls back to the first child SpriteRenderer, then to a new empty GameObject, so the
		// scale changes below always have a transform to act on.
		if (ButtonSpriteObject == null) {
			SpriteRenderer s = this.gameObject.GetComponentInChildren<SpriteRenderer> ();
			if (s != null) {
				ButtonSpriteObject = s.gameObject;
			}
		}
		
		if (ButtonSpriteObject == null) {
			ButtonSpriteObject = new GameObject();
			ButtonSpriteObject.name = "SpurdoButton";
		}
		
		// Captured once as the unpressed scale that each release restores.
		originalSize = ButtonSpriteObject.transform.localScale;
	}
	
	
	
	// Update is called once per frame
	void Update () {
		// Only touch input is tracked here. The distance is measured from the drag start along the
		// configured axis, with Horizontal as the default.
		if (Scrollable && isDragging && Input.touchCount > 0) {
			Vector2 touchPosition = Input.GetTouch (0).position;
			MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint (touchPosition);
			switch (ScrollDirection) {
			case ScrollDirection.Horizontal:
				distanceScrolled = MenuEvents.MouseWP.x - dragStart.x;
				break;
			case ScrollDirection.Vertical:
				distanceScrolled = MenuEvents.MouseWP.y - dragStart.y;
				break;
			default:
				distanceScrolled = MenuEvents.MouseWP.x - dragStart.x;
				break;
			}
			MenuEvents.OldMouseWP = MenuEvents.MouseWP;
			// Beyond 0.075 world units the press becomes a scroll: the drag stops being tracked
			// and the shared flag is set. For example, a 0.1 move along the axis crosses the
			// threshold, while 0.05 does not.
			if (Mathf.Abs (distanceScrolled) > 0.075f) {
				isDragging = false;
				MenuEvents.IsScrolling = true;
			}
		}
		
		if (Disabled) {
			ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Constants.FADE_COLOR;
		}
	}
	
	void OnMouseDown () {
		// Registers this object as the pressed button, so OnMouseEnter and OnMouseExit only react
		// for the object that received the press.
		MenuEvents.instance.PressedButton = this.gameObject;
		dragStart = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint (Input.mousePosition);

		isDragging = true;


		// currentSize is a copy of originalSize with y scaled by 0.8; for example, a height of 1
		// becomes 0.8.
		currentSize = new Vector3 (originalSize.x, originalSize.y, originalSize.z);
		currentSize.y *= 0.8f;
		if(Rescale)
			ButtonSpriteObject.transform.localScale = currentSize;
		if(Recolor){
			ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Constants.FADE_COLOR;
		}

	}
	
	void OnMouseUp () {

		// Clears drag state and the shared scrolling flag on every release; whether the press became
		// a scroll is kept for OnMouseUpAsButton, which Unity calls after this.
		scrolled = MenuEvents.IsScrolling;
		Reset ();

		MenuEvents.OldMouseWP = MenuEvents.MouseWP;
		MenuEvents.instance.PressedButton = null;
		if(Rescale)
			ButtonSpriteObject.transform.localScale = originalSize;
		if(Recolor){
			ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Color.white;
		}
		
	}
	
	void OnMouseEnter () {
		// Re-applies the pressed look when the pointer comes back over the held button.
		// currentSize equals originalSize only after OnMouseExit has reset it, and the look is
		// skipped once scrolling has started.
		if(isDragging && MenuEvents.instance.PressedButton == this.gameObject && currentSize == originalSize && !MenuEvents.IsScrolling){
			originalSize = ButtonSpriteObject.transform.localScale;
			currentSize = new Vector3(originalSize.x, originalSize.y, originalSize.z);
			currentSize.y *= 0.8f;
			if(Rescale)
				ButtonSpriteObject.transform.localScale = currentSize;
			if(Recolor){
				ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Constants.FADE_COLOR;
			}
		}
	}
	
	void OnMouseExit () {
		// Leaving the held button restores its look and records the unpressed state in currentSize
		// for OnMouseEnter.
		if(isDragging && MenuEvents.instance.PressedButton == this.gameObject) {
			
			if(Rescale)
				ButtonSpriteObject.transform.localScale = originalSize;
			currentSize = originalSize;
			if(Recolor){
				ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Color.white;
			}
		}
	}
	
	void OnMouseUpAsButton () {
		if(Rescale)
			ButtonSpriteObject.transform.localScale = originalSize;
		
		if (Recolor) {
			ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Color.white;
		}
		
		// scrolled was captured in OnMouseUp, so a press that turned into a scroll triggers no
		// handler and plays no sound.
		if (!scrolled) {
			// The default sound plays unless a branch assigns another one or a handler changes it
			// through ref.
			UISounds sound = UISounds.Default;
			// Tags are tested in order and the first match wins; tags with empty branches still
			// play the default sound.
			if (this.collider2D.CompareTag ("play_button")) {
				sound = UISounds.Curtain;
				MenuEvents.instance.OnPlayButtonClicked (this.gameObject);
				// The play button disables its own collider after the first click and stays faded,
				// so it cannot be clicked again.
				this.gameObject.GetComponent<BoxCollider2D>().enabled=false;
				if (Recolor) {
					ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Constants.FADE_COLOR;
				}
			} else if (this.collider2D.CompareTag ("close_button")) {
				// Close and mask clicks both close the button's parent object.
				MenuEvents.instance.OnCloseButtonClick (this.transform.parent.gameObject);
			} else if (this.collider2D.CompareTag ("options_button")) {
				MenuEvents.instance.OnOptionsButtonClick ();
			} else if (this.collider2D.CompareTag ("checkpoint_button")) {
				MenuEvents.instance.OnCheckpointButtonClick (this.gameObject);
			} else if (this.collider2D.CompareTag ("next_button")) {
				MenuEvents.instance.OnNextButtonClick (ref sound);
			} else if (this.collider2D.CompareTag ("previous_button")) {
				MenuEvents.instance.OnPreviousButtonClick ();
			} else if (this.collider2D.CompareTag ("shop_button")) {
				MenuEvents.instance.OnShopButtonClick (this.transform.parent.gameObject);
			} else if (this.collider2D.CompareTag ("sfx_button")) {
				MenuEvents.instance.OnSFXButtonClick (this.gameObject);
			} else if (this.collider2D.CompareTag ("music_button")) {
				MenuEvents.instance.OnMusicButtonClick (this.gameObject);
			} else if (this.collider2D.CompareTag ("exit_button")) {
				MenuEvents.instance.OnExitButtonClick ();
			} else if (this.collider2D.CompareTag ("more_games_button")) {
				VkSDK.Instance.MoreGameButtonClicked();

			} else if (this.collider2D.CompareTag ("privacy_button")) {
				Application.OpenURL ("http://studio.example/privacypolicy.html");
			} else if (this.collider2D.CompareTag ("team_button")) {
				Application.OpenURL ("http://studio.example/credits.html");
			} else if (this.collider2D.CompareTag ("google_play_button")) {
			} else if (this.collider2D.CompareTag ("credits_button")) {
				MenuEvents.instance.OnCreditButtonClick (this.gameObject.GetComponent<Button>().Parameter);
			} else if (this.collider2D.CompareTag ("premium_credits_button")) {
				// Named premium buttons look up the purchasable item whose Name equals the
				// GameObject name, while the secret button passes null.
				if (this.collider2D.gameObject.name != "Secret Buy Gems Button") {
					MenuEvents.instance.OnPremiumCreditButtonClick (GameInfo.CurrentIapHandler.PurchasableItems.Find (x => x.Name.Equals (this.gameObject.name)));
				} else {
					MenuEvents.instance.OnPremiumCreditButtonClick (null);
						
				}
				
			} else if (this.collider2D.CompareTag ("car_button")) {
				MenuEvents.instance.OnCarButtonClick (this.gameObject.GetComponent<CarItem> (), ref sound);
			} else if (this.collider2D.CompareTag ("character_button")) {
				MenuEvents.instance.OnCharacterButtonClick (this.gameObject.GetComponent<CharacterItem> (), ref sound);
			} else if (this.collider2D.CompareTag ("garage_button")) {
				sound = UISounds.Splitter;
				MenuEvents.instance.OnGarageButtonClick ();
			} else if (this.collider2D.CompareTag ("character_panel_button")) {
				sound = UISounds.Splitter;
				MenuEvents.instance.OnCharacterButtonClick ();
			} else if (this.collider2D.CompareTag ("sign_in_panel_button")) {
				sound = UISounds.Splitter;
				MenuEvents.instance.OnSigninPanelButtonClick ();
			} else if (this.collider2D.CompareTag ("sign_in_button")) {
				MenuEvents.instance.OnSigninButtonClick ();
			} else if (this.collider2D.CompareTag ("upgrade_button")) {
				// While the shop tutorial is unfinished and the current vehicle has exactly one
				// top-speed upgrade, the click drives the tutorial step instead. The early return
				// skips the click sound and the final Reset, which OnMouseUp has already done.
				if (!PlayerProgression.ShopTutorialCompleted && GameInfo.CurrentVehicle.TopSpeedUpgrades == 1) {
					MenuEvents.instance.OnShopTutorialUpgradeSpeedClick(ref sound);
					BaseTutorialManager<TutorialShopManager>.Instance.ChangeState();
					return;
				}
				MenuEvents.instance.OnUpgradeButtonClick (this.gameObject.GetComponent<UpgradeItem> (), ref sound);
			} else if (this.collider2D.CompareTag ("freakstuff_button")) {
				// Before the shop tutorial is finished, freak stuff clicks go through the tutorial
				// handler, advance the tutorial state and return early in the same way.
				if (!PlayerProgression.ShopTutorialCompleted) {
					MenuEvents.instance.OnTutoialFreakStuffClick (this.GetComponent<FreakShopItem> (),ref sound);
					BaseTutorialManager<TutorialShopManager>.Instance.ChangeState();
					return;
				}
				MenuEvents.instance.OnFreakStuffButtonClick (this.GetComponent<FreakShopItem> (),ref sound);
			} else if (this.collider2D.CompareTag ("car_tab")) {
				sound = UISounds.Tab;
				MenuEvents.instance.TabButtonClick (Tab.Car);
			} else if (this.collider2D.CompareTag ("character_tab")) {
				sound = UISounds.Tab;
				MenuEvents.instance.TabButtonClick (Tab.Character);
			} else if (this.collider2D.CompareTag ("freak_tab")) {
				sound = UISounds.Tab;
				MenuEvents.instance.TabButtonClick (Tab.FreakStuff);
				// Opening the freak tab also advances the tutorial while it is unfinished.
				if (!PlayerProgression.ShopTutorialCompleted)
				{
					BaseTutorialManager<TutorialShopManager>.Instance.ChangeState();
				}
			} else if (this.collider2D.CompareTag ("play_checkpoint_button")) {
				MenuEvents.instance.OnPlayCheckpointButtonClick (ref sound);
			} else if (this.collider2D.CompareTag ("stats_button")) {
				MenuEvents.instance.OnStatsButtonClick ();
			} else if (this.collider2D.CompareTag ("mask")) {
				MenuEvents.instance.OnCloseButtonClick (this.gameObject.transform.parent.gameObject);
			} else if (this.collider2D.CompareTag ("fuel_button")) {
				sound = UISounds.Gasoline;
				MenuEvents.instance.OnFuelButtonClick ();
			} else if (this.collider2D.CompareTag ("daily_dropdown_button")) {
				MenuEvents.instance.OnDailyDropDownClicked (this.gameObject);
			} else if (this.collider2D.CompareTag ("game_center_button")) {
			} else if (this.collider2D.CompareTag ("daily_challenge_button")) {
				// The next allowed time is stored as a string in PlayerPrefs. If it is missing or
				// unparsable, TryParse leaves DateTime.MinValue, so the challenge opens. When now
				// is later, the next time is set one day ahead and saved, a local notification is
				// scheduled for the seconds until then (about 86400), and the parent panel is
				// hidden. Otherwise the click only plays the sound.
				DateTime dailyTime;
				
				DateTime.TryParse (PlayerPrefs.GetString ("NextDailyChallenge"), out dailyTime);
				if (DateTime.Now.CompareTo (dailyTime) > 0) {
					dailyTime = DateTime.Now.AddDays (1);
					PlayerPrefs.SetString ("NextDailyChallenge", dailyTime.ToString ());
					PlayerPrefs.Save ();
					MenuEvents.instance.OnDailyChallengeButtonClicked ();
					LocalNotificationService.Instance.ScheculeLocalNotification (100, "大头赛车", "Daily Challenge is ready to launch!", (int)(dailyTime.Subtract (DateTime.Now)).TotalSeconds);
					this.transform.parent.gameObject.SetActive (false);
				}
			} else if (this.collider2D.CompareTag ("use_gems_button")) {
				sound = MenuEvents.instance.OnUseGemsButtonClicked (ComponentParameter);
			} else if (this.collider2D.CompareTag ("watch_ad_button")) {
				MenuEvents.instance.onWatchADButtonClicked ();
			} else if (this.collider2D.CompareTag ("achievements_tab_button")) {
				MenuEvents.instance.OnAchievementsTabClicked ();
			} else if (this.collider2D.CompareTag ("stats_tab_button")) {
				MenuEvents.instance.OnStatsTabClicked ();
			} else if (this.collider2D.CompareTag ("reclaim_button")) {
				MenuEvents.instance.OnReclaimButtonClicked (ObjectParameter, ComponentParameter);
				sound = UISounds.CashRegister;
			} else if (this.collider2D.CompareTag ("unlimited_fuel_button")) {

				// Fuel purchase buttons match the GameObject name against item Type rather than
				// Name.
				MenuEvents.instance.OnFullFuelButtonClick (GameInfo.CurrentIapHandler.PurchasableItems.Find (x => x.Type.Equals (this.gameObject.name)));
			} else if (this.collider2D.CompareTag ("oneyuan_fullfuel_button")) {

				MenuEvents.instance.OnOneYuanFullFuelButtonClick (GameInfo.CurrentIapHandler.PurchasableItems.Find (x => x.Type.Equals (this.gameObject.name)));
			} else if (this.collider2D.CompareTag ("cancel_share")) {

				MenuEvents.instance.OnShareCancelButtonClicked (this.gameObject);
			} else if (this.collider2D.CompareTag ("endless_button")) {
				// Only an EndlessButton carries an Episode, so a plain Button with this tag does
				// nothing.
				if (this is EndlessButton){
					MenuEvents.instance.OnEndlessPreviewButtonClicked ((int)this.GetComponent <EndlessButton> ().Episode);
				}

			} else if (this.collider2D.CompareTag ("play_endless_button")) {
				MenuEvents.instance.OnEndlessPlayButtonClicked ();
			} else if (this.collider2D.CompareTag ("event_button")) {
				MenuEvents.instance.OnEventsClicked ();
			} else if (this.collider2D.CompareTag ("event_tab")) {
				MenuEvents.instance.OnEventTabClicked (this.Parameter);
			} else if (this.collider2D.CompareTag ("gift_Pack")) {
				MenuEvents.instance.buyGiftPack (this.Parameter, this.GetComponent<ShopItem> ());
			} else if (this.collider2D.CompareTag ("event_content")) {
				MenuEvents.instance.claimEventReward (this.Parameter, this.GetComponent <EventItem> ());
			} else if (this.collider2D.CompareTag ("previous_character_button")) {
				MenuEvents.instance.OnPreviousCharacterClick ();
			} else if (this.collider2D.CompareTag ("next_character_button")) {
				MenuEvents.instance.OnNextCharacterClick ();
			} else if (this.collider2D.CompareTag ("select_character")) {
				MenuEvents.instance.OnSelectCharacterClick (ref sound);
			} else if (this.collider2D.CompareTag ("next_event_tab_button")) {
				MenuEvents.instance.OnNextEventTabClick ();
			} else if (this.collider2D.CompareTag ("previous_event_tab_button")) {
				MenuEvents.instance.OnPreviousEventTabClick ();
			} else if (this.collider2D.CompareTag ("back_to_mainmenu_button")) {
				MenuEvents.instance.OnBackToMainMenuButtonClick ();
			} else if (this.collider2D.CompareTag ("friend_share_button")) {
				MenuEvents.instance.OnFriendShareClicked ();
			} else if (this.collider2D.CompareTag ("weixin_share_button")) {
				MenuEvents.instance.OnWeiXinShareClicked ();
			} else if (this.collider2D.CompareTag ("upgrade_character_Credit")) {
				MenuEvents.instance.CharacterLevelUp_Credit (ref sound);
			} else if (this.collider2D.CompareTag ("upgrade_character_PremiumCredits")) {
				MenuEvents.instance.CharacterLevelUp_PremiumCredit (ref sound);
			} else if (this.collider2D.CompareTag ("ingame_buy_vehicle")) {
				MenuEvents.instance.LevelDialogBuyVehicle (this.gameObject.GetComponent<Button> (), ref sound);
			} else if (this.collider2D.CompareTag ("ingame_change_car_button")) {
				MenuEvents.instance.LevelDialogChooseVehicle (this.gameObject.GetComponent<Button> (), ref sound);
			} else if (this.collider2D.CompareTag ("curtain_option_button")) {
				MenuEvents.instance.onShowCurtainOptionClicked ();
			}
			else if (this.collider2D.CompareTag ("serve_button")) {
				MenuEvents.instance.onServeClicked ();
			}
			else if (this.collider2D.CompareTag ("gem_ad_button")) {
				MenuEvents.instance.OnGemADRequestButtonClicked();
			}else if(this.collider2D.CompareTag("coin_ad_button")){
				MenuEvents.instance.OnCoinADRequestButtonClicked();
			}else if(this.collider2D.CompareTag("sign_in_watch_ad_button")){
				MenuEvents.instance.OnSignInWatchADButtonClicked();
			}else if(this.collider2D.CompareTag("spin_wheel_button")){
				MenuEvents.instance.OnSpinWheelClicked();
			}else if(this.collider2D.CompareTag("mainmenu_share_button")){
				MenuEvents.instance.OnMainMenuShareButtonClicked();
			}

			// Plays the sound chosen above, including any value a ref handler set.
			MenuEvents.instance.PlayClickSound(sound);
		}
		
		// Reset runs again so the drag state stays cleared after a click.
		Reset();
	}
	
	/// <summary>
	/// Clears drag tracking and the shared MenuEvents scrolling flag, which other scroll components
	/// also read.
	/// </summary>
	private void Reset() {
		distanceScrolled = 0f;
		isDragging = false;
		dragStart = Vector2.zero;
		MenuEvents.IsScrolling = false;
		distanceScrolled = 0f;
	}
}
