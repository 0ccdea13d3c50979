/*
 * Draws the main menu with immediate-mode GUI each frame and sends each button to a scene, using
 * the saved "level" preference to decide whether Continue is active and whether New Game needs
 * confirmation. New Game only sets yesNo, and the reset itself runs on a later OnGUI pass, after
 * an "Are you sure?" prompt when progress exists.
 */
using UnityEngine;

public class scriptMainMenu : MonoBehaviour {

	public Rect rect;
	public Rect rect2;
	public Rect rect3;
	public Rect rect4;
	public Rect rect5;

	public GUIStyle buttonStyle;
	public GUIStyle buttonStyle2;
	public GUIStyle buttonStyle3;
	public GUIStyle buttonStyle4;
	public GUIStyle buttonStyle5;

	public object loadedLevel;
	public GUIStyle tooltipStyle;

	public Rect rectangleTooltip;

	int x;
	int y;
	public bool yesNo;
	public int volume;

	public virtual void Start (){
		// Stores the current scene index plus one, boxed as an object; for example, scene 0 gives
		// 1.
		loadedLevel = Application.loadedLevel;
		loadedLevel = (int)loadedLevel + 1;
		
	}
	
	public virtual void Update (){
	}
	
	public virtual void OnGUI (){

		// A saved level of 1 or less means no progress, so Continue is drawn grey and loses its
		// hover background.
		if(PlayerPrefs.GetInt("level") <=1){
			buttonStyle2.normal.textColor = new Color32(179, 183, 183, 255);
			buttonStyle2.hover.background = null;
		}else{
			buttonStyle2.normal.textColor = new Color32(255, 255, 255, 255);
		}

		if(yesNo && PlayerPrefs.GetInt("level") > 1){
			GUI.Label (rectangleTooltip, "Are you sure?", tooltipStyle);
			if(GUI.Button(new Rect(350, 210, 50, 24), "Yes", tooltipStyle)){
				print("Yes");
				PlayerPrefs.SetInt("level", 1);
				PlayerPrefs.SetInt("MaxLevel", 1);
				// The key formats differ: level 3 clears "Level 3highscore" and "Level3Stars". The
				// two loops together cover levels 1 to 24.
				for(int i = 1; i <= 12; i++){
					PlayerPrefs.DeleteKey("Level "+i+"highscore");
					PlayerPrefs.DeleteKey("Level"+i+"Stars");
				}
				for(int i = 13; i <= 24; i++){
					PlayerPrefs.DeleteKey("Level "+(i)+"highscore");
					PlayerPrefs.DeleteKey("Level"+(i)+"Stars");
				}
				Application.LoadLevel("Intro");
				yesNo = false;
			}
			if(GUI.Button(new Rect(400, 210, 50, 24), "No", tooltipStyle)){
				print("No");
				yesNo = false;
			}
		}else if(yesNo && PlayerPrefs.GetInt("level") <= 1){
			PlayerPrefs.SetInt("level", 1);
			PlayerPrefs.SetInt("MaxLevel", 1);
			for(int i = 1; i <= 12; i++){
				PlayerPrefs.DeleteKey("Level "+i+"highscore");
				PlayerPrefs.DeleteKey("Level"+i+"Stars");
			}
			for(int i = 13; i <= 24; i++){
				PlayerPrefs.DeleteKey("Level "+(i)+"highscore");
				PlayerPrefs.DeleteKey("Level"+(i)+"Stars");
			}
			Application.LoadLevel("Intro");
			yesNo = false;
		}

		if(GUI.Button(rect, "New Game", buttonStyle)){

			yesNo = true;
		}

		if(GUI.Button(rect2, "Continue", buttonStyle2)){
			// The saved level is also the scene index that gets loaded.
			if(PlayerPrefs.GetInt("level") > 1){
				Application.LoadLevel(PlayerPrefs.GetInt("level"));
			}

		}

		if(GUI.Button(rect4, "Credits", buttonStyle4)){
			Application.LoadLevel("Credits");
			
		}


		if(GUI.Button(rect3, "Level Select", buttonStyle3)){
			Application.LoadLevel("LevelSelect");
			
		}
		
		if(GUI.Button(rect5, "Exit", buttonStyle5)){
			Application.Quit();
		}
		
	}
	
	public virtual void Main (){
	}
}
