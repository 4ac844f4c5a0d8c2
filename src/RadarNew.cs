using UnityEngine;

/// <summary>
/// Draws a minimap with immediate mode GUI, placing blips by distance and bearing relative to
/// centerObject.
/// </summary>
public class RadarNew : MonoBehaviour
{
	public Texture blipPlayer1;
	public Texture blipPlayer2;
	public Texture blipPlayer3;
	public Texture blipPlayer4;
	Texture blipPlayer;
	public Texture blipFOV;
	public Texture blipLion;
	public Texture blipLioness;
	public Texture blipBear;
	public Texture blipBuffalo;
	public Texture blipZebra;
	public Texture blipElephant;
	public Texture blipRhino;
	public Texture blipFox;
	public Texture blipCat;
	public Texture blipSnake;
	public Texture blipDeer;
	public Texture blipWolf;
	public Texture blipHare;
	public Texture blipRat;
	public Texture blipStag;
	public Texture blipSheep;
	public Texture blipGoat;
	public Texture blipCompsognathus;
	public Texture blipDiplodocus;
	public Texture blipParasaurolophus;
	public Texture blipStegosaurus;
	public Texture blipVelociraptor;
	public Texture blipSabertooth;
	public Texture blipIceAgeMan;
	public Texture blipCyclop;
	public Texture blipCivilian02_StickAttack;
	public Texture blipSkeleton;
	public Texture blipSleepingArea;
	public Texture blipMate;
	public Texture radarBG;

	public Transform centerObject;
	public float radarZoom;


	private string tagFilter1 = "Type1Animal";
	private string tagFilter2 = "Type2Animal";
	private string tagFilter3 = "Type3Animal";
	private string tagFilter4 = "SleepingPlace";
	private string tagFilter5 = "Mate";

	private string removeString;

	private int index;

	private float radarXAdjustRatio;
	private float radarYAdjustRatio;

	private float radarX;
	private float radarY;
	private float radarUpdatedX;
	private float radarUpdatedY;

	private int originalBGLength;
	private int originalBGHeight;
	private float radarBGSize;


	private float radarBlipPos;
	private float radarBlipSize;
	private float radarUpdatedBlipSize;
	private float playerBlipPos;
	private float playerBlipSize;
	private float playerUpdatedBlipSize;
	private float playerFOVBlipPosX;
	private float playerFOVBlipPosY;
	private float playerFOVBlipSize;

	private GameObject[] gos1;
	private GameObject[] gos2;
	private GameObject[] gos3;
	private GameObject gos4;
	private GameObject gos5;

	private bool searchFlag;

	public float radarMaxDistance;





	// Use this for initialization
	void Start ()
	{
		centerObject = GameObject.FindWithTag ("Player").transform;

		removeString = "(Clone)";


		radarXAdjustRatio = 0.95f;
		radarYAdjustRatio = 5.6f;



		radarBGSize = 3f;		
		radarBlipSize = 35f;
		playerBlipSize = 10f;

		originalBGLength = 180;
		originalBGHeight = 183;
		playerBlipPos = 2.3f;
		radarBlipPos = 2.2f;

		playerFOVBlipPosX = 3f;
		playerFOVBlipPosY = 35f;
		playerFOVBlipSize = 20f;

		// With a ratio of 0.95, radarX is negative: on a 1920 wide screen it is 1920 minus 2021,
		// about -101.
		radarX = Screen.width - (Screen.width / radarXAdjustRatio);
		radarY = Screen.height / radarYAdjustRatio;


		radarUpdatedX = Screen.width / radarBGSize;
		radarUpdatedY = Screen.height / radarBGSize;

		// On a 1920 wide screen animal blips are about 55 pixels and player blips 1920 / 25, about
		// 77 pixels.
		radarUpdatedBlipSize = Screen.width / radarBlipSize;
		playerUpdatedBlipSize = Screen.width / (radarBlipSize - playerBlipSize);

		setSearchFlag ();
	}
	
	void OnGUI ()
	{
		GUI.DrawTexture (new Rect (radarX, radarY, (Screen.width / radarBGSize), (Screen.height / radarBGSize)), radarBG, ScaleMode.ScaleToFit, true);
		// More than one player blip is drawn if the player name contains several of these words.
		if(centerObject.name.Contains("Wolf")){
			drawBlip (centerObject.gameObject, blipPlayer1);
		}
		if (centerObject.name.Contains("Bear")) {
			drawBlip (centerObject.gameObject, blipPlayer2);
		}
		if (centerObject.name.Contains("Sabertooth")) {
			drawBlip (centerObject.gameObject, blipPlayer3);
		}
		if (centerObject.name.Contains("Elephant")) {
			drawBlip (centerObject.gameObject, blipPlayer4);
		}
		drawBlip (centerObject.gameObject, blipFOV);
		DrawBlipsForType1 (tagFilter1);
		DrawBlipsForType2 (tagFilter2);
		DrawBlipsForType3 (tagFilter3);
		DrawBlipSleepingArea (tagFilter4);
		DrawBlipMate (tagFilter5);
	}

	/// <summary>
	/// Tag searches run only for one second after this call; afterwards the cached arrays are
	/// redrawn, so animals spawned later stay off the radar until it is called again.
	/// </summary>
	public void setSearchFlag ()
	{
		searchFlag = true;
		Invoke ("resetSearchFlag", 1.0f);
	}

	private void resetSearchFlag ()
	{
		searchFlag = false;
	}

	void DrawBlipsForType1 (string tagName)
	{
		//Find all objects with given tag (Which is a GameObject array)
		if (searchFlag) {
		
			// Renaming the objects in place removes "(Clone)" for every other script that reads
			// their names.
			gos1 = GameObject.FindGameObjectsWithTag (tagName);
			for (int i = 0; i < gos1.Length; i++) {
				index = gos1 [i].name.IndexOf (removeString);
			
				gos1 [i].name = (index < 0) ? gos1 [i].name : gos1 [i].name.Remove (index, removeString.Length);
			}
		}
		// Runs every OnGUI call, so the first search must have filled gos1 or this throws.
		for (int i = 0; i < gos1.Length; i++) {
			if (gos1 [i].name.Equals ("Lion")) {

				drawBlip (gos1 [i], blipLion);

			} else if (gos1 [i].name.Equals ("Cyclop")) {

				drawBlip (gos1 [i], blipCyclop);

			} else if (gos1 [i].name.Equals ("Skeleton")) {

				drawBlip (gos1 [i], blipSkeleton);

			} else if (gos1 [i].name.Equals ("Bear")) {

				drawBlip (gos1 [i], blipBear);

			} else if (gos1 [i].name.Equals ("Buffalo")) {

				drawBlip (gos1 [i], blipBuffalo);

			} else if (gos1 [i].name.Equals ("Zebra")) {

				drawBlip (gos1 [i], blipZebra);

			} else if (gos1 [i].name.Equals ("Elephant")) {

				drawBlip (gos1 [i], blipElephant);

			} else if (gos1 [i].name.Equals ("Rhino")) {

				drawBlip (gos1 [i], blipRhino);

			} else if (gos1 [i].name.Equals ("Velociraptor")) {

				drawBlip (gos1 [i], blipVelociraptor);

			} else if (gos1 [i].name.Equals ("Diplodocus")) {

				drawBlip (gos1 [i], blipDiplodocus);

			} else if (gos1 [i].name.Equals ("Compsognathus")) {

				drawBlip (gos1 [i], blipCompsognathus);

			} else if (gos1 [i].name.Equals ("Parasaurolophus")) {

				drawBlip (gos1 [i], blipParasaurolophus);

			} else if (gos1 [i].name.Equals ("Stegosaurus")) {

				drawBlip (gos1 [i], blipStegosaurus);

			} else if (gos1 [i].name.Equals ("Sabertooth")) {

				drawBlip (gos1 [i], blipSabertooth);

			}
		}

	}


	void DrawBlipsForType2 (string tagName)
	{

		//Find all objects with given tag (Which is a GameObject array)
		if (searchFlag) {
			gos2 = GameObject.FindGameObjectsWithTag (tagName);
			for (int i = 0; i < gos2.Length; i++) {
				index = gos2 [i].name.IndexOf (removeString);
			
				gos2 [i].name = (index < 0) ? gos2 [i].name : gos2 [i].name.Remove (index, removeString.Length);
			}
		}
		for (int i = 0; i < gos2.Length; i++) {
			if(gos2[i].name.Equals("Fox")){
				
				drawBlip (gos2 [i], blipFox);
				
			}else if(gos2[i].name.Equals("Anaconda")){
				
				drawBlip (gos2[i], blipSnake);
				
			}
			else if(gos2[i].name.Equals("Civilian02_StickAttack")){
				
				drawBlip (gos2[i], blipCivilian02_StickAttack);
				
			}else if(gos2[i].name.Equals("WildCat")){
				
				drawBlip (gos2[i], blipCat);
				
			}else if(gos2[i].name.Equals("Wolf")){
				
				drawBlip (gos2[i], blipWolf);
				
			}else if(gos2[i].name.Equals("Deer")){
				
				drawBlip (gos2[i], blipDeer);
				
			}else if(gos2[i].name.Equals("Stag")){
				
				drawBlip (gos2[i], blipStag);
				
			}else if(gos2[i].name.Equals("Goat")){
				
				drawBlip (gos2[i], blipGoat);
				
			}
		}

	}

	void DrawBlipsForType3 (string tagName)
	{
		//Find all objects with given tag (Which is a GameObject array)
		if (searchFlag) {
			gos3 = GameObject.FindGameObjectsWithTag (tagName);
			for (int i = 0; i < gos3.Length; i++) {
				index = gos3 [i].name.IndexOf (removeString);
			
				gos3 [i].name = (index < 0) ? gos3 [i].name : gos3 [i].name.Remove (index, removeString.Length);
			}
		}
		for (int i = 0; i < gos3.Length; i++) {
			if (gos3 [i].name.Equals ("Wolf")) {

				drawBlip (gos3 [i], blipWolf);

			} else if (gos3 [i].name.Equals ("Bear")) {

				drawBlip (gos3 [i], blipBear);

			} else if (gos3 [i].name.Equals ("IceAgeMan")) {

				drawBlip (gos3 [i], blipIceAgeMan);

			} else if (gos3 [i].name.Equals ("Lion")) {

				drawBlip (gos3 [i], blipLion);

			} else if (gos3 [i].name.Equals ("Zebra")) {

				drawBlip (gos3 [i], blipZebra);

			} else if (gos3 [i].name.Equals ("Buffalo")) {

				drawBlip (gos3 [i], blipBuffalo);

			} else if (gos3 [i].name.Equals ("Stag")) {

				drawBlip (gos3 [i], blipStag);

			} else if (gos3 [i].name.Equals ("Sheep")) {

				drawBlip (gos3 [i], blipSheep);

			} else if (gos3 [i].name.Equals ("Hare")) {

				drawBlip (gos3 [i], blipHare);

			} else if (gos3 [i].name.Equals ("Deer")) {

				drawBlip (gos3 [i], blipDeer);
				
			}
		}

	}

	void DrawBlipSleepingArea (string tagName)
	{		
		
		if (searchFlag) {
			gos4 = GameObject.FindWithTag (tagName);
		}
		if (gos4 != null) {
			drawBlip (gos4, blipSleepingArea);
		}
	}

	void DrawBlipMate (string tagName)
	{
		if (searchFlag) {
			gos5 = GameObject.FindWithTag (tagName);
			// Returning skips the stale cached object, which may be a mate destroyed since.
			if (!gos5) {
				return;
			}
		}
		
		if (gos5 != null) {
			drawBlip (gos5, blipMate);
		}
	}

	/// <summary>
	/// Texture names choose the blip style, so renaming a texture asset changes how or whether it
	/// is drawn.
	/// </summary>
	void drawBlip (GameObject go, Texture aTexture)
	{
		Vector3 centerPos = centerObject.position;
		Vector3 otherPos = go.transform.position;
		//Distance from center object 
		float dist = Vector3.Distance (centerPos, otherPos); //how far
		//dx and dz is the x and z axis distance from the center to object you are checking 
		float dx = centerPos.x - otherPos.x;
		float dz = centerPos.z - otherPos.z;


		//angle between them along the y axis
		float deltaAngle = Mathf.Atan2 (dx, dz) * 180 / Mathf.PI - 270 - centerObject.eulerAngles.y;


		//x and z coordinates depending on angle
		float deltaX = dist * Mathf.Cos (deltaAngle * Mathf.Deg2Rad);	
		float deltaZ = dist * Mathf.Sin (deltaAngle * Mathf.Deg2Rad);

		//Blip pos now depends on angle from player.
		deltaX *= radarZoom * (radarUpdatedY / originalBGHeight);
		deltaZ *= radarZoom * (radarUpdatedY / originalBGHeight);

		// Objects beyond radarMaxDistance are not drawn at all rather than clamped to the edge.
		if (dist <= radarMaxDistance) {
			if (aTexture.name.Contains ("Player")) {
				GUI.DrawTexture (new Rect (radarX + (radarUpdatedX / playerBlipPos) + deltaX, radarY + (radarUpdatedY / playerBlipPos) + deltaZ, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
			}
			if (aTexture.name.Equals ("sleep")) {
				GUI.DrawTexture (new Rect (radarX + (radarUpdatedX / radarBlipPos) + deltaX, radarY + (radarUpdatedY / radarBlipPos) + deltaZ, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
			}
			if (aTexture.name.Contains ("mate")) {
				GUI.DrawTexture (new Rect (radarX + (radarUpdatedX / radarBlipPos) + deltaX, radarY + (radarUpdatedY / radarBlipPos) + deltaZ, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
			}
			// Player and arrow textures also pass this test unless named with "radar", so they can
			// be drawn twice in different sizes.
			if (!aTexture.name.Contains ("radar") && !aTexture.name.Equals ("sleep") && !aTexture.name.Contains ("mate")) {
				GUI.DrawTexture (new Rect (radarX + (radarUpdatedX / radarBlipPos) + deltaX, radarY + (radarUpdatedY / radarBlipPos) + deltaZ, radarUpdatedBlipSize, radarUpdatedBlipSize), aTexture);
			}
			if (aTexture.name.Contains ("arrow")) {
				GUI.DrawTexture (new Rect 
			                 (radarX + (radarUpdatedX / playerFOVBlipPosX) + deltaX, //radarX
					radarY + (radarUpdatedY / playerFOVBlipPosY) + deltaZ, //radarY
					Screen.width / (playerFOVBlipSize - playerBlipSize),
					Screen.width / (playerFOVBlipSize - playerBlipSize)
					), aTexture);
			}

		}
	}

	public void pause ()
	{
		// Moves the radar far off screen instead of disabling OnGUI, so searches and drawing still
		// run while paused.
		radarX = -1220;
		radarY = -1220;
	}

	public void resume ()
	{
		radarX = Screen.width - (Screen.width / radarXAdjustRatio);
		radarY = Screen.height / radarYAdjustRatio;
	}
}
