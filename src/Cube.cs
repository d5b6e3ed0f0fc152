/*
 * Animates one cube each frame and reports back to the main camera through SendMessage. A timed
 * cube counts down, then fades while sinking, and breakCube starts the same fade once health runs
 * out. killPlayer lifts the cube, shrinks it and drops it onto killPosition, while hideCude fades
 * it in place. Each fade ends in Destroy.
 */
using UnityEngine;

public class Cube : MonoBehaviour {
    private float speed = 0.1F; // speed for animation
    private float fadeOutAnimationDuration = 1f; // Animation Duration for fade out
    private float stopFallPosition = -50; // Position for stop falling
    public bool falling = false; // Falling Animation bool value.
	public bool isDied = false;
	public bool introAnimationWaiting = true;
	public bool goUp = true;
	public Vector3 killPosition = new Vector3(0, 0, 0);
	public bool killing = false;
	public float upDistance;
	public float upDelay;
	private float downSpeed = 0;
	public GameObject lifeTimeObject;
	private TextMesh lifeTimeText;
	public Font timerFont;
	private Material cubeMaterial;
	public CubeInfo cubeInfo = new CubeInfo();
    public ParticleSystem bornParticle;
    public ParticleSystem killParticle;
    public ParticleSystem doubleCubeChangeParticle;
    public ParticleSystem transportEnterParticle;
    public ParticleSystem transportExitParticle;
    public ParticleSystem playerLockParticle;
    public ParticleSystem finishParticle;
	public GameObject tutorialArrow;
	private bool cubeHideAnim = false;
    public AudioSource cubeAudio;
    /// <summary>
    /// Caches the renderer's material instance, which breakFadingOut later fades; only cubes with
    /// code "tm" get countdown text, so lifeTimeText stays null for the rest.
    /// </summary>
    void Start()
    {
        // Save cube material information
        cubeMaterial = GetComponent<MeshRenderer>().material;

		// set text field

		if(cubeInfo.cubeCode == "tm")
		{
			lifeTimeText = lifeTimeObject.GetComponent<TextMesh> ();
			lifeTimeText.text = cubeInfo.timeRemain.ToString("0");
		}
        
        if (cubeInfo.cubeCode == "t" || cubeInfo.cubeCode == "b" || cubeInfo.cubeCode == "d" || cubeInfo.cubeCode == "rm" || cubeInfo.cubeCode == "n" || cubeInfo.cubeCode == "l")
        {
            cubeAudio = GetComponent<AudioSource>();
            // Loading is requested only when the clip is neither loaded nor already loading, so no
            // second load is queued.
            if (cubeAudio.clip.loadState != AudioDataLoadState.Loaded && cubeAudio.clip.loadState != AudioDataLoadState.Loading)
            {
                cubeAudio.clip.LoadAudioData();
            }
        }
    }

	// Update is called once per frame
	void Update ()
	{
	    // Play falling animation when falling variable is true.
		if (falling)
		{
			breakFadingOut(false);
		}
		else if(cubeInfo.isTimer && !introAnimationWaiting)
		{
			// The countdown runs only after introAnimationWaiting is cleared; with timeRemain 3 at
			// 60 frames per second it reaches zero after about 180 frames.
			if(cubeInfo.timeRemain > 0)
			{
				cubeInfo.timeRemain -= Time.deltaTime;
				lifeTimeText.text = cubeInfo.timeRemain.ToString("0");
			}
			else
			{
				// At zero the text hides, a transparent shader makes the alpha fade visible,
				// falling starts the fade from the next frame, and the camera is told which
				// cubeRealCode to clear.
				lifeTimeText.gameObject.SetActive(false);
				falling = true;
				GetComponent<MeshRenderer>().material.shader = Shader.Find("Transparent/Diffuse");
				Camera.main.SendMessage("clearCubeFromObjects", cubeInfo.cubeRealCode);
			}
		}

		if(cubeInfo.isTimer && !introAnimationWaiting)
		{
			lifeTimeText.text = cubeInfo.timeRemain.ToString("0");
		}

		if(killing)
		{
			if(goUp)
			{
				// Each step is atan(upDistance/8) plus frame time, so from upDistance 5 the first
				// step is about 0.56 plus deltaTime, and steps shrink as upDistance drops; the
				// same factor pulls scale toward 0.2.
				float riseSpeed = Mathf.Atan(upDistance / 8) + Time.deltaTime;
				transform.Translate(Vector3.up * riseSpeed);
				transform.localScale = Vector3.Lerp (transform.localScale, new Vector3(0.2f, 0.2f, 0.2f), riseSpeed);
				upDistance -= riseSpeed;
				// Once the climb is used up, the cube turns fully transparent and the descent
				// phase begins after upDelay.
				if(upDistance <= 0)
				{
					goUp = false;
					Camera.main.SendMessage("playOlumAsagiSound");
					GetComponent<MeshRenderer>().material.shader = Shader.Find("Transparent/Diffuse");
					Material material = GetComponent<MeshRenderer>().materials[0];
					material.color = new Color (material.color.r, material.color.g, material.color.b, 0f);
				}
			}
			else
			{
				if(upDelay <= 0)
				{
					// downSpeed is the Lerp factor and grows by 4 per second, so after about 0.25
					// seconds it reaches 1, the cube lands on killPosition and the sequence ends.
					downSpeed += Time.deltaTime * 4;
					transform.position = Vector3.Lerp (transform.position, killPosition, downSpeed);
					if(Vector3.Distance(killPosition, transform.position) < 0.05f)
					{
						killing = false;
						Camera.main.SendMessage("killPlayerAnimation");
					}
				}
				else
				{
					upDelay -= Time.deltaTime;
				}
			}
		}

		if(cubeHideAnim)
		{
			breakFadingOut(true);
		}
	}

	/// <summary>
	/// After building cube, played it.
	/// </summary>
	public void activate()
	{
		// we made cube meshRenderer visible.
		transform.gameObject.SetActive(true);

        bornParticle.Play();
    }

    /// <summary>
    /// Break falling
    /// </summary>
    public void breakCube(int damage)
    {

        // Damage below current health only lowers it: health 2 with damage 1 leaves 1, while
        // damage equal to health, as with the default 1, kills the cube.
        if (cubeInfo.health > damage)
        {
            cubeInfo.health -= damage;
        }
        else
        {
            GetComponent<MeshRenderer>().material.shader = Shader.Find("Transparent/Diffuse");
            // set falling to be true.
            falling = true;

            isDied = true;
            cubeInfo.health = 0;

            if (cubeInfo.cubeCode == "l")
            {
                stopLockAnimation();
            }
        }
    }

    /// <summary>
    /// Breaks the falling animation.
    /// </summary>
    void breakFalling()
    {
        Vector3 newPosition = new Vector3(transform.position.x, -100f, transform.position.z);
        transform.position = Vector3.Lerp(transform.position, newPosition, speed * Time.deltaTime);
        // Add some rotation to animation
        transform.Rotate(new Vector3(0f, 150f * Time.deltaTime, 0f));
        // if y position is equal to stopFallPosition value, you just remove this cube.
        if (transform.position.y <= stopFallPosition)
        {
            falling = false;
            Destroy(transform.gameObject);
        }
    }

    void breakFadingOut(bool hide)
    {

		// Hiding fades in place; falling also slides toward y -30, covering roughly a tenth of the
		// remaining gap per second.
		if(!hide)
		{
			Vector3 newPosition = new Vector3(transform.position.x, -30f, transform.position.z);
			transform.position = Vector3.Lerp(transform.position, newPosition, speed * Time.deltaTime);
		}
        // Alpha drops by frame time over fadeOutAnimationDuration, so an opaque cube vanishes
        // after about one second and is then destroyed.
        cubeMaterial.color = new Color(cubeMaterial.color.r, cubeMaterial.color.g, cubeMaterial.color.b, cubeMaterial.color.a - (Time.deltaTime / fadeOutAnimationDuration));
        if (cubeMaterial.color.a <= 0)
        {
            falling = false;
			cubeHideAnim = false;
            Destroy(transform.gameObject);
        }
    }

    public void changeDoubleCubeMaterial()
    {
        if (cubeInfo.health > 1)
        {
            doubleCubeChangeParticle.Play();
        }
        Material material = Resources.Load("objects/Materials/Untitled-1", typeof(Material)) as Material;
        Renderer cubeRenderer = transform.GetComponent<Renderer>();
        cubeRenderer.sharedMaterial = material;
        // breakFadingOut fades the saved material, so it must be the one now on the renderer.
        cubeMaterial = cubeRenderer.material;
    }

	public void killPlayer()
	{
		// Resets every kill field so each call restarts the sequence in Update from upDistance 5
		// and a 0.3 second pause.
		killing = true;
		goUp = true;
		upDistance = 5f;
		upDelay = 0.3f;
		downSpeed = 0;
		killParticle.Play();
		Camera.main.SendMessage("playOlumYukariSound");
	}

    public void playLockAnimation()
    {
        playerLockParticle.gameObject.SetActive(true);
        playerLockParticle.Play();
    }

    public void stopLockAnimation()
    {
        playerLockParticle.gameObject.SetActive(false);
        playerLockParticle.Stop();
    }

	public void hideCude()
    {
		// The transparent shader makes the per-frame alpha fade visible.
		GetComponent<MeshRenderer>().material.shader = Shader.Find("Transparent/Diffuse");
		cubeHideAnim = true;
    }

	public void showArrow()
	{
		tutorialArrow.SetActive(true);
	}

	public void hideArrow()
	{
		tutorialArrow.SetActive(false);
	}
}
