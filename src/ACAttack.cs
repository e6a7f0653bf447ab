/*
 * Runs the rider on the bike: each frame it reads input to play steering, idle, trick, attack and
 * landing animations, scores tricks and hits into the level ranking, and tracks health, crash
 * recovery, invincibility and a timed bonus-weapon window. Start caches the scene objects
 * (overlay, input, health and bonus bars, ranking, pause menu, player rigidbody) and adds two
 * audio sources, so the methods that use them rely on Start having run first. Update first runs a
 * few steps that work even while inactive, then stops unless SetActive(true) was called. After
 * that it runs timers, air and landing detection, health regeneration, crash and recovery, attack
 * input, weapon swings, trick input and looping, and finally steering. Other scripts feed state in
 * through OnHit, Crash, SetCanSteer, SetCanDrive, SetInNitro and SetRespawned.
 */
using UnityEngine;

public class ACAttack : MonoBehaviour {
	/// <summary>
	/// Squared before use and compared with squared distances to the nearest side enemy, so 3.0
	/// means a limit of 9.
	/// </summary>
	public float m_AttackDistance = 3.0f;
	/// <summary>
	/// A hit awards m_CrashScore if the target reports HasCrashed right after being hit, and
	/// m_AttackScore otherwise.
	/// </summary>
	public int m_AttackScore = 10;
	public int m_CrashScore = 50;
	/// <summary>
	/// Trick and stoppie accumulators gain this much per second and pay out one point each time
	/// they pass 1.
	/// </summary>
	public int m_TrickScorePerSecond = 10;
	/// <summary>
	/// Compared squared against the parent rigidbody's squared speed, so 90 means a threshold of
	/// 8100.
	/// </summary>
	public float m_WreckVelocity = 90.0f;
	/// <summary>
	/// Start multiplies this by 1 + offense/5 for the kick and punch clips, so 2.0 with offense 5
	/// gives speed 4.
	/// </summary>
	public float m_AttackSpeed = 2.0f;
	/// <summary>
	/// Overwritten in Start with maxHitPoints. It is the ceiling that regeneration and recovery
	/// restore health to.
	/// </summary>
	public int m_HitPoints = 5;
	/// <summary>
	/// Compared with speed, which Update converts to km/h, not with raw velocity.
	/// </summary>
	public float m_MinTrickSpeed = 10.0f;
	/// <summary>
	/// The left arrays are parallel and indexed by selected weapon minus one. An index past the end
	/// falls back to 0. Attack moments are seconds from the start of a swing until it can kill.
	/// </summary>
	public Animation [] leftWeaponAnimations;
	public string [] leftWeaponRiderAnimations;
	public float [] leftWeaponAttackMoments;
	
	public Animation [] rightWeaponAnimations;
	public string [] rightWeaponRiderAnimations;
	public float [] rightWeaponAttackMoments;

	/// <summary>
	/// Trick clip names. Only a leading share of the list, scaled by the stunts stat, can be
	/// picked.
	/// </summary>
	public string [] tricks;

	public bool trickOverride;
	/// <summary>
	/// Permanent invincibility. OnHit returns at once while it is set, just as with a running
	/// invincibleTimer.
	/// </summary>
	public bool invincible;
	/// <summary>
	/// Multiplies bonus-bar points by 100 on every trick or stoppie point.
	/// </summary>
	public bool testBonusMode;

	public int trickIncrement = 2;
	/// <summary>
	/// setHealth turns this into the regen delay (healthRegenTime - defense*0.4)*0.5. With 5.0 this
	/// is 2.5 s at defense 0 and 1.5 s at defense 5.
	/// </summary>
	public float healthRegenTime = 5.0f;
	/// <summary>
	/// Optional. DoBounce is only called if it is assigned, on a hard landing.
	/// </summary>
	public CarDamage DeformScript;

	public Vector3 nitroFlameOffset;
	public Transform m_AttackPosition;

	/// <summary>
	/// Start scales it by 1 + stamina*0.5, so 10 with stamina 2 becomes 20 seconds of real time
	/// before a trick is cancelled.
	/// </summary>
	public float maxStuntTime = 10.0f;
	
	

	/// <summary>
	/// Each pair gives seconds into that trick's clip. The trick ping-pongs between start and end
	/// while held, and Start stores the difference as the loop length.
	/// </summary>
	public float driftLoopStartTime = 0.01f;
	public float driftLoopEndTime = 0.01f;
	public float wheelieLoopStartTime = 0.01f;
	public float wheelieLoopEndTime = 0.01f;
	public float rideLoopStartTime = 0.01f;
	public float rideLoopEndTime = 0.01f;
	public float stoppie180LoopStartTime = 0.01f;
	public float stoppie180LoopEndTime = 0.01f;
	public float drift180LoopStartTime = 0.01f;
	public float drift180LoopEndTime = 0.01f;
	
	public float highchairLoopStartTime = 0.01f;
	public float highchairLoopEndTime = 0.01f;
	public float flamingoLoopStartTime = 0.01f;
	public float flamingoLoopEndTime = 0.01f;
	public float spreaderLoopStartTime = 0.01f;
	public float spreaderLoopEndTime = 0.01f;
	public float highchairendoLoopStartTime = 0.01f;
	public float highchairendoLoopEndTime = 0.01f;
	public float end180burnLoopStartTime = 0.01f;
	public float end180burnLoopEndTime = 0.01f;
	public float s5050LoopStartTime = 0.01f;
	public float s5050LoopEndTime = 0.01f;
	public float nostandupwheelieLoopStartTime = 0.01f;
	public float nostandupwheelieLoopEndTime = 0.01f;
	public float nositdownwheelieLoopStartTime = 0.01f;
	public float nositdownwheelieLoopEndTime = 0.01f;
	public float tankstandLoopStartTime = 0.01f;
	public float tankstandLoopEndTime = 0.01f;
	public float apehangerLoopStartTime = 0.01f;
	public float apehangerLoopEndTime = 0.01f;
	public float skiLoopStartTime = 0.01f;
	public float skiLoopEndTime = 0.01f;
	public float switchbackLoopStartTime = 0.01f;
	public float switchbackLoopEndTime = 0.01f;

	/// <summary>
	/// Loop lengths. The initial values are replaced in Start by end minus start from the public
	/// pairs.
	/// </summary>
	private float driftTime = 0.02f;
	private float wheelieTime = 0.05f;
	private float rideTime = 0.05f;
	private float stoppie180Time = 0.05f;
	private float drift180Time = 0.05f;
	private float highchairTime = 0.05f;
	private float flamingoTime = 0.05f;
	private float spreaderTime = 0.02f;
	private float highchairendoTime = 0.02f;
	private float end180burnTime = 0.05f;
	private float s5050Time = 0.05f;
	private float nostandupwheelieTime = 0.05f;
	private float nositdownwheelieTime = 0.05f;
	private float tankstandTime = 0.05f;
	private float apehangerTime = 0.05f;
	private float skiTime = 0.05f;
	private float switchbackTime = 0.02f;
	/// <summary>
	/// Name of the current trick clip. Empty until the first trick is picked.
	/// </summary>
	private string trickAnim = string.Empty;

	/// <summary>
	/// Played once on the first Update of this component. SetRespawned switches it to "idle".
	/// </summary>
	private string initAnim = "mount-bike";
	/// <summary>
	/// Seconds the bonus window lasts once the bonus bar fills.
	/// </summary>
	private float bonusDuration = 10.0f;
	/// <summary>
	/// Set by Crash. Update clears it after 0.2 s and moves on to recovering.
	/// </summary>
	public bool m_bCrashed;
	private bool m_bRecovering;
	private bool m_bIsAttackingRight;
	private bool m_bIsAttackingLeft;
	private bool m_bIsTricking;
	private float m_fTrickLength;
	private float m_fTrickLoopStartTime;
	private float m_fTrickLoopLength;
	private float m_fTrickCurrentTime;
	/// <summary>
	/// Holds playerScore and the lives counter used when the rider is knocked down.
	/// </summary>
	private ranking m_Ranking;

	private Rigidbody m_RigidBody;

	public AudioClip m_TrickClip;
	public AudioClip m_PunchClip;
	public AudioClip m_KickClip;
	public AudioClip m_CrashClip;
	public AudioClip m_WreckClip;
	public AudioClip nitroClip;
	public AudioClip m_RespawnClip;
	public AudioClip m_LandClip;
	public AudioClip m_AwardPointsClip;
	public AudioClip m_MetalScratch;
	/// <summary>
	/// Current health, as opposed to m_HitPoints, the maximum after Start.
	/// </summary>
	private int m_iHitPoints;
	/// <summary>
	/// Set by OnHit and cleared once neither drive-hit clip plays. While set, CanTurn is false.
	/// </summary>
	private bool m_bIsHit;
	private float m_fCrashTime;
	/// <summary>
	/// The main source is shared by crash, trick, punch, kick, nitro, land and respawn sounds, so
	/// each Play replaces the clip before it. The non-loop source carries point ticks and scrapes
	/// so they don't cut those off.
	/// </summary>
	private AudioSource m_AudioSource;
	private AudioSource m_AudioSourceNonLoop;
	private pauseMenu m_PauseMenu;
	private ACInput input;
	private HealthBarSlider healthBar;
	private BonusBarSlider bonusBar;
	private GameOverlayObject gameOverlay;
	private ACPlayer plrScript;

	/// <summary>
	/// Takes one health point per hit. At full health it only plays a small hit clip. At 1 health
	/// it ragdolls the player with the result of losing a life. With maxHitPoints 3: a hit at 3
	/// goes to 2, a hit at 2 wobbles and goes to 1, and a hit at 1 ragdolls and goes to 0. Positive
	/// trickHitPoints keep the trick running and skip the hit animations, but health still drops.
	/// </summary>
	public void OnHit() {
		if (invincible || (invincibleTimer > 0))
			return;

		Handheld.Vibrate();

		//Blood Message Board hack here.
		gameOverlay.ShowBloodSpatter(gameObject);
		
		//At full health, only wobble a bit when there are no trick hit points
		if (maxHitPoints == m_iHitPoints) {
			if (trickHitPoints == 0)
				animation.CrossFade("drive-hit1");
		} else if (m_iHitPoints == 1) {
			//We're knocked down
			if (acPlayer)
				acPlayer.Ragdoll(m_Ranking.decLives());
			// Zeroed so the check below cancels the trick on a knockdown.
			trickHitPoints = 0;
		} else if (trickHitPoints == 0)
			animation.CrossFade("wobble");
		
		// Blocks steering until the drive-hit clips finish.
		m_bIsHit = true;
		
		if (trickHitPoints == 0)
			cancelTrick();
		else
			trickHitPoints--;
		// Cuts off any trick, nitro or other sound on the main source.
		m_AudioSource.Stop();
		// Through setHealth this also updates the bar and restarts the regeneration countdown.
		setHealth(m_iHitPoints - 1);
	}
	
	/// <summary>
	/// Ends a trick and drops its spare hit points. A trick clip left at speed -1 by the ping-pong
	/// loop is set back to 1 so it plays forward to its end.
	/// </summary>
	public void cancelTrick() {
		trickHitPoints = 0;
		m_bIsTricking = false;
		if (animation.IsPlaying(trickAnim))
			animation[trickAnim].speed = 1.0f;
	}

	/// <summary>
	/// Every health change goes through here, regeneration included, so each regenerated point
	/// waits a full delay.
	/// </summary>
	public void setHealth(int health) {
		m_iHitPoints = health;
		healthBar.SetHealth(m_iHitPoints, maxHitPoints);
		curHealthRegenTime = (healthRegenTime - AllStatsManager.GetDefense() * 0.4f) * 0.5f;
	}
	
	/// <summary>
	/// Starts the 0.2 s window in which Update returns early. Drag 1.0 slows the bike until
	/// recovery sets it back to 0.1.
	/// </summary>
	public void Crash() {
		m_bCrashed = true;
		m_fCrashTime = 0.0f;
		m_RigidBody.drag = 1.0f;
	}

	/// <summary>
	/// Off a ragdoll, the wreck clip plays above m_WreckVelocity and the crash clip below it. When
	/// ragdolled, the crash clip replaces whatever was on the main source.
	/// </summary>
	public void CrashSound(bool isRagdoll) {
		if (!isRagdoll) {
			if (transform.parent.rigidbody.velocity.sqrMagnitude > m_WreckVelocity * m_WreckVelocity) {
				m_AudioSource.clip = m_WreckClip;
			} else {
				m_AudioSource.clip = m_CrashClip;
			}
		} else {
			//Audiosource plays air when ragdolled, cancel, cancel!
			m_AudioSource.clip = m_CrashClip;	
		}

		// An unassigned clip leaves the source silent.
		if (m_AudioSource.clip)
			m_AudioSource.Play();
	}

	/// <summary>
	/// isRespawned triggers RespawnSound on the next Update, even while inactive. needTouchGround
	/// suppresses air tracking until steering or driving is allowed again.
	/// </summary>
	public void SetRespawned() {
		initAnim = "idle";
		isRespawned = true;
		needTouchGround = true;
	}

	public void RespawnSound() {
		if (m_RespawnClip) {
			m_AudioSource.clip = m_RespawnClip;
			m_AudioSource.Play();
		}
	}

	/// <summary>
	/// True through both the crash window and the stand-up recovery.
	/// </summary>
	public bool HasCrashed() {
		return m_bCrashed || m_bRecovering;
	}

	public void MaxHeal() {
		setHealth(maxHitPoints);
	}

	/// <summary>
	/// Counts down in Update, and the invincibility vision is hidden when it reaches zero.
	/// </summary>
	private float invincibleTimer = 0;
	public void SetInvincible(float timer) {
		invincibleTimer = timer;
	}

	/// <summary>
	/// airHeight is the highest y reached while neither steering nor driving is allowed. The
	/// landing check compares the drop from it.
	/// </summary>
	private bool inAir = false;
	private float airHeight = 0;
	/// <summary>
	/// Reports false while a respawn still waits for ground contact.
	/// </summary>
	public bool IsInAir() {
		return (!needTouchGround) && inAir;
	}

	public bool IsInvincible() {
		return invincibleTimer > 0 || invincible;
	}

	/// <summary>
	/// Set to bonusDuration when the bonus bar fills. Weapon swings are only chosen while it is
	/// positive, and the bar resets when it runs out.
	/// </summary>
	private float bonusBarTimer = 0;

	// Use this for initialization
	public void Start () {
		//Stamina = better/more health 
		maxHitPoints = 3 + (AllStatsManager.GetStamina() / 2);
		// maxHitPoints is 3 plus half the stamina stat with integer division, so stamina 5 gives
		// 5. It becomes both the starting health and the regeneration ceiling.
		m_HitPoints = maxHitPoints;
		//Stamina = longer stunt time
		maxStuntTime *= (1 + (AllStatsManager.GetStamina() * 0.5f));

		// A pair of 0.5 and 1.5 gives a 1.0 s loop. The 0.01/0.01 defaults give a zero-length
		// loop.
		driftTime = driftLoopEndTime - driftLoopStartTime;
		wheelieTime = wheelieLoopEndTime - wheelieLoopStartTime;
		rideTime = rideLoopEndTime - rideLoopStartTime;
		stoppie180Time = stoppie180LoopEndTime - stoppie180LoopStartTime;
		drift180Time = drift180LoopEndTime - drift180LoopStartTime;
		
		highchairTime = highchairLoopEndTime - highchairLoopStartTime;
		flamingoTime = flamingoLoopEndTime - flamingoLoopStartTime;
		spreaderTime = spreaderLoopEndTime - spreaderLoopStartTime;
		highchairendoTime = highchairendoLoopEndTime - highchairendoLoopStartTime;
		end180burnTime = end180burnLoopEndTime - end180burnLoopStartTime;
		s5050Time = s5050LoopEndTime - s5050LoopStartTime;
		nostandupwheelieTime = nostandupwheelieLoopEndTime - nostandupwheelieLoopStartTime;
		nositdownwheelieTime = nositdownwheelieLoopEndTime - nositdownwheelieLoopStartTime;
		tankstandTime = tankstandLoopEndTime - tankstandLoopStartTime;
		apehangerTime = apehangerLoopEndTime - apehangerLoopStartTime;
		skiTime = skiLoopEndTime - skiLoopStartTime;
		switchbackTime = switchbackLoopEndTime - switchbackLoopStartTime;
		
		//STATS: Offense -> Better punch speed
		if (animation["kick-right"] != null)
			animation["kick-right"].speed = m_AttackSpeed * (1 + (AllStatsManager.GetOffense() / 5.0f));
		// GetOffense()/5.0f is float division, so offense 3 makes kick and punch play at 1.6 times
		// m_AttackSpeed.
		if (animation["punch-left"] != null)
			animation["punch-left"].speed = m_AttackSpeed * (1 + (AllStatsManager.GetOffense() / 5.0f));

		// Scene-wide lookups. The bonus bar is used right away without a null check, so it must
		// exist in the scene.
		gameOverlay = FindObjectOfType(typeof(GameOverlayObject)) as GameOverlayObject;

		GameObject levelControl = GameObject.FindWithTag("level control");
		GameObject player = GameObject.FindWithTag("player");
		input =  FindObjectOfType(typeof(ACInput)) as ACInput;
		healthBar = FindObjectOfType(typeof(HealthBarSlider)) as HealthBarSlider;
		bonusBar = FindObjectOfType(typeof(BonusBarSlider)) as BonusBarSlider;
		bonusBar.ResetPoints();
		
		// The ranking and pause menu are only looked up if a "level control" tagged object exists,
		// and the rigidbody and ACPlayer only if a "player" tagged object does.
		if (levelControl)
			m_Ranking = levelControl.GetComponentInChildren<ranking>();
		if (player) {
			m_RigidBody = player.GetComponentInChildren<Rigidbody>();
			// acPlayer is used for ragdolling in OnHit. plrScript, which supplies the enemies, is
			// fetched separately from the parent in Update.
			acPlayer = player.GetComponentInChildren<ACPlayer>();
		}

		if (levelControl)
			m_PauseMenu = levelControl.GetComponent<pauseMenu>();

		// Must come after healthBar is found, since setHealth writes to it.
		setHealth(m_HitPoints);
		// The main source keeps the default loop setting. The second one is explicitly non-looping
		// for one-shot ticks and scrapes.
		m_AudioSource = gameObject.AddComponent<AudioSource>();
		m_AudioSource.playOnAwake = false;
		
		m_AudioSourceNonLoop = gameObject.AddComponent<AudioSource>();
		m_AudioSourceNonLoop.playOnAwake = false;
		m_AudioSourceNonLoop.loop = false;
		
		// Weapon models start hidden. UpdateWeaponAnims shows them only while their animation
		// plays.
		if (leftWeaponAnimations != null) {
			foreach (Animation leftWeaponAnimation in leftWeaponAnimations) {
				Renderer[] renderers = leftWeaponAnimation.gameObject.GetComponentsInChildren<Renderer>();
				foreach (Renderer rend in renderers) {
					rend.enabled = false;
				}
			}
		}

		if (rightWeaponAnimations != null) {
			foreach (Animation rightWeaponAnimation in rightWeaponAnimations) {
				Renderer[] renderers = rightWeaponAnimation.gameObject.GetComponentsInChildren<Renderer>();
				foreach (Renderer rend in renderers) {
					rend.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Each weapon's renderers are shown exactly while its own Animation is playing. It is called
	/// after a swing starts or switches sides, and when an attack ends.
	/// </summary>
	public void UpdateWeaponAnims()
	{
		if (leftWeaponAnimations != null) {
			foreach (Animation leftWeaponAnimation in leftWeaponAnimations) {
				Renderer[] renderers = leftWeaponAnimation.gameObject.GetComponentsInChildren<Renderer>();
				foreach (Renderer rend in renderers) {
					rend.enabled = leftWeaponAnimation.isPlaying;
				}
			}
		}
		
		if (rightWeaponAnimations != null) {
			foreach (Animation rightWeaponAnimation in rightWeaponAnimations) {
				Renderer[] renderers = rightWeaponAnimation.gameObject.GetComponentsInChildren<Renderer>();
				foreach (Renderer rend in renderers) {
					rend.enabled = rightWeaponAnimation.isPlaying;
				}
			}
		}
	}

	/// <summary>
	/// True from the start of a weapon swing until the end-of-attack check or CancelActions clears
	/// it.
	/// </summary>
	public bool InBonusMode()
	{
		return isAttackingWithWeapon;
	}

	private bool inNitro = false;
	private bool isAttacking;
	private bool isAttackingWithWeapon = false;
	private bool isAttackingWithWeaponRight;
	/// <summary>
	/// Seconds left until the current weapon swing can kill. Set to infinity after a kill so each
	/// swing kills at most once.
	/// </summary>
	private float nextWeaponAttackMoment = 0;
	/// <summary>
	/// Forward speed in km/h. It is negative when rolling backwards.
	/// </summary>
	private float speed;
	/// <summary>
	/// Set by SetActive. Update does nothing past the respawn sound until it is true.
	/// </summary>
	private bool isActive;
	private bool canSteer;
	private bool canDrive;
	private float curHealthRegenTime;
	/// <summary>
	/// Fractional point accumulators. Only whole points are awarded, and the rest carries over.
	/// </summary>
	private float trickScore;
	private float reverseTrickScore;
	private ACPlayer acPlayer;
	private bool mountBikeAnimPlayed = false;
	private bool isRespawned = false;
	private bool needTouchGround = false;
	private int maxHitPoints;
	/// <summary>
	/// Extra hits a running trick can absorb before OnHit cancels it.
	/// </summary>
	private int trickHitPoints;
	/// <summary>
	/// Deadline on Time.realtimeSinceStartup, so it isn't affected by time scale.
	/// </summary>
	private float trickEndTime;
	private Animation weaponAnim;
	/// <summary>
	/// Rider clip of the current weapon swing. It stays set after the swing, which keeps the stop
	/// check below active.
	/// </summary>
	private string weaponAnimName = null;

	public void Update()
	{
		// Runs before the isActive check, so the mount clip plays even before the level activates
		// the rider.
		if (!mountBikeAnimPlayed)
		{
			animation.Play(initAnim);
			mountBikeAnimPlayed = true;
		}
		
		if (isRespawned)
		{
			RespawnSound();
			isRespawned = false;
		}

		if (!isActive)
			return;

		// Clamping to 0 makes the reset below run once, since the next frame skips this branch.
		// With a weapon selected, 9.7 s left shows "9". When no window is running, the label is
		// cleared.
		if (bonusBarTimer > 0){
			bonusBarTimer -= Time.deltaTime;
			if (bonusBarTimer < 0)
				bonusBarTimer = 0;
			if (AllStatsManager.GetSelectedWeapon() > 0)
				gameOverlay.bonusLabel.text = (Mathf.Floor(bonusBarTimer).ToString());
			if (bonusBarTimer == 0){
				bonusBar.ResetPoints();
			}
		}else if (gameOverlay.bonusLabel.text != string.Empty)
			gameOverlay.bonusLabel.text = string.Empty;
		
		
		if (invincibleTimer > 0) {
			invincibleTimer -= Time.deltaTime;
			if (invincibleTimer < 0)
				invincibleTimer = 0;
			if (invincibleTimer == 0)
				gameOverlay.HideInvincibilityVision();
		}


		// With neither steering nor driving allowed, the bike counts as airborne, and the peak
		// height is tracked.
		if (!canSteer && !canDrive && !needTouchGround) {
			if (!inAir)
			{
				inAir = true;
				airHeight = transform.position.y;
			}

			if (transform.position.y > airHeight)
				airHeight = transform.position.y;
		}


		// A drop of more than 0.4 units from the peak counts as a hard landing. Peak 5.0 and
		// ground 4.5 gives a drop of 0.5.
		if (canSteer || canDrive) {
			if (inAir) {
				inAir = false;
				if (airHeight - transform.position.y > .4f)
				{
					if (DeformScript)
						DeformScript.DoBounce();
					animation.CrossFade("wobble");
					playAudioClip(m_LandClip);
				}
			}
		}




		// The first grounded frame after a respawn re-enables air tracking.
		if (canSteer || canDrive)
		{
			if (needTouchGround)
				needTouchGround = false;
		}

		// Once the rider's weapon clip ends, the weapon's own animation and sound are stopped too.
		if ((weaponAnimName != null) && !animation.IsPlaying(weaponAnimName)) {
			weaponAnim.Stop();
			weaponAnim.gameObject.audio.Stop();
		}

		// One point every regen delay until m_HitPoints. With a 2.5 s delay, going from 1 to 3
		// takes 5 s.
		if (m_iHitPoints < m_HitPoints)
		{
			curHealthRegenTime -= Time.deltaTime;
			
			if (curHealthRegenTime <= 0)
			{
				setHealth(m_iHitPoints + 1);
			}
		}
		
		// Velocity in the parent's local space. The z part is forward speed, and 3.6 converts m/s
		// to km/h.
		speed = transform.parent.InverseTransformDirection(transform.parent.rigidbody.velocity).z;
		speed *= 3.6f;
		
		if (m_bIsHit) {
			if (!animation.IsPlaying("drive-hit1") && !animation.IsPlaying("drive-hit2"))
				m_bIsHit = false;
		}

		// During the first 0.2 s after Crash, Update only accumulates time and returns.
		if(m_bCrashed)
		{
			if (m_fCrashTime > 0.2f)
			{
				m_bCrashed = false;
				m_bRecovering = true;
				m_fCrashTime = 0;
			}
			else
			{
				m_fCrashTime += Time.deltaTime;
				return;
			}
		}
		
		// Recovery ends on the recover input or when the stand-up clip isn't playing. Both restore
		// drag and full health, and otherwise Update stops here.
		if (m_bRecovering)
		{
			if (input.GetRecover())
			{
				Debug.Log("We are being recovered");
				m_bRecovering = false;
				m_RigidBody.drag = 0.1f;
				m_iHitPoints = m_HitPoints;
				healthBar.SetHealth(m_iHitPoints, maxHitPoints);
			}
			else if (!animation.IsPlaying("drive-crash-standup"))
			{
				m_bRecovering = false;
				m_RigidBody.drag = 0.1f;
				m_iHitPoints = m_HitPoints;
				healthBar.SetHealth(m_iHitPoints, maxHitPoints);
			}
			else
			{
				return;
			}
		}

		// Supplies leftEnemy and rightEnemy for targeting.
		if (plrScript == null)
			plrScript = transform.parent.GetComponent<ACPlayer>();

		if (m_bIsTricking && Time.realtimeSinceStartup > trickEndTime) {
			Debug.Log ("Time limit for trick reached.");
			cancelTrick();
		}
		
		// A new swing starts only when no kick, punch or weapon rider clip is playing. Any press
		// still cancels a running trick.
		if(input.GetAttack())
		{
			if (!animation.IsPlaying("punch-left") && !animation.IsPlaying("kick-right") &&
			           ((weaponAnimName == null) || (weaponAnimName != null && !animation.IsPlaying(weaponAnimName))))
			{
				isAttacking = true;
				
				//Level science:
				//An enemy is targeted if they are to my left or right and are within x-distance with respect to me (the player).
				float targetMaxDistance = (Mathf.Pow(m_AttackDistance, 2));
				// A side with no enemy stays at infinity. With no enemies at all, the tie goes
				// right with a null target, and infinity never passes the range test, so nothing
				// is hit.
				float leftDistance = float.PositiveInfinity;
				float rightDistance = float.PositiveInfinity;
				GameObject target = null;
				float targetDistance = 0;
				bool targetIsRight = false;
				
				if (plrScript.leftEnemy)
					leftDistance = (plrScript.leftEnemy.transform.position - transform.position).sqrMagnitude;
				if (plrScript.rightEnemy)
					rightDistance = (plrScript.rightEnemy.transform.position - transform.position).sqrMagnitude;
				
				if (leftDistance < rightDistance){
					target = plrScript.leftEnemy;
					targetDistance = leftDistance;
					targetIsRight = false;
				}else{
					target = plrScript.rightEnemy;
					targetDistance = rightDistance;
					targetIsRight = true;
				}	
				
				bool punching = false;

				// Falls back to kick or punch when that side has no weapon animations, no weapon
				// is selected, or the bonus window is over. Weapons only swing during the bonus
				// window.
				if (targetIsRight && (
					(rightWeaponAnimations == null || rightWeaponAnimations.Length <= 0) ||
					(AllStatsManager.GetSelectedWeapon() <= 0) ||
					(bonusBarTimer <= 0)
									)
				){
					punching = true;
					animation.CrossFade("kick-right");
				}else if (!targetIsRight && (
				          (leftWeaponAnimations == null || leftWeaponAnimations.Length <= 0) ||
						 (AllStatsManager.GetSelectedWeapon() <= 0) ||
						 (bonusBarTimer <= 0)
									)
				){
					punching = true;
					animation.CrossFade("punch-left");
				}else{
					if (targetIsRight){
						// Weapon 3 with two animations gives index 2, which falls back to 0.
						int wpn = AllStatsManager.GetSelectedWeapon() - 1;
						if (wpn >= rightWeaponAnimations.Length)
							wpn = 0;
						weaponAnim = rightWeaponAnimations[wpn];
						weaponAnim.Play();
						weaponAnim.gameObject.audio.Play();
						UpdateWeaponAnims();
						//Weapon animations serve as their own action. Start up any particles they have and let them go. Do not rely on Animation.Play
						//to set off particles. Since Weapons are 'Stolen' Animations its ok.
						ParticleSystem[] particleSystems = weaponAnim.gameObject.GetComponentsInChildren<ParticleSystem>();
						// Only non-looping particle systems are started here. Looping ones are
						// left alone.
						foreach (ParticleSystem particleSystem in particleSystems)	
						{
							if (!particleSystem.loop)
								particleSystem.Play();
						}
						weaponAnimName = rightWeaponRiderAnimations[wpn];
						animation.CrossFade(weaponAnimName);
						isAttackingWithWeapon = true;
						isAttackingWithWeaponRight = true;
						// The kill is delayed by this many seconds and checked over the following
						// frames.
						nextWeaponAttackMoment = rightWeaponAttackMoments[wpn];
					}else{
						int wpn = AllStatsManager.GetSelectedWeapon() - 1;
						if (wpn >= leftWeaponAnimations.Length)
							wpn = 0;
						weaponAnim = leftWeaponAnimations[wpn];
						weaponAnim.Play();
						weaponAnim.gameObject.audio.Play();
						UpdateWeaponAnims();
						ParticleSystem[] particleSystems = weaponAnim.gameObject.GetComponentsInChildren<ParticleSystem>();
						foreach (ParticleSystem particleSystem in particleSystems)	
						{
							if (!particleSystem.loop)
								particleSystem.Play();
						}
						weaponAnimName = leftWeaponRiderAnimations[wpn];
						animation.CrossFade(weaponAnimName);
						isAttackingWithWeapon = true;
						isAttackingWithWeaponRight = false;
						
						nextWeaponAttackMoment = leftWeaponAttackMoments[wpn];
					}
				}
				
				
				//Check, if enemy there then punch!!
				
				if (punching && (targetDistance < targetMaxDistance)){
					// Kick and punch hit at once if in range. Weapon swings are resolved below
					// instead.
					ACEnemy targetScript = target.GetComponentInChildren<ACEnemy>();
					targetScript.OnHit();
					
					
					if (targetIsRight){
						m_AudioSource.clip = m_KickClip;
					}else{
						m_AudioSource.clip = m_PunchClip;
					}
					m_AudioSource.Play();
					if (targetScript.HasCrashed())
						AwardPoints(m_CrashScore);
					else
						AwardPoints(m_AttackScore);
					
				}
			}

			cancelTrick();
		}

		//Level science:
		//An enemy is targeted if they are to my left or right and are within x-distance with respect to me (the player).
		if (isAttackingWithWeapon) {
			float targetMaxDistance = (Mathf.Pow(m_AttackDistance, 2));
			bool targetIsRight = false;
			float leftDistance = float.PositiveInfinity;
			float rightDistance = float.PositiveInfinity;
			GameObject target = null;
			float targetDistance = 0;
			
			if (plrScript.leftEnemy)
				leftDistance = (plrScript.leftEnemy.transform.position - transform.position).sqrMagnitude;
			if (plrScript.rightEnemy)
				rightDistance = (plrScript.rightEnemy.transform.position - transform.position).sqrMagnitude;
			
			if (leftDistance < rightDistance){
				target = plrScript.leftEnemy;
				targetDistance = leftDistance;
				targetIsRight = false;
			}else{
				target = plrScript.rightEnemy;
				targetDistance = rightDistance;
				targetIsRight = true;
			}
			
			// If the nearest enemy switches sides mid-swing, the other side's weapon and rider
			// clips take over at the same playback times, so the swing carries on without
			// restarting.
			if (targetIsRight){
				if (!isAttackingWithWeaponRight) {
					int wpn = AllStatsManager.GetSelectedWeapon();
					float oldWeaponTime = weaponAnim[weaponAnim.clip.name].time;
					float oldRiderTime = animation[weaponAnimName].time;
					weaponAnim.Stop();
					int wpnAnimUsed = wpn - 1;
					if (wpnAnimUsed >= rightWeaponAnimations.Length)
						wpnAnimUsed = 0;
					weaponAnim = rightWeaponAnimations[wpnAnimUsed];
					weaponAnim[weaponAnim.clip.name].time = oldWeaponTime;
					weaponAnim.Play();
					
					UpdateWeaponAnims();
					weaponAnimName = rightWeaponRiderAnimations[wpnAnimUsed];
					animation.CrossFade(weaponAnimName);
					animation[weaponAnimName].time = oldRiderTime;
					isAttackingWithWeaponRight = true;
				}
			}else{
				if (isAttackingWithWeaponRight) {
					int wpn = AllStatsManager.GetSelectedWeapon();
					float oldWeaponTime = weaponAnim[weaponAnim.clip.name].time;
					float oldRiderTime = animation[weaponAnimName].time;
					weaponAnim.Stop();
					int wpnAnimUsed = wpn - 1;
					if (wpnAnimUsed >= leftWeaponAnimations.Length)
						wpnAnimUsed = 0;
					weaponAnim = leftWeaponAnimations[wpnAnimUsed];
					weaponAnim[weaponAnim.clip.name].time = oldWeaponTime;
					weaponAnim.Play();
					UpdateWeaponAnims();
					weaponAnimName = leftWeaponRiderAnimations[wpnAnimUsed];
					animation.CrossFade(weaponAnimName);
					animation[weaponAnimName].time = oldRiderTime;
					isAttackingWithWeaponRight = false;
				}
			}
			
			
			// Once this reaches zero, the first frame with a target in range calls OnInstaKill
			// and awards points, once a swing.
			nextWeaponAttackMoment -= Time.deltaTime;
			//Check, if enemy there then kill them!!
			if ((nextWeaponAttackMoment <= 0) && (targetDistance < targetMaxDistance)){
				nextWeaponAttackMoment = float.PositiveInfinity;
				ACEnemy targetScript = target.GetComponentInChildren<ACEnemy>();
				// HasCrashed is checked after the kill, which decides between crash and attack
				// points.
				targetScript.OnInstaKill();
				if (targetScript.HasCrashed())
					AwardPoints(m_CrashScore);
				else
					AwardPoints(m_AttackScore);
			}
		}

		
		// The attack ends once no kick, punch or weapon rider clip is playing, and the weapon
		// models are hidden again.
		if(isAttacking && !animation.IsPlaying("punch-left") && !animation.IsPlaying("kick-right") &&
		   (weaponAnimName == null || weaponAnimName == string.Empty || 
			(weaponAnimName != null && !animation.IsPlaying(weaponAnimName))))
		{
			isAttacking = false;
			isAttackingWithWeapon = false;
			UpdateWeaponAnims();
		}
		
		// The first press sets the real-time deadline and floor(defense/2.5) spare hits: defense 5
		// gives 2 and defense 4 gives 1. Each press, even mid-trick, picks a new random trick and
		// resets its score.
		if(speed > m_MinTrickSpeed && input.GetTrickDown())
		{
			if (!m_bIsTricking) { 
				m_bIsTricking = true;
				//Begin the max stunttime countdown. If we stunt for too long the trick is cancelled.
				trickEndTime = Time.realtimeSinceStartup + maxStuntTime;
				//Each consecute stunt will deflect a hit.
				trickHitPoints = Mathf.FloorToInt(AllStatsManager.GetDefense() / (2.5f));
			}
			
			trickScore = 0;
			// The exclusive upper bound is floor(length*(0.5+stunts/20)). With 10 tricks, stunts 0
			// allows indices 0..4 and stunts 10 allows all 10.
			int trickIndex = UnityEngine.Random.Range(0, Mathf.FloorToInt(tricks.Length * (0.5f + AllStatsManager.GetStunts()/20f)));
			trickAnim = tricks[trickIndex];

			m_AudioSource.clip = m_TrickClip;
			m_AudioSource.Play();
		}
	   
		// Runs every frame while slow, so falling below the minimum speed ends a trick.
		if(speed < m_MinTrickSpeed || input.GetTrickUp()) {
			cancelTrick();
		}
		
		// The stoppie 180 scores like a trick even without the trick flag, using its own
		// accumulator that resets when the clip stops.
		if(animation.IsPlaying("stoppie 180"))
		{
			reverseTrickScore += m_TrickScorePerSecond * Time.deltaTime;
			if (reverseTrickScore > 1)
			{
				AwardPoints(1);
				playAudioClipNonLoop(m_AwardPointsClip);
				int mult = 1;
				if (testBonusMode)
					mult = 100;
				// When AddPoints returns true, the bonus window starts. With no weapon, the label
				// tells the player instead.
				if (bonusBar.AddPoints(1 * mult)) {
					bonusBarTimer = bonusDuration;
					if (AllStatsManager.GetSelectedWeapon() == 0)
						gameOverlay.bonusLabel.text = "NO WEAPON SELECTED";
				}
				reverseTrickScore -= 1;
			}
		}
		else
		{
			reverseTrickScore = 0;
		}

		if( m_bIsTricking )
		{
			trickScore += m_TrickScorePerSecond * Time.deltaTime;
			
			// At most one point per frame. At 10 per second and 60 fps each frame adds about
			// 0.167, so a point comes about every 7 frames.
			if (trickScore > 1)
			{
				AwardPoints(1);
				playAudioClipNonLoop(m_AwardPointsClip);
				int mult = 1;
				if (testBonusMode)
					mult = 100;
				if (bonusBar.AddPoints(1 * mult)) {
					bonusBarTimer = bonusDuration;
					if (AllStatsManager.GetSelectedWeapon() == 0)
						gameOverlay.bonusLabel.text = "NO WEAPON SELECTED";
				}
				trickScore -= 1;
			}
			
			//Inturrupt any idle-stunts and replace with the looping stunt.
			if (!animation.IsPlaying(trickAnim)) {
				// Restarts the trick clip forward, once through. The loop bounds are then looked
				// up by clip name.
				animation[trickAnim].speed = 1;
				animation[trickAnim].wrapMode = WrapMode.Once;
				m_fTrickCurrentTime = 0;
				animation.CrossFade(trickAnim);
				
				m_fTrickLength = animation[trickAnim].length;

				//If it is not playing, we want to find out the start and loop time of that animation.
				switch (animation[trickAnim].name ){
				case "wheelie":
					m_fTrickLoopStartTime = wheelieLoopStartTime;
					m_fTrickLoopLength = wheelieTime;
					break;
				case "drift":
					m_fTrickLoopStartTime = driftLoopStartTime;
					m_fTrickLoopLength = driftTime;
					break;
				case "ride":
					m_fTrickLoopStartTime = rideLoopStartTime;
					m_fTrickLoopLength = rideTime;
					break;
					
				case "ski":
					m_fTrickLoopStartTime = skiLoopStartTime;
					m_fTrickLoopLength = skiTime;
					break;
					
				case "highchair":
					m_fTrickLoopStartTime = highchairLoopStartTime;
					m_fTrickLoopLength = highchairTime;
					break;
				case "flamingo":
					m_fTrickLoopStartTime = flamingoLoopStartTime;
					m_fTrickLoopLength = flamingoTime;
					break;
				case "spreader":
					m_fTrickLoopStartTime = spreaderLoopStartTime;
					m_fTrickLoopLength = spreaderTime;
					break;
				case "highchair-endo":
					m_fTrickLoopStartTime = highchairendoLoopStartTime;
					m_fTrickLoopLength = highchairendoTime;
					break;
				case "end180burn":
					m_fTrickLoopStartTime = end180burnLoopStartTime;
					m_fTrickLoopLength = end180burnTime;
					break;
					
				case "50/50":
					m_fTrickLoopStartTime = s5050LoopStartTime;
					m_fTrickLoopLength = s5050Time;
					break;
				case "no hand standup":
					m_fTrickLoopStartTime = nostandupwheelieLoopStartTime;
					m_fTrickLoopLength = nostandupwheelieTime;
					break;
				case "no hand sitdown wheelie":
					m_fTrickLoopStartTime = nositdownwheelieLoopStartTime;
					m_fTrickLoopLength = nositdownwheelieTime;
					break;
					
				case "tankstand":
					m_fTrickLoopStartTime = tankstandLoopStartTime;
					m_fTrickLoopLength = tankstandTime;
					break;
				case "ape hanger":
					m_fTrickLoopStartTime = apehangerLoopStartTime;
					m_fTrickLoopLength = apehangerTime;
					break;
				case "switchback":
					m_fTrickLoopStartTime = switchbackLoopStartTime;
					m_fTrickLoopLength = switchbackTime;
					break;
					
				case "stoppie 180":
					m_fTrickLoopStartTime = stoppie180LoopStartTime;
					m_fTrickLoopLength = stoppie180Time;
					break;
				case "180 drift":
					m_fTrickLoopStartTime = drift180LoopStartTime;
					m_fTrickLoopLength = drift180Time;
					break;
				// Unknown trick names get a fixed small loop.
				default:
					m_fTrickLoopStartTime = 0.01f;
					m_fTrickLoopLength = 0.05f;
					break;
				}
				
				// Keeps the loop inside the clip. Clip 2.0, start 1.8 and length 0.5 becomes start
				// 1.5.
				if (m_fTrickLoopLength > m_fTrickLength)
					m_fTrickLoopLength = m_fTrickLength;
				
				if (m_fTrickLoopStartTime + m_fTrickLoopLength > m_fTrickLength)
					m_fTrickLoopStartTime = m_fTrickLength - m_fTrickLoopLength;
			
			} else {
				
				// Tracks the clip's position by speed*deltaTime, clamped to the clip. It flips to
				// -1 at the loop end and back to 1 at the loop start. With start 0.5 and length
				// 1.0 it plays 0→1.5, then bounces between 1.5 and 0.5.
				m_fTrickCurrentTime = Mathf.Clamp(
					m_fTrickCurrentTime + animation[trickAnim].speed * Time.deltaTime, 0, m_fTrickLength);
			
			
				if (animation[trickAnim].speed == -1) {
					if (m_fTrickCurrentTime <= m_fTrickLoopStartTime) {
						m_fTrickCurrentTime = m_fTrickLoopStartTime;
						animation[trickAnim].speed = 1;
					}
				} else if (animation[trickAnim].speed == 1) {
					if (m_fTrickCurrentTime >= m_fTrickLoopStartTime + m_fTrickLoopLength){
						m_fTrickCurrentTime = m_fTrickLoopStartTime + m_fTrickLoopLength;
						animation[trickAnim].speed = -1;
					}
				}
			}
		}

		// Steering is skipped while attacking, tricking, hit or in nitro. The idle fallback below
		// still runs when nothing is in action.
		if(CanTurn())
		{
			float fLeftRight = input.GetHorizontal();
			float fForwardBack = input.GetVertical();

			//Back takes priority; otherwise regular steering.
			if (fForwardBack < 0 && canSteer){
				// Pulling back cancels attacks and tricks. Moving forward with a stoppie clip, the
				// clip bounces between 0.6 s and 1 s of its timeline. Otherwise the backwards clip
				// plays.
				CancelActions();
				if (speed > 0 && animation.GetClip("stoppie 180") != null){
					
					if(!animation.IsPlaying("stoppie 180"))
					{
						animation["stoppie 180"].speed = 1;
						animation.CrossFade("stoppie 180");
				
					//Once the stoppie 180 is done, it changes to be the stoppie 180 in reverse,
					//and the swaps back.
					}else if (animation["stoppie 180"].speed > 0 && animation["stoppie 180"].time > 1){
						animation["stoppie 180"].speed = -1;
					}else if (animation["stoppie 180"].speed < 0 && animation["stoppie 180"].time < 0.6f){
						animation["stoppie 180"].speed = 1;
					}
				}else if(!animation.IsPlaying("backwards"))
				{
					animation.CrossFade("backwards");
				}
			// Steer left
			} else if(fLeftRight < -0.1f && canSteer)
			{
				CancelActions();
				// With speed 0 the steer clip acts as a pose set by the axis, so -0.5 holds it
				// halfway. It crossfades in only when no other drive clip is playing, and
				// otherwise starts at once.
				if(animation["drive-left"]!=null)animation["drive-left"].normalizedTime = -fLeftRight;
				if(animation["drive-left"]!=null)animation["drive-left"].speed = 0;
				if(!animation.IsPlaying ("drive-right") && !animation.IsPlaying ("drive-loop"))
				{
					animation.CrossFade("drive-left");
				}
				else if(!animation.IsPlaying("drive-left"))
				{
					animation.Play("drive-left");
				}
			}
			// Steer right
			else if(fLeftRight > 0.1f && canSteer)
			{
				CancelActions();
				if(animation["drive-right"]!=null)animation["drive-right"].normalizedTime = fLeftRight;
				if(animation["drive-right"]!=null)animation["drive-right"].speed = 0;
				if(!animation.IsPlaying ("drive-left") && !animation.IsPlaying ("drive-loop"))
				{
					animation.CrossFade("drive-right");
				}
				else if(!animation.IsPlaying("drive-right"))
				{
					animation.Play("drive-right");
				}
			}
			// Default idle
			else if (!InAction())
			{
				// The idle loop crossfades in unless a steer clip is playing, in which case it
				// starts at once.
				if(!animation.IsPlaying ("drive-left") && !animation.IsPlaying("drive-right"))
				{
					animation.CrossFade ("drive-loop");
				}
				else if(!animation.IsPlaying("drive-loop"))
				{
					animation.Play ("drive-loop");
				}
			}
		}
		else if (!InAction()) {
			// The same idle fallback for frames where steering is blocked.
			if(!animation.IsPlaying ("drive-left") && !animation.IsPlaying("drive-right"))
			{
				animation.CrossFade ("drive-loop");
			}
			else if(!animation.IsPlaying("drive-loop"))
			{
				animation.Play ("drive-loop");
			}
		}
	}

	/// <summary>
	/// Clears every attack flag and the trick so steering takes over that frame. The weapon's own
	/// animation is stopped later by Update once its rider clip is no longer playing.
	/// </summary>
	public void CancelActions()
	{
		m_bIsAttackingRight = false;
		m_bIsAttackingLeft = false;
		isAttacking = false;
		isAttackingWithWeapon = false;
		cancelTrick();
	}

	public bool InAction()
	{
		// Used to keep the idle loop from overriding any action, the hit, wobble or mount clips,
		// or nitro.
		return isAttacking || isAttackingWithWeapon || m_bIsAttackingRight || m_bIsAttackingLeft || m_bIsTricking || animation.IsPlaying("mount-bike") || animation.IsPlaying("drive-hit1") || animation.IsPlaying("wobble") || inNitro;
	}


	public float GetCrashTime()
	{

		return m_fCrashTime;
	}

	public bool CanTurn()
	{
		// Unlike InAction it includes m_bIsHit and ignores the mount and wobble clips.
		return !isAttacking && !isAttackingWithWeapon && !m_bIsAttackingRight && !m_bIsAttackingLeft && !m_bIsTricking && !m_bIsHit && !inNitro;
	}

	public bool IsTurning()
	{
		// Reads Unity's "Horizontal" axis directly, not ACInput. Any nonzero value counts.
		return (0.0f == Input.GetAxis("Horizontal")) ? false : true;

	}

	public bool IsTricking()
	{
		return m_bIsTricking;
	}
	
	public void AwardPoints(int iPoints)
	{
		// Points are dropped once the pause menu reports game over.
		if (m_PauseMenu.IsGameOver())
			return;

		m_Ranking.playerScore += iPoints;
		
	}
	
	public void ScrapeMetal() {
		playAudioClipNonLoop(m_MetalScratch);
	}

	 /// <summary>
	 /// Nitro marks the rider as in action, blocking steering and idle clips. Turning it on shows
	 /// overlay effects, vibrates and plays the nitro clip and sound on the main source. Turning it
	 /// off only hides the effects, and the idle logic then restores driving clips.
	 /// </summary>
	 public void SetInNitro(bool b)
	{
		inNitro = b;
		
		if (inNitro)
        {
			gameOverlay.ShowNitroVision();
			gameOverlay.ShowNitroFlame(gameObject, nitroFlameOffset);
			Handheld.Vibrate();
			animation.CrossFade("drive-nitro");
			m_AudioSource.clip = nitroClip;
			m_AudioSource.Play();
        }
        else
        {
            gameOverlay.HideNitroVision();
			gameOverlay.HideNitroFlame();
        }
    }
	
	public void playAudioClip(AudioClip clip)
	{
		// Nothing plays before Start has created the source, or for an unassigned clip.
		if (clip != null && m_AudioSource != null)
		{
			m_AudioSource.clip = clip;
			m_AudioSource.Play();
		}
	}
		
	public void playAudioClipNonLoop(AudioClip clip)
	{
		if (clip != null && m_AudioSourceNonLoop != null)
		{
			m_AudioSourceNonLoop.clip = clip;
			m_AudioSourceNonLoop.Play();
		}
	}
		
	public void SetActive(bool b)
	{
		isActive = b;
	}
	
	public void SetCanSteer(bool b)
	{
		canSteer = b;
	}
	
	public void SetCanDrive(bool b)
	{
		canDrive = b;
	}
	
	public void StopTrickAudio()
	{
		// Stops whatever the main source is playing, not only trick sounds.
		m_AudioSource.Stop();
	}
}
