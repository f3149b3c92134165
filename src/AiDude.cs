/*
 * Declares an AI driver's face sprites, health and item state, with entry points for hits,
 * landing, death and face changes; AiHead calls TakeHit with a strength between 0 and 1.
 */
using UnityEngine;



public class AiDude : MonoBehaviour
{

    public SpriteRenderer Mouth;

    public SpriteRenderer Face;

    

    private FreakData.FreakItem currentFreakItem;



    private int health;

    private DudeGraphics dudeGraphics;



    private void Start()

    {

    }



    private void FixedUpdate()

    {

       

    }



    public void TakeHit(float force)
    {
    }

    public void Land()
    {
    }

    public void Die(Enums.DeathType deathType)

    {



    }



    private void DeadFace()

    {

    }



    private void HappyFace()
    {
    }



    private void PainFace()

    {

    }



    private void DefaultFace()

    {

    }

}
