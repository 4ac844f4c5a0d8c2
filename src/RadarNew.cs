/*
 * Draws a minimap with IMGUI. Each OnGUI pass draws the background, the player blip, the
 * field-of-view blip and then blips for three tagged animal groups, the sleeping place and the
 * mate. Tag searches run only while searchFlag is set, for one second after setSearchFlag; in
 * between, the cached arrays and objects are redrawn. Found objects lose "(Clone)" from their
 * names so exact name checks can choose a texture. drawBlip turns each world offset into a radar
 * offset rotated by the player's yaw. pause and resume move the whole radar off-screen and back.
 */
using UnityEngine;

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


	/// <summary>
	/// Each tag has its own drawing method with its own set of accepted names; "Lion" appears in
	/// both the type 1 and type 3 sets.
	/// </summary>
	private string tagFilter1 = "Type1Animal";
	private string tagFilter2 = "Type2Animal";
	private string tagFilter3 = "Type3Animal";
	private string tagFilter4 = "SleepingPlace";
	private string tagFilter5 = "Mate";

	private string removeString;

	private int index;

	/// <summary>
	/// These are divisors of the screen size, used to place the radar's top-left corner.
	/// </summary>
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

	private GameObject[] type1Animals;
	private GameObject[] type2Animals;
	private GameObject[] type3Animals;
	private GameObject sleepingPlace;
	private GameObject mate;

	/// <summary>
	/// While this is true, every OnGUI call searches again, and OnGUI can run several times per
	/// frame.
	/// </summary>
	private bool searchFlag;

	/// <summary>
	/// World distance from the player beyond which drawBlip draws nothing.
	/// </summary>
	public float radarMaxDistance;





	// Use this for initialization
	void Start ()
	{
		// This replaces any centerObject set in the Inspector.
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

		// With a width of 1000, radarX is 1000 - 1052.6 = -52.6, so the radar starts just left of
		// the screen edge. With a height of 1080, radarY is about 192.9.
		radarX = Screen.width - (Screen.width / radarXAdjustRatio);
		radarY = Screen.height / radarYAdjustRatio;


		// The radar covers a third of the screen each way; at 1920x1080 that is 640x360. These
		// values are computed only here, and resume recomputes only radarX and radarY.
		radarUpdatedX = Screen.width / radarBGSize;
		radarUpdatedY = Screen.height / radarBGSize;

		// At a width of 1920, animal blips are about 54.9 pixels and player-size blips 1920/25 =
		// 76.8.
		radarUpdatedBlipSize = Screen.width / radarBlipSize;
		playerUpdatedBlipSize = Screen.width / (radarBlipSize - playerBlipSize);

		setSearchFlag ();
	}
	
	void OnGUI ()
	{
		GUI.DrawTexture (new Rect (radarX, radarY, (Screen.width / radarBGSize), (Screen.height / radarBGSize)), radarBG, ScaleMode.ScaleToFit, true);
		// These are separate checks: a name containing none of the four words gets no player blip,
		// and one containing two gets two.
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

	public void setSearchFlag ()
	{
		searchFlag = true;
		// Invoke finds the method by name, so renaming resetSearchFlag stops the flag from
		// clearing.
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
		
			type1Animals = GameObject.FindGameObjectsWithTag (tagName);
			for (int i = 0; i < type1Animals.Length; i++) {
				index = type1Animals [i].name.IndexOf (removeString);
			
				// This renames the scene object itself, for example "Lion(Clone)" to "Lion", so
				// later searches find it already stripped.
				type1Animals [i].name = (index < 0) ? type1Animals [i].name : type1Animals [i].name.Remove (index, removeString.Length);
			}
		}
		// Runs every OnGUI call, so the first search must have filled type1Animals or this throws.
		for (int i = 0; i < type1Animals.Length; i++) {
			// Names with no matching branch are skipped without a blip.
			if (type1Animals [i].name.Equals ("Lion")) {

				drawBlip (type1Animals [i], blipLion);

			} else if (type1Animals [i].name.Equals ("Cyclop")) {

				drawBlip (type1Animals [i], blipCyclop);

			} else if (type1Animals [i].name.Equals ("Skeleton")) {

				drawBlip (type1Animals [i], blipSkeleton);

			} else if (type1Animals [i].name.Equals ("Bear")) {

				drawBlip (type1Animals [i], blipBear);

			} else if (type1Animals [i].name.Equals ("Buffalo")) {

				drawBlip (type1Animals [i], blipBuffalo);

			} else if (type1Animals [i].name.Equals ("Zebra")) {

				drawBlip (type1Animals [i], blipZebra);

			} else if (type1Animals [i].name.Equals ("Elephant")) {

				drawBlip (type1Animals [i], blipElephant);

			} else if (type1Animals [i].name.Equals ("Rhino")) {

				drawBlip (type1Animals [i], blipRhino);

			} else if (type1Animals [i].name.Equals ("Velociraptor")) {

				drawBlip (type1Animals [i], blipVelociraptor);

			} else if (type1Animals [i].name.Equals ("Diplodocus")) {

				drawBlip (type1Animals [i], blipDiplodocus);

			} else if (type1Animals [i].name.Equals ("Compsognathus")) {

				drawBlip (type1Animals [i], blipCompsognathus);

			} else if (type1Animals [i].name.Equals ("Parasaurolophus")) {

				drawBlip (type1Animals [i], blipParasaurolophus);

			} else if (type1Animals [i].name.Equals ("Stegosaurus")) {

				drawBlip (type1Animals [i], blipStegosaurus);

			} else if (type1Animals [i].name.Equals ("Sabertooth")) {

				drawBlip (type1Animals [i], blipSabertooth);

			}
		}

	}


	void DrawBlipsForType2 (string tagName)
	{

		//Find all objects with given tag (Which is a GameObject array)
		if (searchFlag) {
			type2Animals = GameObject.FindGameObjectsWithTag (tagName);
			for (int i = 0; i < type2Animals.Length; i++) {
				index = type2Animals [i].name.IndexOf (removeString);
			
				type2Animals [i].name = (index < 0) ? type2Animals [i].name : type2Animals [i].name.Remove (index, removeString.Length);
			}
		}
		for (int i = 0; i < type2Animals.Length; i++) {
			if(type2Animals[i].name.Equals("Fox")){
				
				drawBlip (type2Animals [i], blipFox);
				
			}else if(type2Animals[i].name.Equals("Anaconda")){
				
				drawBlip (type2Animals[i], blipSnake);
				
			}
			else if(type2Animals[i].name.Equals("Civilian02_StickAttack")){
				
				drawBlip (type2Animals[i], blipCivilian02_StickAttack);
				
			}else if(type2Animals[i].name.Equals("WildCat")){
				
				drawBlip (type2Animals[i], blipCat);
				
			}else if(type2Animals[i].name.Equals("Wolf")){
				
				drawBlip (type2Animals[i], blipWolf);
				
			}else if(type2Animals[i].name.Equals("Deer")){
				
				drawBlip (type2Animals[i], blipDeer);
				
			}else if(type2Animals[i].name.Equals("Stag")){
				
				drawBlip (type2Animals[i], blipStag);
				
			}else if(type2Animals[i].name.Equals("Goat")){
				
				drawBlip (type2Animals[i], blipGoat);
				
			}
		}

	}

	void DrawBlipsForType3 (string tagName)
	{
		//Find all objects with given tag (Which is a GameObject array)
		if (searchFlag) {
			type3Animals = GameObject.FindGameObjectsWithTag (tagName);
			for (int i = 0; i < type3Animals.Length; i++) {
				index = type3Animals [i].name.IndexOf (removeString);
			
				type3Animals [i].name = (index < 0) ? type3Animals [i].name : type3Animals [i].name.Remove (index, removeString.Length);
			}
		}
		for (int i = 0; i < type3Animals.Length; i++) {
			if (type3Animals [i].name.Equals ("Wolf")) {

				drawBlip (type3Animals [i], blipWolf);

			} else if (type3Animals [i].name.Equals ("Bear")) {

				drawBlip (type3Animals [i], blipBear);

			} else if (type3Animals [i].name.Equals ("IceAgeMan")) {

				drawBlip (type3Animals [i], blipIceAgeMan);

			} else if (type3Animals [i].name.Equals ("Lion")) {

				drawBlip (type3Animals [i], blipLion);

			} else if (type3Animals [i].name.Equals ("Zebra")) {

				drawBlip (type3Animals [i], blipZebra);

			} else if (type3Animals [i].name.Equals ("Buffalo")) {

				drawBlip (type3Animals [i], blipBuffalo);

			} else if (type3Animals [i].name.Equals ("Stag")) {

				drawBlip (type3Animals [i], blipStag);

			} else if (type3Animals [i].name.Equals ("Sheep")) {

				drawBlip (type3Animals [i], blipSheep);

			} else if (type3Animals [i].name.Equals ("Hare")) {

				drawBlip (type3Animals [i], blipHare);

			} else if (type3Animals [i].name.Equals ("Deer")) {

				drawBlip (type3Animals [i], blipDeer);
				
			}
		}

	}

	void DrawBlipSleepingArea (string tagName)
	{		
		
		if (searchFlag) {
			// Takes a single object; outside the search window the last one found keeps being
			// drawn.
			sleepingPlace = GameObject.FindWithTag (tagName);
		}
		if (sleepingPlace != null) {
			drawBlip (sleepingPlace, blipSleepingArea);
		}
	}

	void DrawBlipMate (string tagName)
	{
		if (searchFlag) {
			mate = GameObject.FindWithTag (tagName);
			// When the search finds no mate, this returns early; later frames draw whatever mate
			// was cached.
			if (!mate) {
				return;
			}
		}
		
		if (mate != null) {
			drawBlip (mate, blipMate);
		}
	}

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

		if (dist <= radarMaxDistance) {
			// The rectangle's offset and size depend on words in the texture asset's name, so
			// renaming a texture changes how it is drawn.
			if (aTexture.name.Contains ("Player")) {
				GUI.DrawTexture (new Rect (radarX + (radarUpdatedX / playerBlipPos) + deltaX, radarY + (radarUpdatedY / playerBlipPos) + deltaZ, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
			}
			if (aTexture.name.Equals ("sleep")) {
				GUI.DrawTexture (new Rect (radarX + (radarUpdatedX / radarBlipPos) + deltaX, radarY + (radarUpdatedY / radarBlipPos) + deltaZ, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
			}
			if (aTexture.name.Contains ("mate")) {
				GUI.DrawTexture (new Rect (radarX + (radarUpdatedX / radarBlipPos) + deltaX, radarY + (radarUpdatedY / radarBlipPos) + deltaZ, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
			}
			// Any texture without "radar", "mate" or the exact name "sleep" gets this generic
			// blip, in addition to any branch above it matched.
			if (!aTexture.name.Contains ("radar") && !aTexture.name.Equals ("sleep") && !aTexture.name.Contains ("mate")) {
				GUI.DrawTexture (new Rect (radarX + (radarUpdatedX / radarBlipPos) + deltaX, radarY + (radarUpdatedY / radarBlipPos) + deltaZ, radarUpdatedBlipSize, radarUpdatedBlipSize), aTexture);
			}
			if (aTexture.name.Contains ("arrow")) {
				// At a width of 1920, the arrow is 1920/(20-10) = 192 pixels square, offset by a
				// third of the radar width and a thirty-fifth of its height.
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
		// Everything is drawn relative to radarX and radarY, so the whole radar moves off-screen
		// while OnGUI keeps running. The background's right edge stays below 0 for widths under
		// 3660.
		radarX = -1220;
		radarY = -1220;
	}

	public void resume ()
	{
		// This recomputes from the current screen size, so a resolution change made while paused
		// is picked up here.
		radarX = Screen.width - (Screen.width / radarXAdjustRatio);
		radarY = Screen.height / radarYAdjustRatio;
	}
}
