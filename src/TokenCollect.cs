/*
 * A collectible token that awards credits when a car touches it, and flies toward an attract
 * collider once one reaches it.
 */
using UnityEngine;

public class TokenCollect : ReusableItem {
	
	public int Value;
	public float TimeToTarget = 0.5f;
	ParticleSystem blingBling;
	GameObject target;
	Transform StartPosition;
	Vector3 OriginPosition;
	
	// Use this for initialization
	
	
	void Start () {

        if (Value == 0)
        {
            // A zero Value is read from a number in the GameObject name.
            Value = BellariaUtils.ParseNumber(gameObject.name);
        }

		blingBling = GameObject.Find("Bling Bling").GetComponent<ParticleSystem>();
		spriteRenderer = GetComponent<SpriteRenderer>();
        offset = 4;
		gameObject.layer = 16;

        // Remembered so UpdatePosition can put the token back when its stack is reused.
        OriginPosition = transform.localPosition;

	}

	// Update is called once per frame
	
	
	void Update () {
		if(target != null){
			// Moves up to one unit per frame, so the pull speed depends on frame rate.
			transform.position = Vector3.MoveTowards(transform.position, target.transform.position, 1f);
		}
	}
	
	
	void OnTriggerEnter2D(Collider2D other){
        // Only colliders under a root tagged "Car Container" collect, and the attract collider
        // itself is excluded so that it only pulls.
        if (other.transform.root.CompareTag("Car Container") && !other.CompareTag("Attract Collect"))
        {
            if (!collected)
            {
                collected = true;
                target = null;
                if (spriteRenderer != null)
                {
                    spriteRenderer.enabled = false;
                }
                blingBling.transform.position = transform.position + Vector3.back * 5;
                blingBling.Play();
                if (!other.transform.root.name.Contains("Boss") && !GameInfo.Tutorial)
                {
                    // Credits are truncated after scaling, e.g. Value 25 with a magnification of
                    // 1.5 adds 37. Boss roots and the tutorial give no credits, though the effect
                    // and sound still play.
                    PlayerProgression.Credits += (int)(Value * GameManager.TokenMagnification);
                    GameEvents.instance.GetToken((int)(Value * GameManager.TokenMagnification));
                    UIManagerGame.instance.UpdateCredits(PlayerProgression.Credits);
                }
                GameSoundManager.instance.PlayCoinPickupEffect(Value);
            }
        }
		else if(other.CompareTag("Attract Collect")){
			if(!collected){
				target = other.gameObject;
			}
		}
	}

    public override void UpdatePosition()
    {
        transform.localPosition = OriginPosition;
        base.UpdatePosition();
    }
}
