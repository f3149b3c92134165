// CutScene: CutSceneManager puts the episode's strip art (blank) on the six strips and shows them one by one;
// CutSceneSoundManager starts the episode's music with the first strip.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void CutScene()
	{
		CutSceneManager m = Obj("Cut Scene Manager").AddComponent<CutSceneManager>();
		m.CutsceneContainer = Obj("Cutscene Container");
		GameObject[] strips = new GameObject[6];
		for (int i = 0; i < strips.Length; i++)
		{
			strips[i] = Obj("Strip " + (i + 1), m.CutsceneContainer);
			SpriteObj("Image", strips[i]);
			SpriteObj("Character Image", strips[i]);
		}
		m.FirstStrip = strips[0];
		m.SecondStrip = strips[1];
		m.ThirdStrip = strips[2];
		m.FourthStrip = strips[3];
		m.FifthStrip = strips[4];
		m.SixthStrip = strips[5];
		// The prologue has six strips, every other episode three before its boss and three after.
		m.PrologueStrips = Sprites(6);
		m.PrologueCharacterStrips = CharacterStrips(6);
		m.HillbillyStartStrips = Sprites(3);
		m.HillbillyWinStrips = Sprites(3);
		m.HillbillyCharacterStrips = CharacterStrips(3);
		m.GhettoStartStrips = Sprites(3);
		m.GhettoWinStrips = Sprites(3);
		m.GhettoCharacterStrips = CharacterStrips(3);
		m.ScifiStartStrips = Sprites(3);
		m.ScifiWinStrips = Sprites(3);
		m.ScifiCharacterStrips = CharacterStrips(3);
		m.CommunismStartStrips = Sprites(3);
		m.CommunismWinStrips = Sprites(3);
		m.CommunismCharacterStrips = CharacterStrips(3);
		m.EscobarStartStrips = Sprites(3);
		m.EscobarWinStrips = Sprites(3);
		m.EscobarCharacterStrips = CharacterStrips(3);
		m.NorvaVelStartStrips = Sprites(3);
		m.NorvaVelWinStrips = Sprites(3);
		m.NorvaVelCharacterStrips = CharacterStrips(3);

		CutSceneSoundManager sounds = Obj("Cut Scene Sound Manager").AddComponent<CutSceneSoundManager>();
		sounds.PrologueMusic = Sound("CutScene/Prologue");
		sounds.HillbillyPreMusic = Sound("CutScene/HillbillyPre");
		sounds.HillbillyMusic = Sound("CutScene/Hillbilly");
		sounds.GhettoPreMusic = Sound("CutScene/GhettoPre");
		sounds.GhettoMusic = Sound("CutScene/Ghetto");
		sounds.ScifiPreMusic = Sound("CutScene/ScifiPre");
		sounds.ScifiMusic = Sound("CutScene/Scifi");
		sounds.CommunismPreMusic = Sound("CutScene/CommunismPre");
		sounds.CommunismMusic = Sound("CutScene/Communism");
		sounds.EscobarPreMusic = Sound("CutScene/EscobarPre");
		sounds.EscobarMusic = Sound("CutScene/Escobar");
		sounds.NorvaVelPreMusic = Sound("CutScene/NorvaVelPre");
		sounds.NorvaVelMusic = Sound("CutScene/NorvaVel");
	}

	// One entry per driver, in Enums.Character order (the manager indexes by the driver's ID): a blank overlay per strip.
	static CutSceneManager.CharacterImages[] CharacterStrips(int count)
	{
		Array ids = Enum.GetValues(typeof(Enums.Character));
		CutSceneManager.CharacterImages[] images = new CutSceneManager.CharacterImages[ids.Length];
		for (int i = 0; i < images.Length; i++)
		{
			images[i] = new CutSceneManager.CharacterImages { characterID = (Enums.Character)ids.GetValue(i) };
			images[i].StartCharacterStrips = new List<Sprite>(Sprites(count));
			images[i].WinCharacterStrips = new List<Sprite>(Sprites(count));
			images[i].StartCharacterPosition = new List<Vector3>(new Vector3[count]);
			images[i].WinCharacterPosition = new List<Vector3>(new Vector3[count]);
		}
		return images;
	}
}
