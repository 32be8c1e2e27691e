/*
 * Moves an NPC along a Bezier patrol path with a NavMeshAgent. It walks each segment between
 * control points in steps of a tenth of the curve parameter, and makes each curve point the
 * agent's next destination. Update calls Patrol every frame, which picks panic behaviour, path
 * following or interruption handling from shared flags such as InAction, inPanic and inForceTalk.
 * Trigger callbacks sort nearby units into friend or enemy by tag or by object list. Once such a
 * unit is in line of sight they set InAction, so the next frame runs the chase, talk or wait
 * logic. Two instances hold a conversation by calling StartedConversation and AnswerQuestion on
 * each other. SetAnimsOnAvatar and then SetMeUp must run first, because isInitialized gates Update
 * and the triggers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Slate;
using Random = UnityEngine.Random;

public class NavMeshPathFollow : MonoBehaviour 
{
	/// <summary>
	/// Set to true only at the end of a successful SetMeUp. Patrol and both trigger handlers return
	/// early while it is false.
	/// </summary>
	private bool isInitialized;

	/// <summary>
	/// Arrival threshold that FollowPath checks against agent.remainingDistance. It is separate
	/// from agent.stoppingDistance and is recomputed for every curve point.
	/// </summary>
	private float stoppingDistance = 0.5f;

	[HideInInspector]
	public NavMeshAgent agent;
	private HealthAndDamage hDamage;
	private CharConnector connector;

	private Animator anim;
	private GameManager gMan;
	private int currentState;
	private int lastState;

	public BezierPath path; 
	/// <summary>
	/// Both arrays hold the path's points, the second in reverse order. currentPath refers to
	/// whichever one matches currentFollowingPath.
	/// </summary>
	private BezierPoint[] normalPath;
	private BezierPoint[] reversedPath;
	private BezierPoint[] currentPath;

	/// <summary>
	/// Number of Talk interruptions that are only counted in currentFriendlyPass before a
	/// conversation really starts. waitingPassesRequired plays the same role for Wait.
	/// </summary>
	public int conversationPassesRequired = 10;
	public int waitingPassesRequired = 10;

	/// <summary>
	/// Curve parameter in [0,1] between currentPath[currentPatrolIndex] and the next point. It
	/// moves by 0.1 each time a target is reached: upward on the normal path, downward on the
	/// reversed one.
	/// </summary>
	private float percentBetweenPoints;
	/// <summary>
	/// The destination the agent last arrived at. It is used to size the next stoppingDistance and
	/// as the facing target in CRotateToInterruptedPosition.
	/// </summary>
	private Vector3 cachedPosition;
	private int currentFriendlyPass;

	private FollowingPath currentFollowingPath;
	public int collectableID;
	
	public PatrolState currentPatrolState;
	public FriendlyInterruptionType currentFriendlyInterruption;
	public TalkInterruptionType currentTalkInterruptionType;
	public EnemyInterruptionType currentEnemyInterruption;

	/// <summary>
	/// When either array is null, Run or SearchForEnemy falls back to a random path.
	/// </summary>
	private BezierPath[] escapeRoutes;
	private BezierPath[] enemySearchingPaths;
	private BezierPath panicPath;
	/// <summary>
	/// Enemy recorded by OnTriggerEnter during panic. It is replaced only when null or destroyed,
	/// so the first live enemy stays the target.
	/// </summary>
	private HealthAndDamage panicEnemy;

	public PanicAction currentPanicAction;

	public float waitTime = 3;
	public float minAttackDistance = 0.1f;
	public float attackPause = 1;
	private bool canAttack = true;

	private string[] mecanimStates;

	public float maxDistance = 10;

	/// <summary>
	/// Talk picks a random index. For SpecificQuestion the same index selects the reply in
	/// talkSpecificAnswers, so those two arrays must stay aligned and of equal length.
	/// </summary>
	private string[] talkTexts = new []{"bla", "Hello There!", "Some random shait"};

	private string[] talkSpecificQuestions = new []{"How did you get promoted so fast", "Who is Bertrand?"};
	private string[] talkSpecificAnswers = new []{"One word... Blackmail ;)", "Come on, dude, everyone knows it's Osric"};

	private string[] talkYesNoQuestions = new []{"Did you see Bertrand?", "Are you alright?", "Did you pass that final exam?"};
	private string[] talkYesNoAnswers = new []{"Yes", "No", "MmmHmmm", "Nope", "..."};


	/// <summary>
	/// Each bubble shows for conversationDuration seconds. The answer appears after that delay, and
	/// both sides end about conversationEndAfterDuration seconds after the answer: 3 + 2 = 5 s with
	/// these values.
	/// </summary>
	private float conversationDuration = 3;
	private float conversationEndAfterDuration = 2;

	public bool tagBased = true;

	public bool loopPatrol = false;
	/// <summary>
	/// False while a wait is running, so Wait does not restart CWaiting every frame. CWaitTest sets
	/// it back to true.
	/// </summary>
	private bool waitActionFinished = true;

	private string[] friendlyTags;
	private string[] enemyTags;

	public GameObject[] friendlyObjects;
	public GameObject[] enemyObjects;

	/// <summary>
	/// Captured every time InAction is set, so GoBackToInterruptedPosition can return here and
	/// restore the agent's stopping distance.
	/// </summary>
	private Vector3 cachedInterruptionPosition;
	private float cachedStoppingSpeed;
	private int currentPatrolIndex;
	private bool destinationReached = false;
	private bool InAction;
	private bool interruptionIsEnemy;
	/// <summary>
	/// Marks a trigger contact that was out of sight. OnTriggerStay keeps testing line of sight
	/// while it is set.
	/// </summary>
	private bool interruptedButNotLOS;
	private bool fullPathCompleted;
	private HealthAndDamage currentEnemy;
	private HealthAndDamage currentFriend;
	public bool isDead;
	private bool inConversation;
	private bool inForceTalk;
	private bool inPanic;

	private int selectedWeaponID;

	public delegate void WaitEventFinished();

	/// <summary>
	/// CWaiting invokes this after waitTime but leaves InAction and waitActionFinished unchanged.
	/// Only CWaitTest, started by TestEndWait, resets them so patrol can continue.
	/// </summary>
	public WaitEventFinished onWaitFinished;

	public void SetFriendlyTags(params string[] tags)
	{
		friendlyTags = tags;
	}

	public void SetEnemyTags(params string[] tags)
	{
		enemyTags = tags;
	}

	public void SetFriendlyObjects(params GameObject[] objects)
	{
		friendlyObjects = objects;
	}

	public void SetEnemyObjects(params GameObject[] objects)
	{
		enemyObjects = objects;
	}

	/// <summary>
	/// In tag mode the object's tag is looked up in friendlyTags; otherwise the object reference
	/// itself is looked up in friendlyObjects. The array in use must be set first, since
	/// Array.IndexOf throws on a null array.
	/// </summary>
	private bool IsUnitFriendly(GameObject obj)
	{
		if (tagBased)
		{
			if (Array.IndexOf(friendlyTags, obj.transform.tag) > -1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			if (Array.IndexOf(friendlyObjects, obj) > -1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}

	/// <summary>
	/// Same lookup against the enemy arrays. OnTriggerEnter checks this first, so a unit listed as
	/// both friend and enemy is treated as an enemy.
	/// </summary>
	private bool IsUnitEnemy(GameObject obj)
	{
		if (tagBased)
		{
			if (Array.IndexOf(enemyTags, obj.transform.tag) > -1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			if (Array.IndexOf(enemyObjects, obj) > -1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}

	/// <summary>
	/// Casts from this position toward the target with a length of distance plus one, so the ray
	/// reaches past the target's pivot: a target 5 units away gives a 6-unit ray. It returns true
	/// only when the first collider hit sits on exactly the target transform, so a hit on a child
	/// collider returns false.
	/// </summary>
	private bool IsInLineOfSight(Transform objectToCheck)
	{
		Vector3 dir = objectToCheck.position - transform.position;
		float dist = Vector3.Distance(objectToCheck.position, transform.position) + 1;

		RaycastHit hit;

		if (Physics.Raycast(transform.position, dir, out hit, dist) && hit.collider.transform == objectToCheck)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Runs after CRotateToTalkingTarget has turned both units to face each other. It shows a
	/// random line over the friend, passes the question index to the friend's AnswerQuestion and
	/// schedules its own end. CollectableText instead ends both sides at once, with no bubble.
	/// </summary>
	private void Talk()
	{
		int randQuestion = 0;

		string bubbleText = string.Empty;

		switch (currentTalkInterruptionType)
		{
			case TalkInterruptionType.RandomText:

				randQuestion = Random.Range(0, talkTexts.Length);
				Debug.Log(talkTexts[randQuestion]);
				bubbleText = talkTexts[randQuestion];

				break;

			case TalkInterruptionType.SpecificQuestion:

				randQuestion = Random.Range(0, talkSpecificQuestions.Length);
				Debug.LogError(talkSpecificQuestions[randQuestion]);
				bubbleText = talkSpecificQuestions[randQuestion];

				break;

			case TalkInterruptionType.YesNoQuestion:

				randQuestion = Random.Range(0, talkYesNoQuestions.Length);
				Debug.LogError(talkYesNoQuestions[randQuestion]);
				bubbleText = talkYesNoQuestions[randQuestion];

				break;

			case TalkInterruptionType.CollectableText:

				TestEndConversation();
				NavMeshPathFollow collectableFollow = currentFriend.GetComponent<NavMeshPathFollow>();
				if (collectableFollow != null)
				{
					collectableFollow.TestEndConversation();
				}
				return;
		}

		NavMeshPathFollow targetFollow = currentFriend.GetComponent<NavMeshPathFollow>();

		if (targetFollow == null)
		{
			return;
		}

		agent.Stop();
		TalkAnim();

		gMan.ShowChatBubble(bubbleText, currentFriend.transform, conversationDuration);
		targetFollow.AnswerQuestion(currentTalkInterruptionType, randQuestion);

		// Called by name after 3 + 2 s, matching the responder's two waits in Answer.
		Invoke("TestEndConversation", conversationDuration + conversationEndAfterDuration);

		// Patrol goes back to FollowPath during the conversation. The inConversation flag keeps
		// FollowPath's stalled-agent branch from resuming the stopped agent until
		// TestEndConversation runs.
		InAction = false;
	}

	/// <summary>
	/// Called on the responder by the initiator. index is the question index the initiator chose.
	/// </summary>
	public void AnswerQuestion(TalkInterruptionType qType, int index)
	{
		agent.Stop();
		TalkAnim();

		StartCoroutine(Answer(qType, index));
	}

	/// <summary>
	/// Waits one bubble duration so the reply follows the question. SpecificQuestion reuses the
	/// question index, YesNoQuestion picks a random reply, and the other types show an empty
	/// bubble. The bubble is placed over this instance's own currentFriend.
	/// </summary>
	private IEnumerator Answer(TalkInterruptionType qType, int index)
	{
		yield return new WaitForSeconds(conversationDuration);

		string bubbleText = string.Empty;
		switch (qType)
		{
			case TalkInterruptionType.RandomText:

				break;

			case TalkInterruptionType.SpecificQuestion:

				Debug.LogError(talkSpecificAnswers[index]);
				bubbleText = talkSpecificAnswers[index];

				break;

			case TalkInterruptionType.YesNoQuestion:

				int randAnswer = Random.Range(0, talkYesNoAnswers.Length);
				Debug.LogError(talkYesNoAnswers[randAnswer]);
				bubbleText = talkYesNoAnswers[randAnswer];

				break;

			case TalkInterruptionType.CollectableText:

				break;
		}

		gMan.ShowChatBubble(bubbleText, currentFriend.transform, conversationDuration);

		yield return new WaitForSeconds(conversationEndAfterDuration);

		TestEndConversation();
	}

	void Start ()
	{

	}

	void Update () 
	{
		Patrol();
	}

	/// <summary>
	/// Fed by the radius-8 trigger sphere added in SetMeUp. It ignores contacts while busy, during
	/// forced talk or before initialisation, and ignores colliders without a HealthAndDamage or
	/// whose HealthAndDamage is destroyed.
	/// </summary>
	void OnTriggerEnter (Collider other) 
	{
		if (InAction || inForceTalk || !isInitialized)
		{
			return;
		}

		HealthAndDamage tHAND = other.GetComponent<HealthAndDamage>();

		if (tHAND == null)
		{
			return;
		}

		if (tHAND.destroyed)
		{
			return;
		}

		if (IsUnitEnemy(other.gameObject))
		{
			// During panic an enemy contact only records panicEnemy for SearchForEnemy and never
			// starts a normal interruption.
			if (inPanic)
			{
				if (panicEnemy == null || panicEnemy.destroyed)
				{
					panicEnemy = tHAND;
				}
				return;
			}

			if (currentPatrolState == PatrolState.Interruptible || currentPatrolState == PatrolState.EnemyOnly)
			{
				interruptionIsEnemy = true;
				currentEnemy = tHAND;

				// A target not yet in sight defers the interruption to OnTriggerStay.
				if (!IsInLineOfSight(other.transform))
				{
					interruptedButNotLOS = true;
					return;
				}

				InAction = true;
				cachedInterruptionPosition = transform.position;
				cachedStoppingSpeed = agent.stoppingDistance;
			}
		}
		else if (IsUnitFriendly(other.gameObject))
		{
			// Friends interrupt only in the Interruptible state; EnemyOnly ignores them.
			if (currentPatrolState == PatrolState.Interruptible)
			{
				interruptionIsEnemy = false;
				currentFriend = tHAND;

				if (!IsInLineOfSight(other.transform))
				{
					interruptedButNotLOS = true;
					return;
				}

				InAction = true;
				cachedInterruptionPosition = transform.position;
				cachedStoppingSpeed = agent.stoppingDistance;
			}
		}
	}

	/// <summary>
	/// Completes a deferred interruption once the stored enemy or friend, rather than this
	/// collider, comes into line of sight.
	/// </summary>
	void OnTriggerStay (Collider other)
	{
		if (InAction || !interruptedButNotLOS || inForceTalk || !isInitialized)
		{
			return;
		}

		if (interruptionIsEnemy)
		{
			if (IsInLineOfSight(currentEnemy.transform))
			{
				interruptedButNotLOS = false;
				InAction = true;
				cachedInterruptionPosition = transform.position;
				cachedStoppingSpeed = agent.stoppingDistance;
			}
		}
		else
		{
			if (IsInLineOfSight(currentFriend.transform))
			{
				interruptedButNotLOS = false;
				InAction = true;
				cachedInterruptionPosition = transform.position;
				cachedStoppingSpeed = agent.stoppingDistance;
			}
		}
	}

	void OnTriggerExit (Collider other) 
	{

	}

	/// <summary>
	/// Priority order: uninitialised, then panic (checked before the agent and path null test),
	/// then forced talk, then path following or interruption handling.
	/// </summary>
	private void Patrol()
	{
		if (!isInitialized)
		{
			return;
		}

		if (inPanic)
		{
			Panic();
			return;
		}

		if (agent == null || path == null || CheckForHigherPiorityAction())
		{
			return;
		}

		if (!InAction)
		{
			FollowPath();
		}
		else
		{
			InterruptionHandler();
		}
	}

	/// <summary>
	/// Works in two phases. While travelling it waits until the agent is within stoppingDistance on
	/// a complete path, then records that destination in cachedPosition; an agent standing still
	/// outside a conversation is resumed. After arrival it requests the next curve point, or idles
	/// once the whole path is done.
	/// </summary>
	private void FollowPath()
	{
		if (!destinationReached)
		{
			if (agent.pathStatus == NavMeshPathStatus.PathComplete && agent.remainingDistance <= stoppingDistance)
			{
				destinationReached = true;
				cachedPosition = agent.destination;
			}
			else if (agent.velocity == Vector3.zero && !inConversation)
			{
				agent.Resume();
			}
		}
		else
		{
			if (!fullPathCompleted)
			{
				GetNextCurvedPosition();
				MoveAnim();
			}
			else
			{
				Idle();
			}
		}
	}

	private bool lastPointBlocked;

	/// <summary>
	/// Forward trace: percentBetweenPoints goes 0 → 0.1, and the curve point at 0.1 between points
	/// i and i+1 becomes the destination. When it reaches 1, the index advances and the value drops
	/// to 0.1 with no new destination, so the next call targets 0.2 on the new segment.
	/// </summary>
	private void GetNextCurvedPosition()
	{
		if ((currentPatrolIndex + 1) < currentPath.Length && currentFollowingPath == FollowingPath.Normal)
		{
			percentBetweenPoints += .1f;
			percentBetweenPoints = Mathf.Clamp01 (percentBetweenPoints);

			if (percentBetweenPoints < 1)
			{
				Vector3 nextPoint = BezierPath.GetPoint (currentPath [currentPatrolIndex], currentPath [currentPatrolIndex + 1], percentBetweenPoints);
				agent.destination = nextPoint;

				// Thirty percent of the hop length: a next point 2 units from the last one gives
				// 0.6. The agent then counts as arrived 0.6 units early and moves straight on to
				// the next point.
				stoppingDistance = Vector3.Distance (cachedPosition, nextPoint) * 0.3f;

				destinationReached = false;

				// May override stoppingDistance to 3 and set lastPointBlocked.
				CheckIfPointBlocked();
			}
			else
			{
				currentPatrolIndex++;
				percentBetweenPoints = .1f;
			}
		}
		else if ((currentPatrolIndex + 1) < currentPath.Length && currentFollowingPath == FollowingPath.Reversed)
		{
			percentBetweenPoints -= .1f;
			percentBetweenPoints = Mathf.Clamp01 (percentBetweenPoints);

			if (percentBetweenPoints > 0)
			{
				Vector3 nextPoint = BezierPath.GetPoint (currentPath [currentPatrolIndex + 1], currentPath [currentPatrolIndex], percentBetweenPoints);
				agent.destination = nextPoint;

				stoppingDistance = Vector3.Distance (cachedPosition, nextPoint) * 0.3f;

				destinationReached = false;

				CheckIfPointBlocked();
			}
			else
			{
				currentPatrolIndex++;
				percentBetweenPoints = .9f;
			}
		}
		else
		{
			// Reached once the index hits the last point. It is reached at once on a path with
			// fewer than two points.
			fullPathCompleted = true;
			ReversePath();
		}
	}

	/// <summary>
	/// Runs every frame while InAction is set. For enemies only Attack has behaviour. For friends
	/// Talk needs a current friend and Animation does nothing.
	/// </summary>
	private void InterruptionHandler()
	{
		if (currentPatrolState == PatrolState.NonInterruptible)
		{
			return;
		}

		if (interruptionIsEnemy)
		{
			switch (currentEnemyInterruption)
			{
				case EnemyInterruptionType.Attack:

					ChaseEnemy(currentEnemy);

					break;

				default:
					break;
			}
		}
		else
		{
			switch (currentFriendlyInterruption)
			{
				case FriendlyInterruptionType.Talk:

					if (currentFriend != null)
					{
						TalkToTarget();
					}
					break;

				case FriendlyInterruptionType.Animation:

					break;

				case FriendlyInterruptionType.Wait:

					Wait();

					break;

				default:
					break;
			}
		}
	}

	/// <summary>
	/// The first waitingPassesRequired interruptions are only counted and dropped. With 10, the
	/// counter climbs from 0 to 10 over ten interruptions, and the eleventh starts the wait.
	/// </summary>
	private void Wait()
	{
		if (currentFriendlyPass != waitingPassesRequired)
		{
			currentFriendlyPass++;
			InAction = false;
			return;
		}

		if (!waitActionFinished)
		{
			return;
		}

		Debug.LogError("Waiting started");
		waitActionFinished = false;

		// Stopping by name first ensures only one CWaiting runs at a time.
		StopCoroutine("CWaiting");
		StartCoroutine("CWaiting");
	}

	private IEnumerator CWaiting()
	{
		agent.Stop();
		Idle();
		yield return new WaitForSeconds(waitTime);
		if (onWaitFinished != null)
		{
			onWaitFinished();
		}
	}


	/// <summary>
	/// Three cases: within minAttackDistance of a live target it turns and attacks; beyond
	/// maxDistance or once the target is destroyed it goes back; otherwise it moves toward the
	/// target. During panic the distance limit is skipped, so only the target's destruction ends
	/// the chase.
	/// </summary>
	private void ChaseEnemy(HealthAndDamage targetChase)
	{
		if (Vector3.Distance(transform.position, targetChase.transform.position) <= minAttackDistance && !targetChase.destroyed)
		{
			RotateToAttackingTarget(targetChase);
			Attack(targetChase);
		}
		else if ((!inPanic && Vector3.Distance(transform.position, targetChase.transform.position) > maxDistance) || targetChase.destroyed)
		{
			GoBackToInterruptedPosition();
		}
		else
		{
			MoveAnim();

			agent.stoppingDistance = minAttackDistance;
			agent.SetDestination(targetChase.transform.position);
		}
	}

	/// <summary>
	/// Attacks are rate-limited: canAttack is cleared on each hit and restored by ResetAttack
	/// attackPause seconds later. The damage is the connector character's BaseAttack.
	/// </summary>
	private void Attack(HealthAndDamage targetChase)
	{
		if (!canAttack)
		{
			return;
		}

		if (!targetChase.destroyed)
		{
			AttackAnim();

			agent.stoppingDistance = minAttackDistance;
			targetChase.JustHited(connector.Character.BaseAttack);
			canAttack = false;

			Invoke("ResetAttack", attackPause);
		}
		else
		{
			RotateToInterruptedPosition();
		}
	}

	private void ResetAttack()
	{
		canAttack = true;
	}

	/// <summary>
	/// Keeps pitch and roll and moves the Euler angles a fraction of 5 × deltaTime toward the
	/// target yaw, so it needs repeated calls to settle.
	/// </summary>
	private void RotateToAttackingTarget(HealthAndDamage targetChase)
	{
		var look = Quaternion.LookRotation(targetChase.transform.position - transform.position);

		Vector3 target = look.eulerAngles;
		target.x = transform.eulerAngles.x;
		target.z = transform.eulerAngles.z;

		transform.eulerAngles = Vector3.Slerp(transform.eulerAngles, target, Time.deltaTime * 5);
	}

	/// <summary>
	/// Walks back to the interruption point with a stopping distance of 0, so the +0.5 is the
	/// actual tolerance. A stationary agent also counts as back. It then clears InAction, retargets
	/// the saved curve point in the current direction's argument order and restores the saved
	/// stopping distance.
	/// </summary>
	private void GoBackToInterruptedPosition()
	{
		MoveAnim();

		if (Vector3.Distance(transform.position, cachedInterruptionPosition) < agent.stoppingDistance + 0.5f
		    || agent.velocity == Vector3.zero)
		{
			InAction = false;
			// Resumes at the exact curve point the patrol was interrupted on, in the argument
			// order of the direction being walked.
			if (currentPatrolIndex + 1 < currentPath.Length)
			{
				Vector3 nextPoint = currentFollowingPath == FollowingPath.Reversed
					? BezierPath.GetPoint (currentPath [currentPatrolIndex + 1], currentPath [currentPatrolIndex], percentBetweenPoints)
					: BezierPath.GetPoint (currentPath [currentPatrolIndex], currentPath [currentPatrolIndex + 1], percentBetweenPoints);
				agent.destination = nextPoint;
			}
			agent.stoppingDistance = cachedStoppingSpeed;
		}
		else
		{
			agent.stoppingDistance = 0;
			agent.destination = cachedInterruptionPosition;
		}
	}

	/// <summary>
	/// Without looping it only idles; fullPathCompleted stays true, so FollowPath keeps idling.
	/// With looping it swaps arrays and starts at 1.0 (reversed) or 0 (normal). If the last target
	/// was blocked it starts at 0.8 or 0.2 instead, skipping part of the first segment.
	/// </summary>
	private void ReversePath()
	{
		if (!loopPatrol)
		{
			Idle();
			return;
		}

		switch (currentFollowingPath)
		{
			case FollowingPath.Normal:
				currentFollowingPath = FollowingPath.Reversed;
				currentPath = reversedPath;

				if (lastPointBlocked)
				{
					percentBetweenPoints = 0.8f;
				}
				else
				{
					percentBetweenPoints = 1.0f;
				}

				lastPointBlocked = false;

				break;

			case FollowingPath.Reversed:
				currentFollowingPath = FollowingPath.Normal;
				currentPath = normalPath;

				if (lastPointBlocked)
				{
					percentBetweenPoints = 0.2f;
				}
				else
				{
					percentBetweenPoints = 0;
				}

				lastPointBlocked = false;

				break;

			default:
				break;
		}

		currentPatrolIndex = 0;

		RotateToReversed();
	}

	private void RotateToReversed()
	{
		StopCoroutine("CRotateReverse");
		StartCoroutine("CRotateReverse");
	}

	/// <summary>
	/// Turns the local yaw by 180° over about one second with the agent stopped, then clears
	/// fullPathCompleted and sets the first target of the new direction. It waits out any
	/// interruption before resuming. It reads index 0 and 1, so the path needs at least two points.
	/// </summary>
	private IEnumerator CRotateReverse()
	{

		agent.Stop();
		Idle();

		Vector3 current = transform.localEulerAngles;
		Vector3 to = current;

		to.y += 180;

		float timer = 0;
		float time = 1;

		while (timer < time)
		{
			transform.localEulerAngles = Vector3.Slerp(current, to, timer / time);
			timer += Time.deltaTime;
			yield return null;
		}

		transform.localEulerAngles = to;

		fullPathCompleted = false;

		Vector3 nextPoint = BezierPath.GetPoint (currentPath [currentPatrolIndex + 1], currentPath [currentPatrolIndex], percentBetweenPoints);
		agent.destination = nextPoint;

		while (InAction)
		{
			yield return null;
		}

		agent.Resume();
		MoveAnim();
	}

	private void RotateToInterruptedPosition()
	{
		StopCoroutine("CRotateToInterruptedPosition");
		StartCoroutine("CRotateToInterruptedPosition");
	}

	/// <summary>
	/// Used when the attack target is already destroyed. It turns level toward the last reached
	/// patrol point over one second, waits until InAction clears, then heads to the interruption
	/// point with stopping distance 0.
	/// </summary>
	private IEnumerator CRotateToInterruptedPosition()
	{
		agent.Stop();

		Vector3 current = transform.eulerAngles;

		Quaternion look = Quaternion.LookRotation(cachedPosition - transform.position);

		Vector3 target = look.eulerAngles;

		target.x = 0;
		target.z = 0;

		float timer = 0;
		float time = 1;

		while (timer < time)
		{
			transform.eulerAngles = Vector3.Slerp(current, target, timer / time);
			timer += Time.deltaTime;
			yield return null;
		}


		transform.eulerAngles = target;

		while (InAction)
		{
			yield return null;
		}

		agent.Resume();

		agent.SetDestination(cachedInterruptionPosition);
		MoveAnim();
		agent.stoppingDistance = 0;
	}

	/// <summary>
	/// Puts both sides into the conversation before turning, so the friend stops and its own
	/// TalkToTarget sees InAction and backs off. Both turn toward each other over 0.5 s; the friend
	/// is turned during the loop only if it has this component, but its final facing is always
	/// snapped.
	/// </summary>
	private IEnumerator CRotateToTalkingTarget()
	{
		StartedConversation();

		NavMeshPathFollow nmpf = currentFriend.GetComponent<NavMeshPathFollow>();

		if (nmpf != null)
		{
			nmpf.StartedConversation();
		}

		Vector3 current = transform.eulerAngles;

		Quaternion look = Quaternion.LookRotation(currentFriend.transform.position - transform.position);

		Vector3 target = look.eulerAngles;

		target.x = 0;
		target.z = 0;

		Vector3 currentTRot = currentFriend.transform.eulerAngles;
		Quaternion tempLook = Quaternion.LookRotation(transform.position - currentFriend.transform.position);

		Vector3 targetTrot = tempLook.eulerAngles;

		targetTrot.x = 0;
		targetTrot.z = 0;

		float timer = 0;
		float time = 0.5f;

		while (timer < time)
		{
			transform.eulerAngles = Vector3.Slerp(current, target, timer / time);

			if (nmpf != null)
			{
				currentFriend.transform.eulerAngles = Vector3.Slerp(currentTRot, targetTrot, timer / time);
			}

			timer += Time.deltaTime;
			yield return null;
		}

		transform.eulerAngles = target;
		currentFriend.transform.eulerAngles = targetTrot;

		Talk();
	}

	/// <summary>
	/// Backs off and clears InAction when already talking, or when the friend has no component, is
	/// NonInterruptible or busy, or forced talk is active. The pass counting works as in Wait.
	/// </summary>
	private void TalkToTarget()
	{
		NavMeshPathFollow targetFollow = currentFriend.GetComponent<NavMeshPathFollow>();

		if (inConversation || targetFollow == null || targetFollow.currentPatrolState == PatrolState.NonInterruptible || 
			targetFollow.InAction || CheckForHigherPiorityAction())
		{
			InAction = false;
			return;
		}

		if (currentFriendlyPass != conversationPassesRequired)
		{
			currentFriendlyPass++;
			InAction = false;
			return;
		}


		StopCoroutine("CRotateToTalkingTarget");
		StartCoroutine("CRotateToTalkingTarget");
	}

	/// <summary>
	/// Reached from the initiator's Invoke, from the responder's Answer, and at once for
	/// CollectableText. currentFriendlyPass stays at the 0 set by StartedConversation, so the next
	/// conversation needs a full count again.
	/// </summary>
	public void TestEndConversation()
	{
		inConversation = false;
		agent.Resume();
		Idle();

		InAction = false;
	}

	public void StartedConversation()
	{
		InAction = true;
		agent.Stop();
		TalkAnim();
		inConversation = true;
		currentFriendlyPass = 0;
	}

	/// <summary>
	/// Restarts CWaitTest if it is already running.
	/// </summary>
	public void TestEndWait()
	{
		Idle();

		StopCoroutine("CWaitTest");
		StartCoroutine("CWaitTest");
	}

	/// <summary>
	/// After a fixed 5 s it resumes the agent, retargets the current curve point, and resets the
	/// wait flag, pass counter, InAction and stopping distance.
	/// </summary>
	private IEnumerator CWaitTest()
	{
		Debug.LogError("Doing Wait Action");

		yield return new WaitForSeconds(5);
		Debug.LogError("Resuming agent after wait is finished");

		agent.Resume();

		if (currentPatrolIndex + 1 < currentPath.Length)
		{
			Vector3 nextPoint = currentFollowingPath == FollowingPath.Reversed
				? BezierPath.GetPoint (currentPath [currentPatrolIndex + 1], currentPath [currentPatrolIndex], percentBetweenPoints)
				: BezierPath.GetPoint (currentPath [currentPatrolIndex], currentPath [currentPatrolIndex + 1], percentBetweenPoints);
			agent.destination = nextPoint;
		}

		waitActionFinished = true;
		currentFriendlyPass = 0;
		InAction = false;
		agent.stoppingDistance = cachedStoppingSpeed;
	}

	/// <summary>
	/// Dispatches on the boxed value's runtime type and writes only when the animator's value
	/// differs. Values of any other type are ignored.
	/// </summary>
	private void ChangeAnimationState(string state, object val)
	{
		if (val.GetType() == typeof (bool))
		{
			if (anim.GetBool(state) != ((bool)val))
			{
				anim.SetBool(state, (bool) val);
			}
		}

		if (val.GetType() == typeof (int))
		{
			if (anim.GetInteger(state) != ((int)val))
			{
				anim.SetInteger(state, (int) val);
			}
		}

		if (val.GetType() == typeof (float))
		{
			if (anim.GetFloat(state) != ((float)val))
			{
				anim.SetFloat(state, (float) val);
			}
		}
	}

	/// <summary>
	/// Network form: the value arrives as text with a type name of "bool", "int" or "float", and
	/// Parse throws on malformed text.
	/// </summary>
	[RPC]
	private void ChangeAnimationStateNetwork(string state, string val, string type)
	{
		if (type == "bool")
		{
			if (anim.GetBool(state) != (bool.Parse(val)))
			{
				anim.SetBool(state, bool.Parse(val));
			}
		}

		if (type == "int")
		{
			if (anim.GetInteger(state) != (int.Parse(val)))
			{
				anim.SetInteger(state, int.Parse(val));
			}
		}

		if (type == "float")
		{
			if (anim.GetFloat(state) != (float.Parse(val)))
			{
				anim.SetFloat(state, float.Parse(val));
			}
		}
	}

	private void MoveAnim()
	{
		ResetAllAnims();
		ChangeAnimationState("move", true);
	}

	private void Idle()
	{
		ResetAllAnims();
	}

	private void TalkAnim()
	{
		ResetAllAnims();
		ChangeAnimationState("Talk", true);
	}

	private void AttackAnim()
	{
		ResetAllAnims();
		ChangeAnimationState("MecanimStateMachine", 3);
	}

	private void DieAnim()
	{
		ResetAllAnims();
		ChangeAnimationState("Death", true);
	}

	/// <summary>
	/// Clears all four parameters so each helper above sets exactly one state. MecanimStateMachine
	/// uses -1 as its cleared value.
	/// </summary>
	private void ResetAllAnims()
	{
		ChangeAnimationState("Talk", false);
		ChangeAnimationState("move", false);
		ChangeAnimationState("MecanimStateMachine", -1);
		ChangeAnimationState("Death", false);
	}

	private int weaponType = - 1;

	/// <summary>
	/// Writes the selected gun's Type enum, as an int, to the weaponType parameter.
	/// </summary>
	public void ChangeWeaponMecanim()
	{
		weaponType = (int)connector.GunSelected.Type;

		ChangeAnimationState("weaponType", weaponType);
		ChangeAnimationState("InRunTwoHanded", true);
	}

	private enum FollowingPath
	{
		Normal,
		Reversed
	}
	
	/// <summary>
	/// In the trigger handlers, Interruptible reacts to friends and enemies, EnemyOnly only to
	/// enemies, and NonInterruptible to neither.
	/// </summary>
	public enum PatrolState
	{
		Interruptible,
		NonInterruptible,
		EnemyOnly
	}

	public enum FriendlyInterruptionType
	{
		Talk,
		Animation,
		Wait
	}
	
	public enum EnemyInterruptionType
	{
		Attack
	}

	public enum TalkInterruptionType
	{
		RandomText,
		SpecificQuestion,
		YesNoQuestion,
		CollectableText
	}
	
	public enum PanicAction
	{
		None,
		Run,
		SearchForEnemy
	}

	/// <summary>
	/// Must run before anything that animates, attacks or shows bubbles. The Animator comes from
	/// the avatar object and HealthAndDamage from this object.
	/// </summary>
	public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con)
	{
		gMan = FindObjectOfType<GameManager>();

		connector = con;
		anim = goAvatar.GetComponent<Animator>();
		hDamage = GetComponent<HealthAndDamage>();
	}

	/// <summary>
	/// Enum.GetValues returns an array of the enum's own type, so the cast to T1[] holds when T1 is
	/// that enum. Each value is equally likely.
	/// </summary>
	private T1 GetRandomEnumValue<T1>()
	{
		T1[] vals = (T1[])Enum.GetValues(typeof (T1));
		int rand = Random.Range(0, vals.Length);

		return (T1)Convert.ChangeType(vals[rand], typeof (T1));
	}

	/// <summary>
	/// Loads a path prefab from Resources by name and instantiates it under the "paths" parent, or
	/// falls back to a random existing path. It aborts with the component still uninitialised on an
	/// empty name, when no path exists, or without a NavMeshAgent. It then copies the
	/// configuration, sets the tag and agent motion, adds the trigger sphere, sends the agent to
	/// the first point and marks itself initialised.
	/// </summary>
	public void SetMeUp(string tPath, NavMeshPathFollow.PatrolState patrolState, 
		NavMeshPathFollow.FriendlyInterruptionType friendlyType, NavMeshPathFollow.EnemyInterruptionType enemyType,
		NavMeshPathFollow.TalkInterruptionType talkType, int conversationPass, int waitingPass, 
		float fWaitTime, float minAttack, float maxAttack, bool bTagBased,
		bool loopPath, float fAttackPause, NavMeshPathFollow.PanicAction pAction)
	{
		if (string.IsNullOrEmpty(tPath))
		{
			Debug.LogError("path cant be null");
			return;
		}

		GameObject goPath = Resources.Load<GameObject>(tPath);

		if (goPath != null)
		{
			Debug.LogError("Creating path for character.");
			goPath = Instantiate(goPath);
			goPath.transform.parent = GetPathsParent().transform;
			path = goPath.GetComponent<BezierPath>();
		}
		else
		{
			Debug.LogError("Path for this character doesn't exist, giving random path");
			path = GetRandomPath();
			if (path == null)
			{
				Debug.LogError("No random paths available on this map, terminating initialization.");
				return;
			}
		}

		// Two ToArray calls give separate arrays, so reversing one leaves normalPath in order.
		normalPath = path.points.ToArray();
		reversedPath = path.points.ToArray();
		Array.Reverse(reversedPath);

		currentPath = normalPath;

		agent = GetComponent<NavMeshAgent>();
		
		if (agent == null)
		{
			Debug.LogError("AGENT NE SME BITI NULL!");
			return;
		}

		currentPatrolIndex = 0;
		percentBetweenPoints = 0;

		currentFollowingPath = FollowingPath.Normal;

		currentPatrolState = patrolState;
		currentFriendlyInterruption = friendlyType;
		currentEnemyInterruption = enemyType;
		currentTalkInterruptionType = talkType;

		conversationPassesRequired = conversationPass;
		waitingPassesRequired = waitingPass;

		waitTime = fWaitTime;

		minAttackDistance = minAttack;

		// maxAttack sets the range at which ChaseEnemy gives up.
		maxDistance = maxAttack;

		tagBased = bTagBased;

		loopPatrol = loopPath;

		transform.tag = "PathFollower";

		attackPause = fAttackPause;

		agent.speed = 8;
		agent.stoppingDistance = 0;
		agent.acceleration = 210;

		currentPanicAction = pAction;
		
	    // Each call adds another trigger sphere, which supplies the OnTrigger callbacks.
	    SphereCollider sc = 	gameObject.AddComponent<SphereCollider>();
		sc.radius = 8;
		sc.isTrigger = true;
		
		agent.Stop();
		transform.position = agent.destination;
		agent.Resume();
		agent.enabled = true;

		agent.SetDestination(currentPath[0].position);
		MoveAnim();

		isInitialized = true;
	}

	/// <summary>
	/// Restarts traversal at the new path's first point in the forward direction. It clears the
	/// reached and completed flags so FollowPath first waits for arrival there. lastPointBlocked
	/// and stoppingDistance are left as they are.
	/// </summary>
	public void ChangePath(BezierPath tPath, bool loop = false)
	{
		path = tPath;
		normalPath = path.points.ToArray();
		reversedPath = path.points.ToArray();
		Array.Reverse(reversedPath);

		currentPath = normalPath;

		currentPatrolIndex = 0;
		percentBetweenPoints = 0;

		currentFollowingPath = FollowingPath.Normal;

		loopPatrol = loop;

		agent.Resume();
		agent.SetDestination(currentPath[0].position);
		destinationReached = false;
		fullPathCompleted = false;

		MoveAnim();

		Debug.LogError("path changed (inPanic:" + inPanic + ", " + currentPanicAction + ")");
	}

	/// <summary>
	/// Ignored while a forced talk is running or when no texts are given. While it runs, Patrol and
	/// the triggers skip all other behaviour.
	/// </summary>
	public void ForceTalk(float delayBetweenTexts, params string[] textsToSay)
	{
		if (inForceTalk || textsToSay.Length == 0)
		{
			return;
		}

		StartCoroutine(CForceTalk(delayBetweenTexts, textsToSay));
	}

	/// <summary>
	/// Shows the texts one after another, each for delayBetweenTexts seconds: three texts with a
	/// delay of 2 keep the agent stopped for 6 s.
	/// </summary>
	private IEnumerator CForceTalk(float delayBetweenTexts, string[] texts)
	{
		inForceTalk = true;

		agent.Stop();
		transform.LookAt(Helpers.GetShooter().transform);

		for (int i = 0; i < texts.Length; i++)
		{
			gMan.ShowChatBubble(texts[i], transform, delayBetweenTexts);

			yield return new WaitForSeconds(delayBetweenTexts);
		}

		agent.Resume();
		inForceTalk = false;
	}

	/// <summary>
	/// Forced talk is the only action counted as higher priority.
	/// </summary>
	private bool CheckForHigherPiorityAction()
	{
		if (inForceTalk)
		{
			return true;
		}

		return false;
	}


	/// <summary>
	/// Clearing panicPath makes Run or SearchForEnemy choose a fresh path. Leaving panic switches
	/// to a random non-looping path at Dexterity speed; entering panic sets 1.5 × Dexterity, so
	/// Dexterity 6 gives 9.
	/// </summary>
	public void SetPanic(bool panic)
	{
		inPanic = panic;

		Debug.LogError("Panic set to " + inPanic);

		panicPath = null;

		inConversation = false;
		inForceTalk = false;

		if (!inPanic)
		{
			ChangePath(GetRandomPath(), false);
			agent.speed = connector.Character.Dexterity;
			agent.stoppingDistance = 0;
		}
		else
		{
			agent.speed = connector.Character.Dexterity * 1.5f;
		}
	}

	public bool GetPanic()
	{
		return inPanic;
	}

	private void Panic()
	{
		switch (currentPanicAction)
		{
			case PanicAction.None:

				agent.Stop();
				Idle();

				break;
				
			case PanicAction.Run:
				
				Run();
				
				break;
				
			case PanicAction.SearchForEnemy:
				
				SearchForEnemy();
				
				break;
				
			default:
				break;
		}
	}
	
	/// <summary>
	/// Chooses an escape path once per panic and follows it without looping, so the unit idles at
	/// its end.
	/// </summary>
	private void Run()
	{
		if (panicPath == null)
		{
			if (escapeRoutes != null)
			{
				int rand = UnityEngine.Random.Range(0, escapeRoutes.Length);
				
				panicPath = escapeRoutes[rand];
			}
			else
			{
				panicPath = GetRandomPath();
			}
			
			ChangePath(panicPath, false);
		}
		
		FollowPath();
	}
	
	/// <summary>
	/// Chooses a looping search path once per panic. It chases panicEnemy while that enemy lives; a
	/// destroyed enemy is forgotten, so the trigger can assign a new one.
	/// </summary>
	private void SearchForEnemy()
	{
		if (panicPath == null)
		{
			if (enemySearchingPaths != null)
			{
				int rand = UnityEngine.Random.Range(0, enemySearchingPaths.Length);
				
				panicPath = enemySearchingPaths[rand];
			}
			else
			{
				panicPath = GetRandomPath();
			}
			
			ChangePath(panicPath, true);
		}

		if (panicEnemy != null && panicEnemy.destroyed)
		{
			panicEnemy = null;
		}

		if (panicEnemy != null)
		{
			agent.stoppingDistance = minAttackDistance;
			ChaseEnemy(panicEnemy);
		}
		else
		{
			agent.stoppingDistance = 0;
			FollowPath();
		}
	}
	
	/// <summary>
	/// A hit from a player becomes an enemy interruption against that player straight away, with no
	/// line-of-sight check. It is skipped while dead or busy.
	/// </summary>
	public void Deffend(string viewID)
	{
		if (hDamage.destroyed || InAction)
		{
			return;
		}
		
		if (currentPatrolState != PatrolState.NonInterruptible && currentEnemyInterruption == EnemyInterruptionType.Attack)
		{
			Transform hitPlayer = gMan.GetPlayerFromNetViewID(viewID);
			
			currentEnemy = hitPlayer.GetComponent<HealthAndDamage>();
			interruptionIsEnemy = true;
			InAction = true;
			cachedInterruptionPosition = transform.position;
			cachedStoppingSpeed = agent.stoppingDistance;
		}
	}

	public void ToggleTPSCamera(GameObject goAvatar)
	{

	}

	public void ChangeWeaponWhenHit(string attackerViewID)
	{

	}

	/// <summary>
	/// Hides the avatar and the weapon in hand, then respawns 1.5 s later.
	/// </summary>
	public void MovePlayerToStartingPos()
	{
		connector.avatarCustomSkin.HideAvatar();

		GameObject tempCurrentWeapon = connector.CheckHand(connector.GunSelected.NameStatic);

		if (tempCurrentWeapon != null)
		{
			tempCurrentWeapon.SetActive(false);
		}

		Invoke("RespawnNPC", 1.5f);
	}

	/// <summary>
	/// Sends the agent back to the current path's first point. Direction and completion flags are
	/// not reset.
	/// </summary>
	public void RespawnNPC()
	{
		ChangeAnimationState("Death", false);
		connector.avatarCustomSkin.UnHideAvatar();

		currentPatrolIndex = 0;
		percentBetweenPoints = 0;
		agent.SetDestination(currentPath[0].position);
	}

	/// <summary>
	/// The message is worded as a suicide when both names and both ids match. currentState has no
	/// assignment in this class, so it keeps its default 0 and the death animation plays.
	/// </summary>
	public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker, string attackersViewId)
	{
		if (destroyedPlayer == attacker && netviewId == attackersViewId)
		{
			gMan.GlobalNotification(destroyedPlayer + " suicide", true);		
		}
		else
		{
			gMan.GlobalNotification(attacker + " killed " + destroyedPlayer, true);
		}

		agent.velocity = Vector3.zero;
		agent.Stop();

		if (currentState != -1)
		{
			DieAnim();	
		}
		
		connector.StartPlayDeathSoundCoroutine();
	}

	/// <summary>
	/// Disabling the component stops Update, and with it all patrol movement.
	/// </summary>
	public void StopMonster()
	{
		enabled = false;
	}

	/// <summary>
	/// Null when the paths object has no children.
	/// </summary>
	private BezierPath GetRandomPath()
	{
		GameObject goPaths = GetPathsParent();

		if (goPaths.transform.childCount == 0)
		{
			return null;
		}

		int rand = UnityEngine.Random.Range(0, goPaths.transform.childCount);

		// A chosen child without a BezierPath also yields null.
		BezierPath tPath = goPaths.transform.GetChild(rand).GetComponent<BezierPath>();

		return tPath;
	}

	/// <summary>
	/// The created object keeps Unity's default name, so GameObject.Find("paths") will not return
	/// it on a later call.
	/// </summary>
	private GameObject GetPathsParent()
	{
		GameObject goPaths = GameObject.Find("paths");

		if (goPaths == null)
		{
			goPaths = new GameObject();

			goPaths.transform.position = Vector3.zero;
			goPaths.transform.eulerAngles = Vector3.zero;
			goPaths.transform.localScale = Vector3.one;
		}

		return goPaths;
	}

	/// <summary>
	/// Ray normalises its direction, and RaycastAll with no distance has no length limit. So any
	/// other object with HealthAndDamage anywhere ahead sets stoppingDistance to 3, and the agent
	/// then counts as arrived from 3 units out.
	/// </summary>
	private void CheckIfPointBlocked()
	{
		Ray ray = new Ray(transform.position, transform.forward * 2);

		RaycastHit[] hits = Physics.RaycastAll(ray);

		for (int i = 0; i < hits.Length; i++)
		{
			if (hits[i].transform.gameObject != gameObject)
			{
				if (hits[i].transform.GetComponent<HealthAndDamage>() != null)
				{
					lastPointBlocked = true;
					stoppingDistance = 3;
					Debug.LogError("point is blocked " + hits[i].transform.name);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Lets callers check whether SetMeUp completed.
	/// </summary>
	public bool IsInitialized()
	{
		return isInitialized;
	}
}
