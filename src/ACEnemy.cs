/*
 * Runs the rider on a computer vehicle: hit points shown on a slider, crashes with timed respawns,
 * attacks on the player, and steering and trick animations. CheckAttack watches whether the
 * player's leftEnemy or rightEnemy slot holds this rider's parent object. If so, it starts a
 * random reaction delay, after which Update plays a punch or kick and damages the player through
 * ACAttack when the player is within m_AttackDistance. Hits from the player arrive through OnHit
 * and OnInstaKill. Crashes come through Crash, hard collisions with other riders, or the parent
 * tipping over, and while crashed the rest of Update is skipped until a respawn.
 */
using UnityEngine;

public class ACEnemy : MonoBehaviour
{
	// characteristics of the enemy
	private int m_HitPoints;
	public int maxHitPoints = 3;
	public float m_AttackDistance = 5;
	
	// properties of his attacking
	public GameObject m_HealthBar;
	public Texture m_HealthBarFull;
	public Texture m_HealthBarTwoThirds;
	public Texture m_HealthBarOneThird;
	public Transform m_AttackPosition;
	public float m_MinimumReactionTime;
	/// <summary>
	/// Range, in seconds, of the random delay between the player's slot being held and the strike.
	/// </summary>
	public float m_MaximumReactionTime = 0.1f;
	
	// sounds
	public AudioSource m_PunchSound;
	public AudioSource m_KickSound;
	public AudioSource m_CrashSound;
	
	// attack flags
	private bool m_bCrashed = false;
	/// <summary>
	/// Relative collision speed above which both riders crash; it is compared squared, so 30
	/// becomes 900.
	/// </summary>
	public float m_CrashVelocity = 30.0f;
	private bool m_bIsAttacking;
	private bool m_bIsAttackingLeft;
	private bool m_bIsReacting = false;
	private float m_fReactionTime = 0f;
	private Vector3 m_AttackDirection;
	private bool m_bIsHit;
	
	private float m_fCurrentSteer = 0f;
	private int m_iHitPoints;
	/// <summary>
	/// With 3, a rider recovers from two crashes and stays down after the third.
	/// </summary>
	public int respawnCount = 3;
	public float crashTime = 5;
	public float attackSpeed = 2.8f;
	private bool isTricking = false;
	private string curTrick = string.Empty;
	public string[] tricks;
	private float curCrashTime;
	
	private ACPlayer playerScript;
	private ACAttack attackScript;
	private UISlider healthSlider;
	private bool hasSetHealthBar = false;
	private float actualCrashTime;
	private GameOverlayObject gameOverlay;
	private pauseMenu m_PauseMenu;
	
	public void Awake(){
		m_iHitPoints = maxHitPoints;
		m_HitPoints = maxHitPoints;	
		// mount-bike counts as busy in InAction, which holds off the straight-driving animation
		// while it plays.
		animation.Play("mount-bike");
	}
	
	// Use this for initialization
	public void Start () {
		m_iHitPoints = maxHitPoints;
		m_HitPoints = maxHitPoints;
		
		// Attack clips, when present, play attackSpeed times faster.
		if(animation["kick-right"])
		{
			animation["kick-right"].speed = attackSpeed;	
		}
		if(animation["punch-left"])
		{
			animation["punch-left"].speed = attackSpeed;	
		}
		
		healthSlider = m_HealthBar.GetComponentInChildren<UISlider>();
		
		gameOverlay = FindObjectOfType(typeof(GameOverlayObject)) as GameOverlayObject;
		m_PauseMenu = FindObjectOfType(typeof(pauseMenu)) as pauseMenu;
	}
	
	public void Crash()
	{
		if(!m_bCrashed)
		{
			animation.CrossFade("crash");
			m_bCrashed = true;
			
			healthSlider.gameObject.SetActive(false);
			
			m_CrashSound.Play();
			
			// The crash wait restarts at the full crashTime; OnInstaKill halves it after this
			// runs.
			curCrashTime = 0;
			actualCrashTime = crashTime;
		}
	}
	
	public bool HasCrashed()
	{
		return m_bCrashed;
	}
	
	public void OnHit()
	{
		if(!m_bCrashed)
		{
			gameOverlay.ShowBloodSpatter(gameObject);
			
			// With 3 max hit points, the first hit plays drive-hit1, the second drive-hit2, and
			// the third crashes and leaves 0.
			if(m_iHitPoints == 3)
			{
				animation.CrossFade("drive-hit1");
			}
			else if(m_iHitPoints == 1)
			{
				actualCrashTime = crashTime;
				Crash();
			}
			else
			{
				animation.CrossFade("drive-hit2");
			}
			
			UpdateHitPoints(m_iHitPoints - 1);
			m_bIsHit = true;
			
			// A hit cancels any pending reaction and any attack in progress.
			m_fReactionTime = 0f;
			m_bIsReacting = false;
			m_bIsAttacking = false;
		}
	}
	
	public void OnInstaKill()
	{
		// Dropping to 1 hit point first makes OnHit take its crash branch.
		UpdateHitPoints(1);
		OnHit();
		foreach(AnimationState state in animation)
		{
			if(state.name == "crash")
			{
				// The crash clip plays at double speed and the respawn wait is halved, after Crash
				// has set it to the full time.
				state.speed = 2;
				actualCrashTime = crashTime / 2f;
			}
		}
	}
	
	public void OnStuntTrigger()
	{		
		if(!isTricking && !HasCrashed())
		{
			// Random.Range with ints excludes the upper bound, so any trick in the array can be
			// picked.
			curTrick = tricks[Random.Range(0, tricks.Length)];
			if(animation[curTrick] && !animation.IsPlaying(curTrick)){
				animation.CrossFade(curTrick);
				isTricking = true;
			}
		}
	}
	
	public void OnCollisionEnter(Collision collision)
	{
		if(m_bCrashed){
			return;
		}
		
		if(collision.rigidbody)
		{
			ACEnemy rider = collision.gameObject.GetComponentInChildren<ACEnemy>();
			if(rider)
			{
				// Both this rider and the other one crash.
				if(collision.relativeVelocity.sqrMagnitude > m_CrashVelocity * m_CrashVelocity)
				{
					Crash();
					rider.Crash();
				}
			}
		}
	}
	
	public void UpdateHitPoints(int newHP)
	{
		m_iHitPoints = newHP;
		// The slider shows the fraction of the maximum: 2 of 3 gives about 0.667.
		healthSlider.sliderValue = m_iHitPoints * 1.0f / (maxHitPoints * 1.0f);
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// Sets the bar on the first frame, after Start has found the slider.
		if(!hasSetHealthBar)
		{
			UpdateHitPoints(m_iHitPoints);
			hasSetHealthBar = true;
		}
		
		GameObject playerObject = GameObject.FindWithTag("player");
		if(playerObject != null){
			if(playerScript == null){
				playerScript = GameObject.FindWithTag("player").GetComponent<ACPlayer>();
			}
			if(attackScript == null){
				attackScript = GameObject.FindWithTag("player").GetComponentInChildren<ACAttack>();
			}
		}
		
		// Tipping the parent past 60 degrees of roll crashes the rider, and while it stays tipped
		// the crash timer does not advance.
		float zRot = transform.parent.localRotation.eulerAngles.z;

		if(zRot > 60 && zRot < 300)
		{
			if(!HasCrashed()){
				Crash();
			}
			return;
		}
		
		if(m_bCrashed)
		{
			curCrashTime += Time.deltaTime;
			
			// A respawn clears the crash, sets the parent body's drag to 0.1, restores full hit
			// points and shows the bar again; once respawnCount is down to 1, the rider stays
			// crashed.
			if(respawnCount > 1 && curCrashTime >= actualCrashTime)
			{
				curCrashTime = 0;
				m_bCrashed = false;
				transform.parent.rigidbody.drag = .1f;
				UpdateHitPoints(m_HitPoints);
				
				healthSlider.gameObject.SetActive(true);
				
				respawnCount--;
			}
			else
			{
				return;
			}
		}
			
		// if he is being hit, he cannot attack
		if(m_bIsHit && !animation.IsPlaying("drive-hit1") && !animation.IsPlaying("drive-hit2"))
		{
			m_bIsHit = false;
		}
		
		// figure out if he should check or not
		CheckAttack();
		
		// he is attacking, so count down
		if(m_fReactionTime > 0f && !attackScript.InBonusMode() && !m_PauseMenu.IsGameOver())
		{
			m_fReactionTime = Mathf.Max(m_fReactionTime - Time.deltaTime, 0f);
			if(m_fReactionTime == 0f)
			{
				m_bIsReacting = false;
				m_bIsAttacking = true;
				// do the animation
				if(m_bIsAttackingLeft)
				{
					animation.CrossFade("punch-left");
				}
				else
				{
					animation.CrossFade("kick-right");
				}
				if(playerScript){
					
					float sqrDistance = (playerScript.transform.position - transform.position).sqrMagnitude;
					
					// Damage lands only if the player is within m_AttackDistance when the delay
					// ends; the animation plays either way.
					if(sqrDistance <= m_AttackDistance * m_AttackDistance)
					{
						attackScript.OnHit();
						if(m_bIsAttackingLeft)
						{
							m_PunchSound.Play();	
						}
						else
						{
							m_KickSound.Play();
						}
					}
				}
			}
		}
		
		// figure out when he stops attacking
		if(m_bIsAttacking && !animation.IsPlaying("kick-right") && !animation.IsPlaying("punch-left"))
		{
			m_bIsAttacking = false;
		}
		
		// figure out where he is
		if(CanTurn())
		{
			float targetSteer = 0f;
			
			targetSteer = Mathf.Clamp(targetSteer * 5.0f, -1.0f, 1.0f);
			
			float unused = 0f;
			
			m_fCurrentSteer = Mathf.SmoothDamp(m_fCurrentSteer, targetSteer, ref unused, 0.3f);
						
			if(m_fCurrentSteer < 0.0f)
			{
				// The steer size, 0 to 1, sets the clip's normalizedTime, posing the rider at that
				// fraction of the lean.
				animation["drive-left"].normalizedTime = -m_fCurrentSteer;
				
				// play the animation for him steering left
				if(!animation.IsPlaying("drive-right") && !animation.IsPlaying("drive-loop"))
				{
					animation.CrossFade("drive-left");
				}
				else if(!animation.IsPlaying("drive-left"))
				{
					animation.Play("drive-left");
				}
			}
			else if(m_fCurrentSteer > 0.0f)
			{
				animation["drive-right"].normalizedTime = m_fCurrentSteer;
				
				// play the animation for him steering right
				if(!animation.IsPlaying("drive-left") && !animation.IsPlaying("drive-loop"))
				{
					animation.CrossFade("drive-right");
				}
				else if(!animation.IsPlaying("drive-right"))
				{
					animation.Play("drive-right");
				}
			}
			else
			{
				if(!InAction())
				{
					// he is just driving straight
					if(!animation.IsPlaying("drive-left") && !animation.IsPlaying("drive-right"))
					{
						animation.CrossFade("drive-loop");
					}
					else if(!animation.IsPlaying("drive-loop"))
					{
						animation.Play("drive-loop");
					}
				}
			}
		}
		// The trick ends once its clip stops playing, allowing the next stunt trigger.
		if(isTricking && !animation.IsPlaying(curTrick))
		{
			isTricking = false;
		}
		
	}
	
	public void CheckAttack() 
	{
		// if hit, do nothing
		if(m_bIsHit)
		{	
			return;
		}
		
		// are we doing anything of importance?
		if(!m_bIsReacting && !m_bIsAttacking)
		{
			// A rider on the player's left kicks to the right, and one on the right punches to the
			// left.
			if(playerScript && playerScript.leftEnemy == transform.parent.gameObject)
			{
				m_fReactionTime = Random.Range(m_MinimumReactionTime, m_MaximumReactionTime);
				m_bIsReacting = true;
				m_bIsAttackingLeft = false;
			}else if(playerScript && playerScript.rightEnemy == transform.parent.gameObject){
				m_fReactionTime = Random.Range(m_MinimumReactionTime, m_MaximumReactionTime);
				m_bIsReacting = true;
				m_bIsAttackingLeft = true;
			}
		}
	}
	
	public bool CanTurn()
	{
		// Steering animation is skipped while hit, doing a trick or crashed.
		return !m_bIsHit && !isTricking && !m_bCrashed;
	}
	
	public void CancelActions()
	{
		m_bIsAttacking = false;
		m_bIsReacting = false;
	}
	
	public bool InAction()
	{
		return m_bIsAttacking || m_bIsReacting || animation.IsPlaying("mount-bike");
	}
}
