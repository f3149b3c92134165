/*
 * Character shop entry bound by CharacterCode to the matching PlayerProgression character, whose
 * name, description and base price it copies on enable.
 */
using FreakData;
using UnityEngine;

public class CharacterItem : ShopItem
{
    public Enums.Character CharacterCode;
    public Character Character;

    void Awake()
    {
        // Relies on PlayerProgression.Characters being ordered like Enums.Character.
        Character = PlayerProgression.Characters[(int)CharacterCode];
    }

    void OnEnable()
    {
        Name = Character.Name;
        Description = Character.Description;
        Price = Character.BasePrice;
    }

    void Start()
    {
        if (Character is Dude == false)
        {
            RefreshItem();
        }
    }

    public void Retranslate()
    {
        Name = Character.Name;
        Description = Character.Description;
    }
}
