/*
 * Shows a sprite covering the screen: in ScreenShot mode each enable captures the rendered frame
 * into a new sprite scaled to the camera view and destroys it on disable; otherwise the sprite
 * fades in from transparent to its original alpha. LateUpdate keeps it centered on the world
 * origin.
 */
using UnityEngine;
using System.Collections;

public class Mask : MonoBehaviour {

    private GameObject topBar;
    private GameObject bottomBar;
    private GameObject background;
    private Transform originalParent;
    public bool ScreenShot;
    public bool Instant;

    private SpriteRenderer spriteRenderer;
    private Color originalColor;
    private float fader = 0;

	void Awake () {
	}
	
	void Start()
	{
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        originalColor = spriteRenderer.color;
        spriteRenderer.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0);
	}

    void OnEnable()
    {
        if(ScreenShot)
            StartCoroutine(TakeScreenshot());
	}

    void OnDisable() {

        if(ScreenShot)
        {
            Destroy(gameObject.GetComponent<SpriteRenderer>().sprite.texture);
            Destroy(gameObject.GetComponent<SpriteRenderer>().sprite);
        }
        else
        {
            fader = 0;
            if(spriteRenderer != null)
                spriteRenderer.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0);
        }
    }
	
	// Update is called once per frame
    void Update() {
        // Unscaled time keeps the fade running while the game is paused; at 5 per second alpha
        // reaches 1 in 0.2 s, and writes stop once it meets the original alpha.
        fader += Time.unscaledDeltaTime * 5;
        if(spriteRenderer.color.a < originalColor.a)
            spriteRenderer.color = new Color(originalColor.r, originalColor.g, originalColor.b, fader);
    }

	void LateUpdate () {
        transform.position = new Vector3(0, 0, transform.position.z);
	}

    private IEnumerator TakeScreenshot() {
        // Waiting for the end of the frame lets ReadPixels copy the finished image.
        yield return new WaitForEndOfFrame();

        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();
        sr.sprite = Sprite.Create(texture, new Rect(0, 0, Screen.width, Screen.height), new Vector2(0.5f, 0.5f));

        // E.g. orthographic size 5 on a 1920x1080 screen: the sprite at 100 pixels per unit is
        // 19.2 by 10.8 units and the view 17.78 by 10, so both axes scale to about 0.926.
        float width = sr.sprite.bounds.size.x;
        float height = sr.sprite.bounds.size.y;

        float worldScreenHeight = (float)(Camera.main.orthographicSize * 2.0);
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
        Vector2 sizeX = new Vector2(worldScreenWidth / width, sr.transform.localScale.y);
        sr.transform.localScale = sizeX;
        Vector2 sizeY = new Vector2(sr.transform.localScale.x, worldScreenHeight / height);
        sr.transform.localScale= sizeY;
	}
}
