/*
 * Drives the character carousel and fills the info panel for whichever character is centred.
 * OnEnable restores the snap point of GameInfo.CurrentCharacter, remembers that character as the
 * previous one and fits the shared scroll camera to the "Bunding Box" child. GetCurrentObject sets
 * the current character from the 1-based number in a snap point's parent name. OnStopMoving and
 * CheckCurrentSnapPoint refresh the panel only when the centred snap point changes.
 * SetCharacterInfo reads everything from GameInfo.CurrentCharacter, and its index argument only
 * picks the icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterScroll : HorizontalScroll<CharacterScroll>
{
	BoxCollider2D DragArea;

	public GameObject ScrollCamera;
	public float ScrollCameraSize;

	public GameObject PointPrototype;

	public List<Sprite> CharacterIcons = new List<Sprite>();

	/// <summary>
	/// Last snap point the panel was filled for, compared with closestSnapPoint to skip repeated
	/// refreshes.
	/// </summary>
	private GameObject CurrentCharacter;
	public Transform levelProgressBar;
	public TextMesh LevelText;
	public TextMesh LevelExpText;

	public TextMesh UpgradeCreditPriceText;
	public TextMesh UpgradePremiumCreditPriceText;

	public Translatable BoughtOrUpgradedText;

	private FreakData.Character oldCharacter;

    private Color skillTextColor = new Color(0.32156864f, 0.22745098f, 0.16078432f);

	public override void Init()
	{
		base.Init();

		// An out-of-range character ID falls back to the last snap point.
		if((int)GameInfo.CurrentCharacter.ID >= snapPoints.Count)
		{
			closestSnapPoint = snapPoints[snapPoints.Count - 1];
		}
		else
		{
			closestSnapPoint 	= snapPoints[(int)GameInfo.CurrentCharacter.ID];
		}

	}
	
	public void OnEnable()
	{
		base.Init();
		// base.Init may leave snapPoints null, and snap selection is then skipped.
		if(snapPoints != null)
		{
			if ((int)GameInfo.CurrentCharacter.ID >= snapPoints.Count)
			{
				closestSnapPoint = snapPoints[snapPoints.Count - 1];
			}
			else
			{
				closestSnapPoint = snapPoints[(int)GameInfo.CurrentCharacter.ID];
			}
		}

		// Records the character on entry so that later code can compare against it.
		GameInfo.previousCharacter = GameInfo.CurrentCharacter;	

		DragArea = transform.FindChild("Bunding Box").GetComponent<BoxCollider2D>();

		ScrollCamera.SetActive(true);
		// The camera is bounded by the drag area and centred on it.
		ScrollCamera.GetComponent<ScrollCamera>().SetDrawCollider(DragArea);
		ScrollCamera.GetComponent<Camera>().orthographicSize = ScrollCameraSize;
		ScrollCamera.GetComponent<Camera>().cullingMask = 4128;
		ScrollCamera.transform.position = transform.FindChild("Bunding Box").position;


	}

	void OnDisable()
	{
		if(ScrollCamera != null)
			ScrollCamera.SetActive(false);
	}

	public override void GetCurrentObject(GameObject snapPoint)
	{
		int index	= BellariaUtils.ParseNumber(snapPoint.transform.parent.gameObject.name);
		GameInfo.CurrentCharacter = PlayerProgression.Characters[index - 1];
	}
	
	public void SetSnapPoint(FreakData.Character character)
	{
		mode = ScrollMode.Button;
		
		if(closestSnapPoint == null)
		{
			closestSnapPoint = GetClosestSnapPoint();
		}

		closestSnapPoint = snapPoints[(int)character.ID];
	}
	
	public override void OnStopMoving()
	{
		if(closestSnapPoint == null)
		{
			closestSnapPoint = GetClosestSnapPoint();
		}

		int index	= BellariaUtils.ParseNumber(closestSnapPoint.transform.parent.gameObject.name);
		// Refreshes only when the centred object changed, so repeated calls while resting cost
		// nothing.
		if(CurrentCharacter != closestSnapPoint)
		{
			SetCharacterInfo(index - 1);
		}


		CurrentCharacter = closestSnapPoint;
		
	}

	public override void CheckCurrentSnapPoint()
	{
		if(closestSnapPoint == null)
		{
			closestSnapPoint = GetClosestSnapPoint();
		}

		int index	= BellariaUtils.ParseNumber(closestSnapPoint.transform.parent.gameObject.name);
		if(CurrentCharacter != closestSnapPoint)
		{
			SetCharacterInfo(index - 1);
		}
		
		
		CurrentCharacter = closestSnapPoint;
	}

	public void SetCharacterInfo(int index)
	{
		FreakData.Character character 	= GameInfo.CurrentCharacter;

		transform.FindChild("Character Info/Character Name Text").GetComponent<Translatable>().SetText(character.NameLanguageKey);
		transform.FindChild("Character Info/Character Description Text").GetComponent<Translatable>().SetText(character.DescriptionLanguageKey);
		// Skill levels below 1 are shown as a greyed "LV1" preview instead of the real level.
		if(character.CurrentSkillLevel >= 1)
		{
			transform.FindChild("Character Info/Character Skill Name Text").GetComponent<Translatable>().SetText(character.CharacterSkillNameLanguageKye, "LV" + character.CurrentSkillLevel.ToString());
			transform.FindChild("Character Info/Character Skill Name Text").GetComponent<TextMesh>().color = skillTextColor;
			// The description key is the skill key with the level appended, for example level 2
			// appends "2".
			transform.FindChild("Character Info/Character Skill Description Text").GetComponent<Translatable>().SetText(character.CharacterSkillDescriptionLanguageKey + character.CurrentSkillLevel.ToString() );
			transform.FindChild("Character Info/Character Skill Description Text").GetComponent<TextMesh>().color = skillTextColor;
		}
		else
		{
			transform.FindChild("Character Info/Character Skill Name Text").GetComponent<Translatable>().SetText(character.CharacterSkillNameLanguageKye, "LV1");
			transform.FindChild("Character Info/Character Skill Name Text").GetComponent<TextMesh>().color = Color.gray;
			transform.FindChild("Character Info/Character Skill Description Text").GetComponent<Translatable>().SetText(character.CharacterSkillDescriptionLanguageKey + "1");
			transform.FindChild("Character Info/Character Skill Description Text").GetComponent<TextMesh>().color = Color.gray;
		}

		transform.FindChild("Character Info/Character Icon").GetComponent<SpriteRenderer>().sprite = CharacterIcons[index];

		// Shows the price button only for unbought characters, with BasePrice as its text.
		if(GameInfo.CurrentCharacter.Bought)
		{
			transform.FindChild("Character Info/Choose Button/Bought").gameObject.SetActive(true);
			transform.FindChild("Character Info/Choose Button/Not Bought").gameObject.SetActive(false);
		}
		else
		{
			transform.FindChild("Character Info/Choose Button/Bought").gameObject.SetActive(false);
			transform.FindChild("Character Info/Choose Button/Not Bought").gameObject.SetActive(true);
		
			transform.FindChild("Character Info/Choose Button/Not Bought/button_text").GetComponent<TextMesh>().text	= GameInfo.CurrentCharacter.BasePrice.ToString();
		}

		// ExpForUpgrade is indexed by CurrentLevel - 1, so CurrentLevel must be at least 1. The
		// bar scales from 0 to 0.66: 50 of 200 exp gives t = 0.25, and 0.25 × 0.66 = 0.165.
		// Mathf.Lerp clamps t, so the bar never goes past 0.66.
		levelProgressBar.localScale = new Vector3(Mathf.Lerp(0.0f, 0.66f, (float)character.CurrentExp/character.ExpForUpgrade[character.CurrentLevel - 1]), levelProgressBar.localScale.y, levelProgressBar.localScale.z);
		LevelText.text = character.CurrentLevel.ToString();
		LevelExpText.text = character.CurrentExp + "/" + character.ExpForUpgrade[character.CurrentLevel - 1];
		
		// Max level is checked before bought, so a maxed character shows the upgraded text
		// whatever its bought state.
		if(character.CurrentLevel >= character.MaxLevel)
		{
			UpgradePremiumCreditPriceText.transform.parent.gameObject.SetActive(false);
			UpgradeCreditPriceText.transform.parent.gameObject.SetActive(false);
			BoughtOrUpgradedText.gameObject.SetActive(true);
			BoughtOrUpgradedText.Key = "UI.CharacterUpgraded";
			BoughtOrUpgradedText.SetText(Translatable.GetTranslation("UI.CharacterUpgraded"));
		}
		else if(!character.Bought)
		{
			UpgradePremiumCreditPriceText.transform.parent.gameObject.SetActive(false);
			UpgradeCreditPriceText.transform.parent.gameObject.SetActive(false);
			BoughtOrUpgradedText.gameObject.SetActive(true);
			BoughtOrUpgradedText.Key = "UI.CharacterNotBought";
			BoughtOrUpgradedText.SetText(Translatable.GetTranslation("UI.CharacterNotBought"));
		}
		else
		{
			BoughtOrUpgradedText.gameObject.SetActive(false);
			UpgradePremiumCreditPriceText.transform.parent.gameObject.SetActive(true);
			UpgradeCreditPriceText.transform.parent.gameObject.SetActive(true);

			// Character ID 0 at level 1 shows an upgrade price of "0".
			if((int)character.ID == 0 && character.CurrentLevel == 1)
			{
				UpgradeCreditPriceText.text = "0";
			}
			else
			{
				// The price is the remaining exp times the rate; with 200 needed and 50 held, 150
				// × CreditUpgradeRate.
				UpgradeCreditPriceText.text = ((character.ExpForUpgrade[character.CurrentLevel - 1] - character.CurrentExp) * Constants.CreditUpgradeRate).ToString();
				
			}
			UpgradePremiumCreditPriceText.text = Constants.PremiumCreditUpgradeCost.ToString();
		}
	}
	
}
