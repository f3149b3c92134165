/*
 * Scrolls a score board container by vertical touch drag, lets it coast after release, and eases
 * it back once it passes the top or bottom snap point. OnMouseDown and OnMouseUp set the shared
 * MenuEvents.IsScrolling flag and seed the old world position that Update compares against.
 * Enabling the board sets up the scroll camera, and disabling it turns the camera off.
 */
using UnityEngine;

public class ScoreBoardScroll : MonoBehaviour {
  public GameObject ScrollCamera;
  public GameObject ScrollContainer;
  public GameObject TopSnapPoint;
  public GameObject BottomSnapPoint;  
  /// <summary>
  /// Vertical world-space step of the last drag frame, reused after release as the coasting step
  /// per frame.
  /// </summary>
  private float translation;
  private Vector3 velocity = Vector3.zero;
  private Vector3 velocity2 = Vector3.zero;
  private Transform scoreBoardTransform;
  private GameObject[] achievementButtons;

  void Start(){    
    scoreBoardTransform = ScrollContainer.transform;
  }

	void Update () { 
    if (MenuEvents.IsScrolling && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved){
      Vector2 touchPosition = Input.GetTouch(0).position;
      MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(touchPosition);
	    // Example: a touch moving from world y 1.0 to 1.3 gives 0.3, lifting the container 0.3.
	    translation = MenuEvents.MouseWP.y - MenuEvents.OldMouseWP.y;
      scoreBoardTransform.Translate(Vector2.up * translation);       
      MenuEvents.OldMouseWP = MenuEvents.MouseWP; 
    } else {
      // Each frame moves the step toward zero by deltaTime and stops once it is 0.1 or less in
      // size, so 0.3 at 60 fps coasts for about 12 frames.
      if(Mathf.Abs(translation) > 0.1f){
        if(translation < 0){
		      translation += Time.deltaTime;
        }
        else if (translation > 0){          
          translation -= Time.deltaTime;
        }
		    scoreBoardTransform.Translate(Vector2.up * translation);
      }
      // Past a bound the coast is cancelled and the container eases to that snap point over about
      // 0.2 s, each bound using its own SmoothDamp velocity.
      if (scoreBoardTransform.position.y > TopSnapPoint.transform.position.y) 
      {        
        translation = 0f;
        scoreBoardTransform.position= Vector3.SmoothDamp(scoreBoardTransform.position, TopSnapPoint.transform.position, ref velocity, 0.2f);
      }
      else if (scoreBoardTransform.position.y < BottomSnapPoint.transform.position.y)
      {      
        translation = 0f;  
        scoreBoardTransform.position = Vector3.SmoothDamp(scoreBoardTransform.position, BottomSnapPoint.transform.position, ref velocity2, 0.2f);
      }  
    }
	}

  void OnMouseDown(){
    MenuEvents.IsScrolling = true;    
    Vector2 touchPosition = Input.mousePosition;      
    MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(touchPosition);
    MenuEvents.OldMouseWP = MenuEvents.MouseWP;
  }

  void OnMouseUp(){
    MenuEvents.IsScrolling = false;
  } 

  void OnEnable(){
    ScrollCamera.SetActive(true);
    ScrollCamera.GetComponent<ScrollCamera>().SetDrawCollider(transform.FindChild("Drag Area").GetComponent<BoxCollider2D>(), new Vector3(ScrollContainer.transform.position.x,0));
    ScrollCamera.GetComponent<Camera>().orthographicSize = 3.5f;
  }

  void OnDisable() {
    if (ScrollCamera != null){
    ScrollCamera.SetActive(false);}
  }  
}
