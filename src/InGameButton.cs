using UnityEngine;

/// <summary>
/// Touch button for the in-game HUD and dialogs; on release it routes to a GameEvents handler
/// chosen by the collider's tag.
/// </summary>
public class InGameButton : MonoBehaviour
{
	// Singleton design pattern
	#region Singleton
	static InGameButton _instance;
	public static InGameButton instance {
		get {
			// Lazily finds the first InGameButton in the scene, so with several buttons present
			// this returns whichever one FindObjectOfType reaches first.
			if(_instance == null){
				_instance = Object.FindObjectOfType<InGameButton>();
			}
			return _instance;
		}
	}
	#endregion

	private bool _disabled;
	public GameObject ButtonSpriteObject;

	// determines whether the button is to be rescaled and recolored on press
	public bool Selected;
	public bool Rescale = true;
	public bool Recolor = true;
	public bool Scrollable = false;

	public int Parameter;

	public bool Disabled {
		get{ return _disabled;}
		set
		{
			_disabled = value;
			// Turning the collider off stops the mouse events, so a disabled button never receives
			// presses.
			BoxCollider2D collider = gameObject.GetComponent<BoxCollider2D>();
			if(collider != null)
				collider.enabled = !value;
			
			SpriteRenderer sprite = gameObject.GetComponentInChildren<SpriteRenderer>();
			if(value)
			{
				if(sprite != null)
					sprite.color = Constants.FADE_COLOR;
			}
			else
			{
				if(sprite != null)
					gameObject.GetComponentInChildren<SpriteRenderer>().color = Color.white;
			}
			 
		}
	}

	private bool isDragging = false;

	// this is here so that the tween never changes the original size of the button
	private Vector3 originalSize;
	private Vector3 currentSize;
	
	// original position
	private Vector2 originalPosition;
	private Vector2 newPosition;

	private GameObject pressedButton;
	private Vector2 dragStart;
	public bool ButtonsDisabled { get; set; }
	
	private Enums.ScrollDirection ScrollDirection;

	private float distanceScrolled = 0.0f;

	private Camera gui_camera;

	// Use this for initialization
	void Start () 
	{
		// Falls back to the first child SpriteRenderer; with none, an empty GameObject is created
		// so the later scale code has a transform to use.
		if(ButtonSpriteObject == null)
		{			
			SpriteRenderer sprite = gameObject.GetComponentInChildren<SpriteRenderer>();
			if(sprite != null)
				ButtonSpriteObject = sprite.gameObject;
		}

		if(ButtonSpriteObject == null)
		{
			ButtonSpriteObject = new GameObject();
		}
		
		
		// Captured once here so the press squash is always measured from the resting scale and
		// never compounds.
		originalSize = this.ButtonSpriteObject.transform.localScale;

		// Requires a scene object named exactly "GUI Camera"; without it Start throws.
		gui_camera = GameObject.Find("GUI Camera").GetComponent<Camera>();


	
	}
	
	// Update is called once per frame
	void Update () 
	{		
		// A drag on a scrollable button becomes a scroll once the finger moves more than 0.075
		// world units along the scroll axis. Example: start x 1.00, now 1.10, distance 0.10, so
		// scrolling begins and the release is not treated as a press.
		if(Scrollable && isDragging && Input.touchCount > 0)
		{
			Vector2 touchPosition 			= Input.GetTouch(0).position;

			GameEvents.MouseWP 			= gui_camera.ScreenToWorldPoint(touchPosition);

			switch(ScrollDirection)
			{
			case Enums.ScrollDirection.Horizontal:
				distanceScrolled = GameEvents.MouseWP.x - dragStart.x;			
				break;
			case Enums.ScrollDirection.Vertical:
				distanceScrolled = GameEvents.MouseWP.y - dragStart.y;
				break;
			// Any unrecognised direction is measured horizontally.
			default:
				distanceScrolled = GameEvents.MouseWP.x - dragStart.x;
				break;
			}
			GameEvents.OldMouseWP 		= GameEvents.MouseWP;

			if(Mathf.Abs(distanceScrolled) > 0.075f)
			{				
				isDragging = false;
				GameEvents.IsScrolling = true;

			}
		}

		// Re-applied every frame so the faded tint stays even if something else recolours the
		// sprite.
		if(Disabled)
		{
			ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Constants.FADE_COLOR;
		}
	}

	void OnMouseDown()
	{
		//Performed if the player just clicked down on the button
		GameEvents.instance.PressedButton = this.gameObject;
		dragStart 					= gui_camera.ScreenToWorldPoint(Input.mousePosition);

		GameEvents.MouseWP 			= dragStart;
		isDragging 					= true;

		currentSize = new Vector3(originalSize.x, originalSize.y, originalSize.z);
		// Press feedback squashes only the height, to 80%, e.g. a scale of (1,1,1) becomes
		// (1,0.8,1).
		currentSize.y *= 0.8f;
		
		// rescale the object		
		if(Rescale)
			ButtonSpriteObject.transform.localScale = currentSize;
		
		if(Recolor)
			this.ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Constants.FADE_COLOR;

	}
	
	void OnMouseUp()
	{
		//Resetting all parameters so that the buttons produce the desired response
		Reset();
		GameEvents.OldMouseWP 			= GameEvents.MouseWP;
		GameEvents.instance.PressedButton = null;
		if(Rescale)
			ButtonSpriteObject.transform.localScale = originalSize;
		
		if(Recolor)
			ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Color.white;
		
	}

	void OnMouseEnter()
	{
		// Reapplies the press look only when the finger comes back onto the same pressed button,
		// the button is back at rest size, and no scroll is under way.
		if(isDragging && GameEvents.instance.PressedButton == this.gameObject && currentSize == originalSize && !MenuEvents.IsScrolling)
		{
			originalSize = this.ButtonSpriteObject.transform.localScale;

			currentSize = new Vector3(originalSize.x, originalSize.y, originalSize.z);
			currentSize.y *= 0.8f;
			if(Rescale)
				ButtonSpriteObject.transform.localScale = currentSize;
			
			if(Recolor)
				this.ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Constants.FADE_COLOR;
		}
	}

	void OnMouseExit()
	{
		// Event done when the cursor is no longer on top of the object, but it is down
		if(isDragging && GameEvents.instance.PressedButton == this.gameObject)
		{
			if(Rescale)
				ButtonSpriteObject.transform.localScale = originalSize;
			currentSize = originalSize;


			if(Recolor)
				ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Color.white;
		}
	}
	
	// Basically, because the game is running on iOS, OnMouseUpAsButton is the closest thing
	// the dev team has to released finger, so whatever function is tied to it will be what's
	// called for the button press
	void OnMouseUpAsButton()
	{
		// While the global flag is set, releases do nothing at all, not even the visual reset.
		if(!GameEvents.instance.GUIButtonsDisabled)
		{
			if(Rescale)
				ButtonSpriteObject.transform.localScale = originalSize;
			
			if(Recolor)
				ButtonSpriteObject.GetComponent<SpriteRenderer>().color = Color.white;

			// A release that ended a scroll is not counted as a press.
			if(!GameEvents.IsScrolling)
			{
				Enums.UISounds sound = 		Enums.UISounds.Default;
				//--------------INGAME BUTTON EVENTS-------------------------
				//Performed when the In-Game Pause Button is pressed
				if(collider2D.CompareTag("ingame_pause"))
				{
					GameEvents.instance.OnPauseButtonClick();
					
				}
				
				//Performed when the Exit button is pressed
				else if(collider2D.CompareTag("exit_button"))
				{
					// Buttons that leave or restart the scene lock all GUI buttons first so a
					// second tap cannot fire the transition twice.
					GameEvents.instance.GUIButtonsDisabled = true;
					GameEvents.instance.OnExitButtonClick();
				}
				
				//Performed when the retry button is pressed
				else if(collider2D.CompareTag("retry_button"))
				{
					GameEvents.instance.GUIButtonsDisabled = true;
					GameEvents.instance.OnRestartButtonClick();
					
				}

				else if(collider2D.CompareTag("ingame_resume"))
				{
					GameEvents.instance.OnResumeButtonClick();
				}
				
				else if(collider2D.CompareTag("close_button"))
				{
					// Close buttons are routed by the tag of their parent window; under any other
					// parent the close does nothing.
					if(transform.parent.CompareTag("options_window"))
					{
						GameEvents.instance.OnResumeButtonClick();
					}
					else if(transform.parent.CompareTag("purchase_failed_window"))
					{

						GameEvents.instance.OnClosePurchaseFailedDialogClicked();
					}
					else if(transform.parent.CompareTag("no_ad_dialog"))
					{
						GameEvents.instance.OnCloseNoADDialogClicked();
					}
					
				}
				
				else if(collider2D.CompareTag("sfx_button"))
				{
					GameEvents.instance.OnSFXButtonClick();
				}
				
				else if(collider2D.CompareTag("music_button"))
				{
					GameEvents.instance.OnMusicButtonClick();

				}	
				
				else if(collider2D.CompareTag("next_button"))
				{
					GameEvents.instance.GUIButtonsDisabled = true;
					GameEvents.instance.OnNextButtonClick();
				}

				else if(collider2D.CompareTag("boss_button"))
				{
					GameEvents.instance.GUIButtonsDisabled = true;
					GameInfo.BossBattle = true;
					GameEvents.instance.OnNextButtonClick();
				}
		

				//-----------STORE EVENTS--------------------------------------
				//Performed when any premium credit buttons are clicked
				else if(collider2D.CompareTag ("premium_credits_button_in_game"))
				{
					// Each gem button is matched to a purchasable item by its GameObject name; the
					// button with this exact name passes null instead.
					if(gameObject.name != "Secret Buy Gems Button")
					{
						GameEvents.instance.OnPremiumCreditButtonClick(GameInfo.CurrentIapHandler.PurchasableItems.Find(x=>x.Name.Equals(gameObject.name)));
					}
					else
					{
						GameEvents.instance.OnPremiumCreditButtonClick(null);
					}
				}

				//Perfomed when buy vehicle button is clicked in ingame shop
				else if(collider2D.CompareTag ("ingame_buy_vehicle"))
				{
					GameEvents.instance.OnBuyVehicleClick(gameObject.transform.parent);
				}

				else if(collider2D.CompareTag ("ingame_close_button"))
				{
					GameEvents.instance.OnCloseShopClick();
				}

				else if (collider2D.CompareTag("friend_share_button"))
				{
					GameEvents.instance.OnFriendShareClicked();
				}
				
				else if (collider2D.CompareTag("weixin_share_button"))
				{
					GameEvents.instance.OnWeiXinShareClicked();
				}

				else if(collider2D.CompareTag("victory_watch_ad_button"))
				{
					GameEvents.instance.OnVictoryWatchADButtonClicked();
				}

				else if(collider2D.CompareTag("coin_ad_button"))
				{
					GameEvents.instance.OnCoinADRequestButtonClicked();
				}
				else if(collider2D.CompareTag("gem_ad_button"))
				{
					GameEvents.instance.OnGemADRequestButtonClicked();
				}

				
				// The sound plays on every non-scroll release, including one whose tag matched no
				// branch.
				GameEvents.instance.PlayUISound(sound);
				
			}
			
			Reset();
		}

	}

		
	void ShowAd()
	{
	}

	/// <summary>
	/// Ends the drag and clears the shared scrolling flag, which other buttons also read.
	/// </summary>
	void Reset()
	{
		isDragging = false;
		dragStart = Vector2.zero;
		GameEvents.IsScrolling = false;
	}
}
