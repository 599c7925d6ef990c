using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
public class AnimalController : HitController 
{

		/// <summary>
		/// Static, so these timers are shared by every animal: one moan per 4 s and one attack or
		/// hit sound per 1.5 s across all of them.
		/// </summary>
		static float lastMoanTime;
		static float lastDeathTime;
		static float attackTime;
		static float hitTime;


		public 	float wanderSpeed = 3.0f;
		public float walkSpeed = 5f;
		public 	float angularSpeed = 120.0f;
		public 	float runSpeed = 10f;
		public 	float FieldOfViewDistance = 40.0f;
		public 	float enemyAttackDistance = 10.0f;
		public 	float wanderAngularSpeed = 60f;
		public float WarningTime =2.5f;
		public float AttackWaitTime =2.5f;


	public List<GameObject> destinationPosList;
	[HideInInspector]
	public Animator animalAnimator;
	public bool isDead;
	[HideInInspector]
	public BehaviorTree behaviourTree;
	public  EnemyEnums.Name name;
	/// <summary>
	/// Static, so it holds the damage of the most recent hit on any animal.
	/// </summary>
	public static float DISTANCE_BASE_GUN_DAMAGE;// this variable strored the value of initialised distance

	Ray ray;
	RaycastHit hit;  //to store raycast 
	public  EnemyEnums.Damage DamageType;
	[HideInInspector]
	public float damage; //damage created on enemy during attack
	[HideInInspector]
	public EnemyHealthManager health;  // Health manager class type
	public  EnemyEnums.Health healthType; // Health Enum Type
	bool isExplosionHit;

	public EnemyEnums.HitType hitType;
	public bool isDoubleAttack;
	public EnemyEnums.HitIndicatorType hitIndicatorType;//Enum for Hit Indicator Types

	[HideInInspector]
	public NavMeshAgent Agent;
	[HideInInspector]
	public EnemyWave enemyWave;
	[HideInInspector]
	public ModeController modeController;

	public AudioClip hitSound;// stores hit sound clip
	public AudioClip deathSound; //stores death sound clip
	public AudioClip attackSound;
	public AudioClip moanSound; // stores moat sound clip
	public AudioClip roar;

	public AudioClip stepSound;// stores enemy step sound clip
	public AudioSource soundSource;	//Audio source of the animal stores 
	public AudioClip[] gruntSound;//Stores the array of different grunt sounds

	/// <summary>
	/// Each Awake takes the next value, so animals get priorities 10, 11, 12 and so on in spawn
	/// order.
	/// </summary>
	public static int Priority = 10;
	bool isHeadShot;
	bool attackDisabled;
		

	/*
		This function is called when the scrip instance is being loaded.
	    Here we initilaise the variables and components of enemy.
	*/
	void Awake()
	{
		Agent = gameObject.GetComponent<NavMeshAgent> ();
		modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
		Agent.avoidancePriority = Priority;
		Priority++;
		

	}
	void Start () 
	{
		health = new EnemyHealthManager();
		health.setHealth(healthType);
		animalAnimator = gameObject.GetComponent<Animator>();
		if (behaviourTree == null) {
			behaviourTree = transform.GetComponent<BehaviorTree> ();
		}


		// These names must match the behavior tree's variable names exactly.
		behaviourTree.SetVariableValue("WavePoint",destinationPosList);
		behaviourTree.SetVariableValue("WanderSpeed",wanderSpeed);
		behaviourTree.SetVariableValue("AttackDistance",enemyAttackDistance);
		behaviourTree.SetVariableValue("WarningWaitTime",WarningTime);
		behaviourTree.SetVariableValue("AngularSpeed",angularSpeed);
		behaviourTree.SetVariableValue("RunningSpeed",runSpeed);
		behaviourTree.SetVariableValue("WanderAngularSpeed",wanderAngularSpeed);
		behaviourTree.SetVariableValue("FieldOfViewDistance",FieldOfViewDistance);
		behaviourTree.SetVariableValue("AttackWaitTime",AttackWaitTime);

		// enemyWave is not set in this class and must be assigned before Start runs.
		enemyWave.minimission.radarNew.AddEnemy(gameObject);
		setDamage();
	}

	/*
		This function is used to play the moan sound of the animal.
		with time difference of 4 Sec.
	*/

	public void playMoanSound()
	{
		if(Time.time > lastMoanTime + 4.0f)
		{	
			lastMoanTime = Time.time;
			if(UserPrefs.isSoundEnabled)
				soundSource.PlayOneShot(moanSound);
		}
	}

	public void PlayDeathSound()
	{
			if(UserPrefs.isSoundEnabled)
				soundSource.PlayOneShot(deathSound);
	}

	public void PlayAttackSound()
	{
		if(Time.time > attackTime + 1.5f)
		{	
			attackTime = Time.time;
			if(UserPrefs.isSoundEnabled)
				soundSource.PlayOneShot(attackSound);
		}
	}
	
	public void PlayHitSound()
	{
		if(Time.time > hitTime + 1.5f)
		{	
			hitTime = Time.time;
			if(UserPrefs.isSoundEnabled)
				soundSource.PlayOneShot(hitSound);
		}
	}


	public void setDamage()
	{
		// Missions 1 to 5 give 6 damage, 11 to 19 give 10, and all others, including 10 and 20,
		// give 8.
		float multipler=1;
		if(UserPrefs.currentMissionNo<=5)
			multipler = 1.5f;
		else if(UserPrefs.currentMissionNo>5 && UserPrefs.currentMissionNo<10)
			multipler = 2f;
		else  if(UserPrefs.currentMissionNo>10 && UserPrefs.currentMissionNo<20)
			multipler = 2.5f;
		else
			multipler = 2f;
		damage = 4.0f*multipler;
	}

	public void Attack()
	{
		attackDisabled = false;
		// Plays the attack sound after AttackWaitTime seconds, 2.5 by default.
		Invoke("StartAttack",AttackWaitTime);
	}

	public void DisableAttack()
	{
		attackDisabled=true;
	}

	private void StartAttack()
	{
		if(!attackDisabled)
			PlayAttackSound();
	}

	/*
		this function applies the attack damage to the active player
	*/
	void attackIndication()
	{
	    vp_DamageHandler damageHandler = modeController.getDamageHandler();

		if(damageHandler!=null) //When player is in soldier's mode
		{
			// Mission 1 halves the damage, so 6 becomes 3.
			if(UserPrefs.currentMissionNo==1)
				damageHandler.Damage(new vp_DamageInfo(damage/2, transform, vp_DamageInfo.DamageType.Bullet));
			else
                 damageHandler.Damage(new vp_DamageInfo(damage, transform, vp_DamageInfo.DamageType.Bullet));
		}
		else //When player is in droid mode
		{
		     modeController.getActivePlayer().SendMessage("Damage",damage,SendMessageOptions.DontRequireReceiver);
		}
	}

	/*
	 * calls the regarding functions according to the animation evemt driven by animator 
	 */
	public void attackIndicationLeft()
	{

		attackIndication();
		float angle = calculateAngleBtwPoints();
		SingeltonBase<MenuManager>.Instance.bloodIndication(EnemyEnums.HitIndicatorType.LEFT_SCRATCH,angle);
			
	}
	public void attackIndicationRight()
	{
		attackIndication();
		float angle = calculateAngleBtwPoints();
		SingeltonBase<MenuManager>.Instance.bloodIndication(EnemyEnums.HitIndicatorType.RIGHT_SCRATCH,angle);
		
	}


	/*
		this function calculates angle between player's position and animal's position
	*/
	float calculateAngleBtwPoints()
	{
		// Returns 0 to 180 degrees signed by side: an animal straight ahead gives 0, directly
		// right of the player +90, directly left -90.
		Vector3 toOther = transform.position - modeController.getActivePlayer().transform.position;
		float angle = Vector3.Angle(toOther, modeController.getActivePlayer().transform.forward);
		Vector3 perp = Vector3.Cross(Vector3.up, modeController.getActivePlayer().transform.forward);
		float dir = Mathf.Sign(Vector3.Dot(toOther, perp));
		angle *= dir;
		return angle;
		}


	/*
		Whene animals animate to animate we first need to change 
		all animation parameters to flase. As we use front and back furwards
		we need to make sure all other parameters must be false.
		This function do the job.
	*/
	public void resetParameters()
	{
		animalAnimator.SetBool("isWalk",false);
		animalAnimator.SetBool("isIdle",false);
		animalAnimator.SetBool("isRun",false);
		animalAnimator.SetBool("isDead",false);
		animalAnimator.SetBool("isAttack",false);
		animalAnimator.SetBool("isWarning",false);
	}


	/*
		This function is used to show the blood effects
		and also activate the ragdoll of the enemy/animal.
	*/
	public override void HitByBullet(RaycastHit hit_,float damage,Ray ray_)
	{
		if(modeController.getActivePlayer())
		{
			behaviourTree.SetVariableValue("hasSeen",true);
			behaviourTree.SetVariableValue("isHit",true);
		}
		DISTANCE_BASE_GUN_DAMAGE = damage;
		isHeadShot=false;
			// Head hits deal double damage; the headshot counts only if that leaves health below
			// zero, so a hit landing exactly on zero is not counted.
			if(hit_.collider.transform.CompareTag("Head"))
			{
				DISTANCE_BASE_GUN_DAMAGE =DISTANCE_BASE_GUN_DAMAGE*2f;
				if(health.getCurrentHealth() - DISTANCE_BASE_GUN_DAMAGE < 0)
				{
					MissionManager.IncrimentHeadShot();
					SingeltonBase<MenuManager>.Instance.showHeadShot();
					isHeadShot=true;
				}

			}
			ray = ray_;
			hit = hit_;
			Vector3 initRot = transform.rotation.eulerAngles;
			
 			HandleHit();
			
			if(isDead)
			{
				if(gameObject.GetComponent<RagdollDisappearnce>())
					gameObject.GetComponent<RagdollDisappearnce>().enabled=true;
			}
 
		// No blood effect is spawned during the last-bullet animation state.
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.LASTBULLETANIMATION)
			{
				GameObject blood_ = modeController.getBloodEffect(hit.distance,hit_.point,isHeadShot);
				if(blood_)
				{
					blood_.transform.rotation = Quaternion.Euler(initRot.x,-initRot.y,initRot.z);
					blood_.transform.position = hit_.point;
				}
			}
	}
	
	public override void HitByExplosion(float damage)
	{
		DISTANCE_BASE_GUN_DAMAGE = damage;
		isExplosionHit = true;
		HandleHit();
		
		if(isDead)
		{
			if(gameObject.GetComponent<RagdollDisappearnce>())
				gameObject.GetComponent<RagdollDisappearnce>().enabled=true;
		}
		
	}

	/*
		This function is used to handle the bullet hit on whole body.
	*/
	void HandleHit()
	{
		health.subtractHealth();
		
		// The isDead check limits kill counting and wave removal to the first lethal hit.
		if(!isDead && health.health <= 0f)
		{
			isDead = true;
			Agent.speed = 0;
			Agent.enabled = false ;
			Agent.avoidancePriority = 0 ;
			Agent.enabled = true ;
			// Disabled capsule colliders no longer take raycast hits, so the dead body stops
			// registering bullets on them.
			CapsuleCollider[] capsules = gameObject.GetComponentsInChildren<CapsuleCollider>() ;
			
			if(capsules!=null)
			for(int i=0;i<capsules.Length;i++)
				capsules [i].enabled = false ;
			
			if(UserPrefs.isSoundEnabled)
			PlayDeathSound();
			
		MissionManager.IncrimentTotalKills();
			enemyWave.removeEnemy(gameObject);
			// Clearing the tag keeps tag-based searches from finding the dead animal.
			gameObject.tag = "Untagged";
			enemyWave.minimission.radarNew.RemoveEnemy(gameObject);
		}
	}
}
