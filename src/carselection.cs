/*
 * A camera follow that stays distance units behind target and looks at it, easing yaw and height
 * toward the target's each LateUpdate. Update steps distance by fixed amounts each frame, toward
 * 15 while goCam is set and back toward 10 otherwise. The selection methods wrap 1-based indices
 * into their target arrays and retarget the camera.
 */
using UnityEngine;

public class carselection : MonoBehaviour
{
	public Transform mainmenu;
	public Transform[] bikeTargets;
	public Transform[] levelTargets;
	public Transform loading;
	
	public Transform target;
    public int whichcar = 1;
	public int whichlevel =1;
	
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
	
	static bool goCam=false;
	
	public float smooth;
	
	public void Start(){
	}
	
	public void Update(){
	
		if(goCam){
			// The steps can overshoot: 14.99 plus 0.04 ends at 15.03.
			if (distance<15){
				distance += 0.04f;}
		}else{if (distance>10){
					distance += -0.02f;}}
	}
	
    /// <summary>
    /// Runs after all Updates, so the camera follows where the target has already moved this frame.
    /// </summary>
    public void LateUpdate()
    {
        if (!target) return; 

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = this.transform.eulerAngles.y;
        float currentHeight = this.transform.position.y;

        // Moves a fraction damping times deltaTime of the remaining angle, along the shortest way
        // around 360. Example: 3 × 0.02 covers 6% per frame.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = target.position;
        // Steps back along the eased yaw's forward direction, then replaces the height with the
        // eased value.
        transform.position -= currentRotation * Vector3.forward * distance;

        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        transform.LookAt(target);
    }

	
	public void setmainmenu(){
		target = this.mainmenu;
		
	}
	public void setLoading(){
		
		target = loading;
	}
	
	public void carselections(){
		
		int carTargetsLength = bikeTargets.Length;
		
		
		// Wraps both ways. With 4 targets, 5 becomes 1 and index 0, and 0 becomes 4 and index 3.
		// An empty array leaves no valid index.
		if(whichcar > carTargetsLength){
			
			whichcar = 1;
			
		}else if(whichcar <1){
			
			whichcar =carTargetsLength;
		}
		
		target = bikeTargets[whichcar-1];
	}
	
	/// <summary>
	/// Uses the same 1-based wrap as carselections, over levelTargets.
	/// </summary>
	public void levelselections(){
		int levelTargetsLength = levelTargets.Length;
		
		if(whichlevel > levelTargetsLength){
			
			whichlevel = 1;
			
		}else if(whichlevel <1){
			
			whichlevel =levelTargetsLength;
		}
		
		target = levelTargets[whichlevel-1];
	}
}
