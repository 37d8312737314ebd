/*
 * Drives a camera that frames two fighters: each frame Update moves a pivot transform (target),
 * then places this camera behind the pivot at a set distance and a damped height, and turns it to
 * look at the pivot. The flags obrot, fight and winShow choose how the pivot and the wanted angle,
 * height and distance are set: spinning over the ring before the fight, tracking the midpoint
 * between the players, or orbiting the winner. Coroutines change these flags over time:
 * waitFirstTalk moves from the ring spin to the fight, and slowMotion briefly lowers
 * Time.timeScale. startt must run after player1, player2 and target are assigned.
 */
using UnityEngine;
using System.Collections;

public class cameraFollow : MonoBehaviour {
	
	/// <summary>
	/// Start overwrites any value set here with the boxing component found on the main camera.
	/// </summary>
	public boxing box;
	
	public Transform target;
	
	//add this to how much it is away from the target
	private float height = 0.4f;

	/// <summary>
	/// Horizontal offset of the camera behind the pivot. In the fight it is half the players'
	/// separation plus 0.47, so players 3 units apart give 1.97.
	/// </summary>
	private float distance;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	/// <summary>
	/// Starts true, so Update runs the ring-spin branch until waitFirstTalk clears it.
	/// </summary>
	public bool obrot = true;

	public GameObject player1;
	public GameObject player2;

	private float wantedRotationAngle;
	private float wantedHeight;
	
	private float currentRotationAngle;
	private float currentHeight;
	
	private Quaternion currentRotation;

	// the location of the target
	private Vector3 vecTarget = new Vector3(0.0F, 0.0F, 0.0F);
	private Vector3 vecHeight = new Vector3(0.0F, 0.0F, 0.0F);
	
	private float wantedDistance;
	
	public bool fight;
	
	private Vector3 vecObrot = new Vector3(0.0F, 0.0F, 0.0F);
	
	private Vector3 targetNewPosition = new Vector3(0.0F, 0.0F, 0.0F);
	
	private bool showRing = true;
	
	private bool showPlayer1 = false;
	private bool showPlayer2 = false;
	
	// slow motion
	private float tajm;
	private bool czySlow = false;
	
	public bool winShow = false;
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		
		box = Camera.main.GetComponent(typeof(boxing)) as boxing;
	}
	
	public void startt()
	{
		Animate.Instance.Finished += anim_finished;
		// Midpoint of the players, e.g. x values 0 and 2 give 1.
		vecTarget.x = (player1.transform.position.x + player2.transform.position.x)/2;
		vecTarget.y = (player1.transform.position.y + player2.transform.position.y)/2;
		vecTarget.z = (player1.transform.position.z + player2.transform.position.z)/2;
		target.transform.position = vecTarget;
	}
	
	// Animate callback
	void anim_finished(string id)
	{
		if (id == "1")
        {
        }
	}

    public void startTest()
    {
        StartCoroutine(waitFirstTalk(1.8f));
    }

    public void startFirstTalk(float czas)
    {
        StartCoroutine(waitFirstTalk(czas));
    }
	
	// waiting for first talk, what camera do after
	private IEnumerator waitFirstTalk(float czas) 
    {
        // The countdown starts 1.5 seconds before the flags switch, e.g. czas 1.8 gives 0.3 s,
        // then 1.5 s more.
        yield return new WaitForSeconds(czas - 1.5f);
        // zacznij odliczanie
        box.start_odliczanie();
        yield return new WaitForSeconds(1.5f);
        // Clearing showRing and obrot and setting fight hands Update over to the fight branch from
        // the next frame.
        showRing = false;
        fight = true;
        obrot = false;
        height = 0.2f;
	}
	
	/***************************************************************/
	// slow motion
	public void slowMotionStart(float tajmm)
    {
        tajm = tajmm;
        StartCoroutine ("slowMotion");
    }
	
	private IEnumerator slowMotion() 
    {
		// With tajm 3, it waits 2 s. The slow phase then lasts tajm/12 = 0.25 scaled seconds,
		// which is about 2.8 real seconds at a time scale of 0.09, because WaitForSeconds counts
		// scaled time.
		yield return new WaitForSeconds(tajm - tajm/3);
        if (box.actualAnim == "super_power3" || box.actualAnim == "super_power2" || box.actualAnim == "super_power1")
        {
            
            czySlow = true;
            Time.timeScale = 0.09F;
            }
        yield return new WaitForSeconds(tajm/12);
		// Time.timeScale is reset even when no super_power animation triggered the slow phase.
		czySlow = false;
		Time.timeScale = 1F;
	}
	
	// start a new round
	public void newRound()
	{
		height = 0.2f;
	}
	
	/* player win */
	public void playerWin(string playerName)
	{
		if (playerName == "left")
		{
			fight = false;
			targetNewPosition = player1.transform.position;
			winShow = true;
			vecObrot = transform.eulerAngles;
		}
		else if (playerName == "right")
		{
			fight = false;
			targetNewPosition = player2.transform.position;
			winShow = true;
			vecObrot = transform.eulerAngles;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (target == null)
			return;
		
		// The three branches are separate ifs, not else-ifs. When more than one flag is set, the
		// later branch overwrites the wanted values.
		if (winShow)
        {
			// Using deltaTime as the lerp factor moves the pivot a small part of the remaining gap
			// each frame, so it eases toward the winner.
			vecTarget.x = Mathf.Lerp(target.position.x, targetNewPosition.x, Time.deltaTime );
			vecTarget.y = Mathf.Lerp(target.position.y, targetNewPosition.y, Time.deltaTime );
			vecTarget.z = Mathf.Lerp(target.position.z, targetNewPosition.z, Time.deltaTime );
			target.position = vecTarget;
			target.transform.rotation =  Quaternion.Euler(vecObrot);
			distance = Mathf.Lerp (distance,1.3f,heightDamping*Time.deltaTime);
			height = 0.4f;
			// The pivot's yaw feeds wantedRotationAngle, so lowering it 2 degrees per frame makes
			// the camera orbit. The change takes effect on the next frame, because the rotation
			// was already applied above.
			vecObrot.y -= 2; //add up to rotate around player
			if (vecObrot.y == 0)
            {
			
            }
			wantedRotationAngle = target.eulerAngles.y;
			wantedHeight = target.position.y + height;
			
			currentRotationAngle = transform.eulerAngles.y;
			currentHeight = transform.position.y;
        }
		
		// before fight
		if (obrot)
        {
            // The y value here is left from the previous frame; the ring case sets vecTarget.y
            // only after the position has been assigned.
            vecTarget.x = (player1.transform.position.x + player2.transform.position.x) / 2;
            vecTarget.z = (player1.transform.position.z + player2.transform.position.z) / 2;
            target.transform.position = vecTarget;
            target.transform.rotation = Quaternion.Euler(vecObrot);
            if (showRing)
            {
                // A randArena value outside 0–2 keeps the previous height and distance, and stops
                // the spin.
                if (box.randArena == 0)//light ring
                {
                    vecTarget.y = 1.9f;
                    height = 0.5f;
                    distance = 4.5f;
                    vecObrot.y += 1.8f; //add up to rotate around player
                }
                if (box.randArena == 1)//dark ring
                {
                    vecTarget.y = 1.9f;
                    height = 0.5f;
                    distance = 5.5f;
                    vecObrot.y += 1.8f; //add up to rotate around player
                }
                if (box.randArena == 2)//abstract ring
                {
                    vecTarget.y = 1f;
                    height = 0.1f;
                    distance = 5;
                    vecObrot.y += 1.8f; //add up to rotate around player
                }

            }
            wantedRotationAngle = target.eulerAngles.y;
            wantedHeight = target.position.y + height;

            currentRotationAngle = transform.eulerAngles.y;
            currentHeight = transform.position.y;
        }
		
		// during fight
		if (fight)
        {
            vecTarget.x = (player1.transform.position.x + player2.transform.position.x) / 2;
            vecTarget.y = 0.78f;
            vecTarget.z = (player1.transform.position.z + player2.transform.position.z) / 2;
            target.transform.position = vecTarget;

            distance = Vector3.Distance(player1.transform.position, player2.transform.position) / 2 + 0.47f;
            // The angle follows player1's yaw, offset by 78 degrees, which places the camera to
            // the side of the fight.
            wantedRotationAngle = player1.transform.eulerAngles.y - 78;
            wantedHeight = target.position.y + height;

            currentRotationAngle = transform.eulerAngles.y;
            currentHeight = transform.position.y;
        }
		
		
		// LerpAngle takes the short way across the wrap, e.g. from 350 to 10 it passes through 0.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle,wantedRotationAngle,rotationDamping*Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight,wantedHeight,heightDamping*Time.deltaTime);
		currentRotation = Quaternion.Euler(0,currentRotationAngle,0);
		
		transform.position = target.position;
		// The offset is purely horizontal because the rotation is yaw-only. The y value is then
		// replaced by the damped height.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		vecHeight = transform.position;
		vecHeight.y = currentHeight;
		transform.position = vecHeight;
		
		transform.LookAt (target);
		
		// The field of view eases toward 50 during slow motion and back to 60 otherwise. deltaTime
		// is scaled too, so the zoom is slower while time is slowed.
		if (czySlow) Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 50, 10F*Time.deltaTime);
		if (!czySlow) Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60, 10F*Time.deltaTime);
	}
}
