using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Three-reel slot machine driven by the start/stop keys or a swipe; reels stop left to right and
/// the result text and panel follow the third stop.
/// </summary>
public class SlotMachineProgram: MonoBehaviour {
	public string resourcesFolderName = "Slot_Icons";
	public Text text;
	public GameObject panel;
	public string startButton = "q";
	public string stopButton = "e";
	public float slotSpeed=12f;
	public float minSpinSeconds = 1.5f;
	public float maxSpinSeconds = 4;
	public Texture[] icons;
	private int index;
	private Material mat1;
	private Material mat2;
	private Material mat3;
	private Transform r1;
	private Transform r2;
	private Transform r3;
	private Transform speed1;
	private Transform speed2;
	private Transform speed3;
	private Transform button1;
	private Transform button2;
	private Transform button3;
	private bool stop;
	private Transform nrBoard;
	private Transform nr1;
	private Transform nr2;
	private Transform nr3;
	private Transform nr4;
	private bool winBoardRuns;
	private Transform fLight;
	private bool flashLightTurning;
	private Transform arrowBoard;
	private Transform backG;
	private Color back_Col1=Color.white;
	private Color back_Col2=Color.grey;
	private Color backRefCol;
	private Color backMainCol;
	private bool colorCoroutine;
	public bool useBackBlendColor=true;
	public Color secFadeColor=Color.magenta;
	public float colorBlendSpeed=1f;
	public AudioClip leverPullClip;
	public AudioClip buttonPress1Clip;
	public AudioClip buttonPress2Clip;
	public AudioClip rollStopClip;
	public AudioClip lose1Clip;
	public AudioClip lose2Clip;
	public AudioClip freeGameClip;
	public AudioClip winClip;
	public AudioClip resetMachineClip;
	private bool running1;
	private bool running2;
	private bool running3;
	private bool machineRuns;
	private bool _jackPot;
	public bool coin;
	// Use this for initialization
	void Start () {
		// Get objects
		foreach (Transform n in transform){
			// arrows pointing the button
			if (n.name=="arrow_board"){
				arrowBoard=n;
			}
			// Buttons images referenced
			if (n.name=="button_1"){
				button1=n;
			}				
			
			if (n.name=="button_2"){
				button2=n;
			}				
			
			if (n.name=="button_3"){
				button3=n;
			}
			// Flashlight for animation
			if (n.name=="flashLight"){
				fLight=n;
			}
			// winning numbers prefabs
			if (n.name=="nr_1"){
				nr1=n;
			}				
			
			if (n.name=="nr_2"){
				nr2=n;
			}				
			
			if (n.name=="nr_3"){
				nr3=n;
			}	
			
			if (n.name=="nr_4"){
				nr4=n;
			}					
			// slot heads
			if (n.name=="nr_board"){
				nrBoard=n;
			}
			// roller reference
			if (n.name=="roll_1"){
				r1=n;
			}				
			
			if (n.name=="roll_2"){
				r2=n;
			}
			
			if (n.name=="roll_3"){
				r3=n;
			}
			// background reference
			if (n.name=="slotM_back"){
				backG=n;
			}
			// speed icons object
			if (n.name=="speed_1"){
				speed1=n;
			}				
			
			if (n.name=="speed_2"){
				speed2=n;
			}
			
			if (n.name=="speed_3"){
				speed3=n;
			}
			
		}		
		
		//Get Resource Slot Icons
		Object[] si = Resources.LoadAll(resourcesFolderName);

		// Only Texture assets are expected in the resources folder; any other asset type makes
		// this cast throw.
		icons = new Texture[si.Length];
		
		for (int i = 0; i < si.Length; i++) 
			icons[i] = (Texture) si[i];
		
		// Renderer.material gives each reel its own material instance, so changing one reel's
		// texture leaves the others alone.
		mat1 = r1.GetComponent<Renderer> ().material;
		mat2 = r2.GetComponent<Renderer> ().material;
		mat3 = r3.GetComponent<Renderer> ().material;

		index = 0;
		nrBoard.gameObject.SetActive(false);
		// flashlight parameters
		fLight.GetComponent<Renderer> ().material.SetColor ("_Color", Color.black);
		// activating and deactivating
		speed1.gameObject.SetActive (false);
		speed2.gameObject.SetActive (false);
		speed3.gameObject.SetActive (false);

	}
	/// <summary>
	/// Every reel shares one index, so reels still spinning show the same icon until they stop one
	/// by one.
	/// </summary>
	void LateUpdate () {
		
		// no icons -no run
		if (icons.Length == 0)
			return;
		
		// BackColor animation - optional
		if (useBackBlendColor){
			if (!colorCoroutine)
				StartCoroutine(BackColorBlend());
			backMainCol=Color.Lerp(backMainCol,backRefCol,Time.deltaTime*colorBlendSpeed);	
			backG.GetComponent<Renderer>().material.color=backMainCol;
		}
		
		// GUI time!
		
		if (Input.GetKeyDown(startButton)&& machineRuns==false){
			// Lets run the Luck scrypt while active all three buttons
			StartCoroutine(Luck());
			// lever animation is all you need
			gameObject.GetComponent<Animation>().Play();
		}else if (running3){
			// Play the Slot Machine 
			// increase speed slowly
			index = (int)(Time.deltaTime + slotSpeed);
			// wrap the index to the number of icons
			index = index % icons.Length;
			mat3.mainTexture = icons[index];
			// start icon speed
			slotSpeed++;
			// blinking buttons
			if (Time.time % 1.9f <1f){
				button3.gameObject.active=false;
			}else{
				button3.gameObject.active=true;
			}
			if (running2){
				// blinking button
				if (Time.time % 1.7f <1f){
					button2.gameObject.active=false;
				}else{
					button2.gameObject.active=true;
				}
				mat2.mainTexture = icons[index];
				if (running1){
					// blinking button
					if (Time.time % 1.6f <1f){
						button1.gameObject.active=false;
					}else{
						button1.gameObject.active=true;
					}
					mat1.mainTexture = icons[index];
				}
			}
			// Resetting to 100 keeps slotSpeed from growing without bound while the reels spin.
			if (slotSpeed > 1000){
				slotSpeed = 100;
			}
		}
		
		// Flashlight Animation
		if (flashLightTurning){
			fLight.Rotate(Vector3.up*(600*Time.deltaTime));
			if (_jackPot){
				if (Time.time % 2 <1f){
					nrBoard.gameObject.active=true;
				}else{
					nrBoard.gameObject.active=false;
				}
				if (Time.time % 1.7f <1f){
					button1.gameObject.active=false;
					button2.gameObject.active=false;
					button3.gameObject.active=false;
				}else{
					button1.gameObject.active=true;
					button2.gameObject.active=true;
					button3.gameObject.active=true;
				}
			}
		}
		
		// Arrow guide
		if (Time.time % 2f <1f && machineRuns==false){
			arrowBoard.gameObject.active=true;
		}else{
			arrowBoard.gameObject.active=false;
		}
		
		// Stopping one by one button
		
		if (Input.GetKeyDown (stopButton) && machineRuns){
			// Each key press stops only the leftmost reel still spinning, and sets stop so the
			// remaining waits in Luck shrink to 0.4 seconds.
			if (running1){
				// Loop manager through all the codes reaching the end of the slot "Stop"
				stop=true;
				running1=false;
				speed1.gameObject.active=false;
				button1.gameObject.active=true;
				// Play clip if there's one
				if (buttonPress1Clip!=null){
					gameObject.GetComponent<AudioSource>().clip=buttonPress1Clip;
					gameObject.GetComponent<AudioSource>().Play();					
				}
			}else if (running2){
				// Loop manager through all the codes reaching the end of the slot "Stop"
				stop=true;
				running2=false;
				speed2.gameObject.active=false;
				button2.gameObject.active=true;
				// Play clip if there's one
				if (buttonPress2Clip!=null){
					gameObject.GetComponent<AudioSource>().clip=buttonPress2Clip;
					gameObject.GetComponent<AudioSource>().Play();					
				}
			}else if (running3){
				// Loop manager through all the codes reaching the end of the slot "Stop"
				stop=true;
				running3=false;
				speed3.gameObject.active=false;
				button3.gameObject.active=true;
				nrBoard.gameObject.active=false;
				gameObject.GetComponent<AudioSource>().clip=buttonPress1Clip;
				gameObject.GetComponent<AudioSource>().Play();				
			}
		}
	}
	
	// This little bugger make this assembly  run
	IEnumerator Luck(){
		
		machineRuns=true;
		// check for lever pull audio clip and play it
		if (leverPullClip != null){
			gameObject.GetComponent<AudioSource>().clip=leverPullClip;
			gameObject.GetComponent<AudioSource>().Play();			
		}
		
		// start the win board animation unless it already runs
		if (winBoardRuns==false){
			StartCoroutine("WinBoard");
		}
		running1 = true;
		running2 = true;
		running3 = true;
		// Tell to show the rapid hidden icons
		speed1.gameObject.active=true;
		speed2.gameObject.active=true;
		speed3.gameObject.active=true;
		// show the win board
		nrBoard.gameObject.active=true;
		// stop is read before each wait, so a key press only shortens the waits that begin after
		// it.
		if (stop==false){
			// Seconds to run
			yield return new WaitForSeconds(Random.Range(minSpinSeconds,maxSpinSeconds));
		}else{
			yield return new WaitForSeconds (.4f);
		}
		
		speed1.gameObject.active=false;
		button1.gameObject.active=true;
		// Unlock co-routine
		running1 = false;
		// If there's a clip, play it
		if (rollStopClip != null){
			gameObject.GetComponent<AudioSource>().clip=rollStopClip;
			gameObject.GetComponent<AudioSource>().Play();			
		}
		// While the user doesn't stop do this
		if (stop==false){
			yield return new WaitForSeconds(Random.Range(minSpinSeconds,maxSpinSeconds));
		}else{
			yield return new WaitForSeconds (.4f);
		}
		
		speed2.gameObject.active=false;
		button2.gameObject.active=true;
		running2 = false;
		if (rollStopClip != null){
			gameObject.GetComponent<AudioSource>().clip=rollStopClip;
			gameObject.GetComponent<AudioSource>().Play();			
		}		
		// Button 3 runs until finished growing moments
		if (stop==false){
			// Lets keep runing
			yield return new WaitForSeconds(Random.Range(minSpinSeconds,maxSpinSeconds));
		}else{
			// Finished
			yield return new WaitForSeconds (.4f);
		}
		// clear user command to have a flash in next pull
		stop=false;
		speed3.gameObject.active=false;
		button3.gameObject.active=true;
		running3 = false;
		if (rollStopClip != null){
			gameObject.GetComponent<AudioSource>().clip=rollStopClip;
			gameObject.GetComponent<AudioSource>().Play();			
		}
		
		// Control for game modes
		
		// first two rollers equal give a free game, one more equal lights up jackpot
		if (mat1.mainTexture.name==mat2.mainTexture.name){
			//and bort of third roller equal for jackpot
			if (mat2.mainTexture.name==mat3.mainTexture.name){
			StartCoroutine(Jackpot());
			}
			// animation for free game plus, skipped while the jackpot's runs
			StartCoroutine(FreeGame());
		}else{
			// no luck for next time
			StartCoroutine(NoLuck());
		}
		// Options runs straight away and does not wait for the FreeGame, Jackpot or NoLuck
		// coroutines to finish.
		Options();
		nrBoard.gameObject.SetActive(false);
		// Clearing machineRuns last ends the WinBoard loop and re-enables the start key and swipe.
		machineRuns=false;
	}

	void OnEnable ()
	{
		Swipe.OnSwiped += StartMachine;
	}

	void OnDisable ()
	{
		Swipe.OnSwiped -= StartMachine;
	}

	/// <summary>
	/// A swipe starts a spin only when a coin is available and no spin is running; the coin is used
	/// up at once.
	/// </summary>
	public void StartMachine ()
	{
		if (!machineRuns && coin) {
			coin = false;
			text.text = string.Empty;
			StartCoroutine (Luck());
			// lever animation is all you need
			gameObject.GetComponent<Animation> ().Play ();
		}
	}

	void Options ()
	{
		//Check the sum textures (3,2,1)
		if (CheckNumber ("06_n") == 3) {
			text.text = "Gana $150.000";
		} else if (CheckNumber ("06_n") == 2) {
			text.text = "Gana $50.000";
		} else if (CheckNumber ("06_n") == 1 && CheckNumber ("07_bomb") == 1) {
			text.text = "Gana $10.000";
		} else if (CheckNumber ("06_n") == 1) {
			text.text = "Gana $20.000";
		} else if (CheckNumber ("07_bomb") == 3) {
			text.text = "Perdiste $150.000";
		} else if (CheckNumber ("07_bomb") == 2) {
			text.text = "Perdiste $50.000";
		} else if (CheckNumber ("07_bomb") == 1) {
			text.text = "Perdiste $20.000";
		} else if (
			CheckNumber (icons [0].name) == 3 ||
			CheckNumber (icons [1].name) == 3 ||
			CheckNumber (icons [2].name) == 3 ||
			CheckNumber (icons [3].name) == 3 ||
			CheckNumber (icons [4].name) == 3) {
			text.text = "Tira de nuevo";
			coin = true;
		} else {
			text.text = "Mejor suerte la próxima";
		}

		Invoke ("OpenPanel", .5f);
	}

	void OpenPanel ()
	{
		panel.SetActive (true);
		text.gameObject.transform.parent.gameObject.SetActive (true);
	}

	/// <summary>
	/// Counts how many of the three reels show the texture with this name, from 0 to 3.
	/// </summary>
	int CheckNumber (string name)
	{
		string [] tempArray = new string [] {
			mat1.mainTexture.name,
			mat2.mainTexture.name,
			mat3.mainTexture.name
		};

		int count = 0;

		for (int i = 0; i < tempArray.Length; i++) {
			if (tempArray[i] == name)
				count++;
		}

		return count;
	}
			
	// Triple Jackpot Effect
	IEnumerator Jackpot(){
		_jackPot=true;
		flashLightTurning = true;
		fLight.GetComponent<Renderer> ().material.SetColor ("_Color", Color.white);
		// Kill winboard animation
		StopCoroutine("WinBoard");
		winBoardRuns=false;
		if (winClip!=null){
			gameObject.GetComponent<AudioSource>().clip=winClip;
			gameObject.GetComponent<AudioSource>().Play();			
		}
		// Depending on which texture shows the inspector-indicated-prefab will light for the user
		
		if (mat1.mainTexture==icons[0]){
			nrBoard.position=nr2.position;
		}
		
		if (mat1.mainTexture==icons[1]){
			nrBoard.position=nr4.position;
		}
		
		if (mat1.mainTexture==icons[2]){
			nrBoard.position=nr1.position;
		}
		
		if (mat1.mainTexture==icons[3]){
			nrBoard.position=nr4.position;
		}
		
		if (mat1.mainTexture==icons[4]){
			nrBoard.position=nr1.position;
		}
		
		if (mat1.mainTexture==icons[5]){
			nrBoard.position=nr3.position;
		}
		
		//turn off the prefab and the flashlight
		
		yield return new WaitForSeconds (4.5f);
		fLight.GetComponent<Renderer> ().material.SetColor ("_Color", Color.black);
		flashLightTurning = false;
		_jackPot=false;
	}
	IEnumerator FreeGame(){
		// Only animate when no Jackpot animation is running
		if (_jackPot==false){
			flashLightTurning = true;
			fLight.GetComponent<Renderer> ().material.SetColor ("_Color", Color.white);
			// Check for an AudioClip and play it
			if (freeGameClip!=null){
			gameObject.GetComponent<AudioSource>().clip=freeGameClip;
			gameObject.GetComponent<AudioSource>().Play();
			}
			// Animate for 2.5 sec. 
			yield return new WaitForSeconds (2.5f);
			//return original state
			fLight.GetComponent<Renderer> ().material.SetColor ("_Color", Color.black);
			flashLightTurning = false;
		}
	}
	
	// No luck animation
	
	IEnumerator NoLuck(){
		// The Machine will play one of the two lose clips
		if (lose1Clip!=null && lose2Clip!=null){
			if (Time.time % 2 <1f){
				gameObject.GetComponent<AudioSource>().clip=lose1Clip;
			}else{
				gameObject.GetComponent<AudioSource>().clip=lose2Clip;
			}
			gameObject.GetComponent<AudioSource>().Play();			
		}
		//wait for 0,3seconds
		yield return new WaitForSeconds (.3f);
	}

	// Background color animation

	IEnumerator BackColorBlend(){
		colorCoroutine=true;
		
		back_Col2=secFadeColor;
		backRefCol=Color.Lerp(back_Col1,back_Col2,Random.value);
		yield return new WaitForSeconds (Random.Range (1.5f,2.5f));
		back_Col2=Color.white;
		backRefCol=Color.Lerp(back_Col1,back_Col2,Random.value);
		yield return new WaitForSeconds (Random.Range (1.5f,2.5f));		
		
		colorCoroutine=false;
	}

	// Win board animation
	IEnumerator WinBoard(){
		// run while no jackpot is activated and the machine is still playing
		while (_jackPot==false && machineRuns){
			// flag
			winBoardRuns=true;
			// change 4 positions reading from inspector-indicated prefabs
			nrBoard.position=nr4.position;
			yield return new WaitForSeconds (.3f);
			nrBoard.position=nr3.position;
			yield return new WaitForSeconds (.3f);
			nrBoard.position=nr2.position;
			yield return new WaitForSeconds (.3f);
			nrBoard.position=nr1.position;
			yield return new WaitForSeconds (.3f);
			//Loop is inside the while statement so this needs to stay for a new check for jackpot, machine ending and restart 
			winBoardRuns=false;
		}
	}
}
