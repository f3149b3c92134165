/*
 * Sets up a group of child tokens with random denominations and matching sprites. A reusable stack
 * also checks once a second whether the car has left it behind. If so, it jumps ahead of the car,
 * rerolls the values and resets each token's position. While some tokens overlap or sit too
 * steeply, it pushes itself further right. A stack that drifts over 200 units from the car hides
 * its tokens instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class TokenStack : MonoBehaviour {
	Transform car;
	public Sprite[] Sprites;
	public bool Reusable = false;

	public Transform Car {
		get { return car; }
		set { car = value; }
	}

    private TokenCollect[] tokenList;
    /// <summary>
    /// The four denominations; spriteSortedList maps each to its sprite.
    /// </summary>
    private int[] tokenValues = { 5, 25, 100, 500 };
    SortedList<int, TokenCollect> tokenSortedList = new SortedList<int, TokenCollect>();
    SortedList<int, Sprite> spriteSortedList = new SortedList<int, Sprite>();

	// Use this for initialization
	void Start () {

        int index = 0;
        tokenList = gameObject.GetComponentsInChildren<TokenCollect>();
        foreach(var token in tokenList){
            tokenSortedList.Add(index, token);
            index++;
        }

        if (Reusable)
        {
            // Reusable stacks read Sprites 0 to 3 and others Sprites 1 to 4, so the array needs
            // four or five entries.
            spriteSortedList.Add(5, Sprites[0]);
            spriteSortedList.Add(25, Sprites[1]);
            spriteSortedList.Add(100, Sprites[2]);
            spriteSortedList.Add(500, Sprites[3]);
        }
        else
        {
            spriteSortedList.Add(5, Sprites[1]);
            spriteSortedList.Add(25, Sprites[2]);
            spriteSortedList.Add(100, Sprites[3]);
            spriteSortedList.Add(500, Sprites[4]);
        }

		Car = FindObjectOfType<Car>().transform;

        if (Reusable)
        {
            InvokeRepeating("CheckDistance", 0, 1);
        }

        UpdateTokenValues();
	}

    void UpdateTokenValues()
    {
        for (int i = 0; i < tokenList.Length; i++)
        {
            int value = 0;
            if (Reusable)
            {
                if (GameInfo.CurrentEpisode == 6 || GameInfo.EndlessLevel)
                {
                    // The integer Random.Range excludes its maximum, so here the index is 0 to 2
                    // and 500 never appears.
                    value = tokenValues[Random.Range(0, tokenValues.Length - 1)];
                }
                else
                {
                    value = tokenValues[Random.Range(0, tokenValues.Length)];
                }
            }
            else
            {
                value = tokenValues[Random.Range(0, tokenValues.Length)];
            }

            tokenList[i].Value = value;
            tokenList[i].GetComponent<SpriteRenderer>().sprite = spriteSortedList[value];
        }
    }

	void CheckDistance(){
		// Triggers once the stack is more than 75 units behind the car on x, and places it 75
		// units ahead at y 0.
		if((transform.position - Car.position).x < -75){
            
            transform.position = new Vector2(Car.position.x + 75, 0);
            UpdateTokenValues();
			int distanceMultiplier = 0;
			int previousY = 0;
			foreach(TokenCollect token in gameObject.GetComponentsInChildren<TokenCollect>())
			{
				token.UpdatePosition();
				
				// Seeds the comparison with the first token's height, so the first steepness check
				// compares a token with itself. A token whose rounded height is 0 also reseeds it.
				if(previousY == 0)
				{
					previousY = (int)token.transform.position.y;
				}
				if(token.CheckOverlapping() || token.CheckSteepPlacement(previousY, (int)token.transform.position.y))
				{
					distanceMultiplier++;
				}
				previousY = (int)token.transform.position.y;
			}
			
			if(distanceMultiplier != 0)
			{
				// Each flagged token moves the stack 5 units right, e.g. three give 15.
				FinetuneDistance(distanceMultiplier);
			}
		}
	}
	
	/// <summary>
	/// Repeats the shift and recount recursively until no token is flagged or the stack is more
	/// than 200 units from the car on x.
	/// </summary>
	void FinetuneDistance(int distanceMultiplier){
            transform.position = new Vector2(transform.position.x + distanceMultiplier * 5, 0);
            int recursiveMultiplier = 0;
			int previousY = 0;
			foreach(TokenCollect token in gameObject.GetComponentsInChildren<TokenCollect>())
			{
				token.UpdatePosition();
				
				if(previousY == 0)
				{
					previousY = (int)token.transform.position.y;
				}
				if(token.CheckOverlapping() || token.CheckSteepPlacement(previousY, (int)token.transform.position.y))
				{
					recursiveMultiplier++;
				}
				previousY = (int)token.transform.position.y;
			}

            if (Mathf.Abs((transform.position - Car.position).x) > 200)
            {
                Debug.Log("KOLIKOT PIILOON TULEEKO NE KOSKAAN TAKAISIN?");
                foreach (TokenCollect token in gameObject.GetComponentsInChildren<TokenCollect>())
                {
                    token.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    token.collider2D.enabled = false;
                }
            }
			else if(recursiveMultiplier != 0)
			{
				FinetuneDistance(recursiveMultiplier);
			}
	}

    public void UpdateTokenPositions()
    {
        foreach (TokenCollect token in tokenList)
        {
            token.UpdatePosition();
        }
    }
	
	
}
