/*
 * Shows in-game notifications one after another from a list used as a queue. PlayNotification
 * appends an entry and, when no run is active, starts the CPlayAnimation coroutine. That coroutine
 * plays the chosen entry transition on the NotificationVariations panel, swaps later entries in
 * place by fading only the text, and ends with the exit transition. SetupNotification always reads
 * entry 0, copies its text into all three layouts, loads its sprites and activates the one layout
 * matching its type. Init finds every child object by name, so the hierarchy names must match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// In game notifications. Different transition from screen edges is possible.
/// There are three types of notifications: character on the left, character on the right and two characters.
/// If you wanna call a notification call the following method:
/// 
/// PlayNotification(text, type, charOneID, charTwoID)
/// 
/// Always send the text. The second character ID is optional.
/// * In game notification with one character can display the icon on right or left
/// * In game notification (CharacterLeft / CharacterRight) uses the picture for charOneID
/// * In game notification (TwoCharacters) uses the pictures for the characters passed. 
/// </summary>
public class NotificationManager : MonoBehaviour
{
	/// <summary>
	/// Pending notifications, oldest first. During a run, entry 0 is the one being set up; it is
	/// removed right after it has been shown, so the list then holds only waiting entries.
	/// </summary>
	private List<NotificationInfo> notificationQueues;
	/// <summary>
	/// Set to the latest instance in Init, and that is how other scripts reach the manager.
	/// </summary>
	public static NotificationManager singleton;
	private int charID1;
	private int charID2;

	public enum NotificationTransition
	{
		SlideTop,
		SlideBottom,
		SlideLeft,
		SlideRight,
		Popup,
		Fade,
	}

	public enum NotificationType
	{
		CharacterLeft,
		CharacterRight,
		TwoCharacters
	}

	private string text;
	/// <summary>
	/// The local positions of these marker children are the slide targets: endPos is the resting
	/// place, and the other four are the points a slide starts from or ends at.
	/// </summary>
	private RectTransform endPos;
	private RectTransform topPos;
	private RectTransform bottomPos;
	private RectTransform rightPos;
	private RectTransform leftPos;
	/// <summary>
	/// Parent of all three layouts; it is what moves, scales and fades, so every transition acts on
	/// whichever layout is active.
	/// </summary>
	private RectTransform allVariations;
	private CanvasGroup cg;

	private GameObject charRight;
	private Image imgCharRight;
	private TextMeshProUGUI txtCharRight;

	private GameObject charLeft;
	private Image imgCharLeft;
	private TextMeshProUGUI txtCharLeft;

	private GameObject chars2;
	private Image imgChar1;
	private Image imgChar2;
	private TextMeshProUGUI txtChar2;

	public NotificationTransition startAnimationTransition = NotificationTransition.SlideTop;
	public NotificationTransition endAnimationTransition;
	/// <summary>
	/// Enumerators built by GetAnimationInfo and run by CPlayAnimation for the entry and exit
	/// transitions.
	/// </summary>
	private IEnumerator inC;
	private IEnumerator outC;

	public NotificationType currentNotificationType;
	/// <summary>
	/// Seconds each notification stays fully shown before the next swap or the exit transition.
	/// </summary>
	public float messageWaitTime = 5;
	public float startAnimationDuration = 2;
	public float endAnimationDuration = 1;
	/// <summary>
	/// True from the start of CPlayAnimation until its exit transition ends; PlayNotification
	/// checks it so a second run is not started.
	/// </summary>
	private bool animationRunning;

	private void Awake()
	{
		Init();

	}

	/// <summary>
	/// Init all UI for the notification.
	/// </summary>
	private void Init()
	{
		singleton = this;
		notificationQueues = new List<NotificationInfo>();

		// Transform.Find searches only direct children by name, so a renamed or moved child makes
		// GetComponent run on null and Init throws.
		endPos = transform.Find("endPos").GetComponent<RectTransform>();
		topPos = transform.Find("topPos").GetComponent<RectTransform>();
		bottomPos = transform.Find("bottomPos").GetComponent<RectTransform>();
		rightPos = transform.Find("rightPos").GetComponent<RectTransform>();
		leftPos = transform.Find("leftPos").GetComponent<RectTransform>();
		allVariations = transform.Find("NotificationVariations").GetComponent<RectTransform>();

		charRight = allVariations.transform.Find("notificationCharRight").gameObject;
		imgCharRight = charRight.transform.Find("character").GetComponent<Image>();
		txtCharRight = charRight.transform.Find("text").GetComponent<TextMeshProUGUI>();

		charLeft = allVariations.transform.Find("notificationCharLeft").gameObject;
		imgCharLeft = charLeft.transform.Find("character").GetComponent<Image>();
		txtCharLeft = charLeft.transform.Find("text").GetComponent<TextMeshProUGUI>();

		chars2 = allVariations.transform.Find("notificationChars2").gameObject;
		imgChar1 = chars2.transform.Find("character").GetComponent<Image>();
		imgChar2 = chars2.transform.Find("character2").GetComponent<Image>();
		txtChar2 = chars2.transform.Find("text").GetComponent<TextMeshProUGUI>();

		// This CanvasGroup holds the alpha of the whole panel, which the fade transitions drive.
		cg = allVariations.GetComponent<CanvasGroup>();
		// Hides every layout, so nothing shows until the first notification is set up.
		TurnOfAllTypes();
	}

    //Call this to run a notification
	public void PlayNotification(string text, NotificationType type, int charOneID, int charTwoID = -1)
	{
		// Both branches enqueue; only an idle manager starts the coroutine, and it is started by
		// name.
		if (animationRunning)
		{
			notificationQueues.Add(new NotificationInfo(text, type, charOneID, charTwoID));
		}
		else
		{
			notificationQueues.Add(new NotificationInfo(text, type, charOneID, charTwoID));
			StartCoroutine("CPlayAnimation");
		}
	}

    //Set the text of the notification. Setting three and use only one of them.
	private void SetText(string text)
	{
		txtCharLeft.text = text;
		txtCharRight.text = text;
		txtChar2.text = text;
	}

    //Set the characters in the notification based on indexes.
	private void SetPictures(int id1, int id2)
	{
		// -1 keeps the sprite already shown. For id1 = 3 the sprite is loaded from Resources at
		// CharacterImages/3 and given to all three first-character images, since only one layout
		// is visible.
		if (id1 != -1)
		{
			Sprite s1 = Resources.Load<Sprite>("CharacterImages/" + id1);
			imgCharLeft.sprite = s1;
			imgCharRight.sprite = s1;
			imgChar1.sprite = s1;
		}
		// Only the two-character layout has a second image.
		if (id2 != -1)
		{
			Sprite s2 = Resources.Load<Sprite>("CharacterImages/" + id2);
			imgChar2.sprite = s2;
		}
	}

    // Display the notification
	private void DisplaySelectedType()
	{
		// Exactly one layout ends up active; a type outside the three cases leaves them all
		// hidden.
		TurnOfAllTypes();

		switch (currentNotificationType)
		{
			case NotificationType.CharacterLeft:
				charLeft.SetActive(true);
				break;

			case NotificationType.CharacterRight:
				charRight.SetActive(true);
				break;

			case NotificationType.TwoCharacters:
				chars2.SetActive(true);
				break;

			default:
				break;
		}
	}

    //Turn off UI types
	private void TurnOfAllTypes()
	{
		charLeft.SetActive(false);
		charRight.SetActive(false);
		chars2.SetActive(false);
	}

    //Remove the oldest from queue
	private void RemoveFromQueue()
	{
		// Does nothing when the list is empty or not yet created.
		if (notificationQueues != null && notificationQueues.Count > 0)
		{
			notificationQueues.RemoveAt(0);
		}
	}

    //Get animations from inspector.
    //You can set the start and end transition of the notification.
	private void GetAnimationInfo(bool start)
	{

		// Only builds the enumerator for the chosen transition; nothing runs until CPlayAnimation
		// starts it.
		if (start)
		{
			switch (startAnimationTransition)
			{
				case NotificationTransition.SlideTop:
					inC = CSlideFromTop();
					break;

				case NotificationTransition.SlideBottom:
					inC = CSlideFromBottom();
					break;

				case NotificationTransition.SlideLeft:
					inC = CSlideFromLeft();
					break;

				case NotificationTransition.SlideRight:
					inC = CSlideFromRight();
					break;

				case NotificationTransition.Popup:
					inC = CPopIn();
					break;

				case NotificationTransition.Fade:
					inC = CFadeIn();
					break;
				default:
					break;
			}
		}
		else
		{
			switch (endAnimationTransition)
			{
				case NotificationTransition.SlideTop:
					outC = CSlideToTop();
					break;

				case NotificationTransition.SlideBottom:
					outC = CSlideToBottom();
					break;

				case NotificationTransition.SlideLeft:
					outC = CSlideToLeft();
					break;

				case NotificationTransition.SlideRight:
					outC = CSlideToRight();
					break;

				case NotificationTransition.Popup:
					outC = CPopOut();
					break;

				case NotificationTransition.Fade:
					outC = CFadeOut();
					break;
				default:
					break;
			}
		}
	}


    //Play animation start. Displays the notification. Loop waiting and display and plays end animation
	private IEnumerator CPlayAnimation()
	{
		animationRunning = true;

        //Init variables for animations
		GetAnimationInfo(true);

        //Reset alpha to 1 in case of fade was used
		cg.alpha = 1;
		// Scale is reset because CPopOut leaves the panel at zero scale.
		allVariations.transform.localScale = Vector3.one;

        //Fix text if fade was used
		ResetTextFade();

        //Setup types, characters and text
		SetupNotification();

		//Start animation
		yield return StartCoroutine(inC);
		// The first entry is dropped only after its entry transition ends, so entries added in the
		// meantime wait behind it.
		RemoveFromQueue();

        //Check for notification queue. Animate text fade for each. The fade in the text does not look good but made it to fix characters position.
		while (notificationQueues.Count > 0)
		{
			yield return new WaitForSeconds(messageWaitTime);

			//Fadeout text
			yield return StartCoroutine(FadeOutText());

            //Setup types, characters and text                                 
			SetupNotification();

			//Fade in text
			yield return StartCoroutine(FadeInText());
			// Each pass shows one more queued entry. With messageWaitTime 5, the next entry's text
			// starts fading in 5.5 s after the previous one settled and is fully shown at 6 s.
			RemoveFromQueue();
		}
		//End animation
		yield return new WaitForSeconds(messageWaitTime);

		// The queue is checked only before this wait. Anything added during the wait or the
		// out-animation is played by a new run started once the out-animation has ended.
		GetAnimationInfo(false);
		yield return StartCoroutine(outC);
		animationRunning = false;
		if (notificationQueues.Count > 0)
		{
			StartCoroutine("CPlayAnimation");
		}
	}

    //Setup types, characters and text from queues.
	private void SetupNotification()
	{
		// Needs a non-empty list; CPlayAnimation calls this only at points where entry 0 exists.
		currentNotificationType = notificationQueues[0].m_type;
		SetText(notificationQueues[0].m_text);
		SetPictures(notificationQueues[0].charID1, notificationQueues[0].charID2);
		DisplaySelectedType();
	}

	//Animations from directions. Top, bottom, right, left
	private IEnumerator CSlideFromTop()
	{
		// The timer advances after each position update, so the first frame shows topPos and the
		// last lerp factor stays below 1; the assignment after the loop snaps to endPos. A
		// duration of 0 or less skips the loop and only snaps. The other slides follow the same
		// pattern with their own markers.
		float timer = 0;
		float time = startAnimationDuration;
		while (timer < time)
		{
			allVariations.transform.localPosition = Vector3.Lerp(topPos.transform.localPosition, endPos.transform.localPosition, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		allVariations.transform.localPosition = endPos.transform.localPosition;
	}

	/// <summary>
	/// Mirror of CSlideFromTop, moving from endPos out to topPos over endAnimationDuration.
	/// </summary>
	private IEnumerator CSlideToTop()
	{
		float timer = 0;
		float time = endAnimationDuration;
		while (timer < time)
		{
			allVariations.transform.localPosition = Vector3.Lerp(endPos.transform.localPosition, topPos.transform.localPosition, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		allVariations.transform.localPosition = topPos.transform.localPosition;
	}

	private IEnumerator CSlideFromBottom()
	{
		float timer = 0;
		float time = startAnimationDuration;
		while (timer < time)
		{
			allVariations.transform.localPosition = Vector3.Lerp(bottomPos.transform.localPosition, endPos.transform.localPosition, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		allVariations.transform.localPosition = endPos.transform.localPosition;
	}

	private IEnumerator CSlideToBottom()
	{
		float timer = 0;
		float time = startAnimationDuration;
		while (timer < time)
		{
			allVariations.transform.localPosition = Vector3.Lerp(endPos.transform.localPosition, bottomPos.transform.localPosition, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		allVariations.transform.localPosition = bottomPos.transform.localPosition;
	}

	private IEnumerator CSlideFromLeft()
	{
		float timer = 0;
		float time = startAnimationDuration;
		while (timer < time)
		{
			allVariations.transform.localPosition = Vector3.Lerp(leftPos.transform.localPosition, endPos.transform.localPosition, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		allVariations.transform.localPosition = endPos.transform.localPosition;
	}

	private IEnumerator CSlideToLeft()
	{
		float timer = 0;
		float time = startAnimationDuration;
		while (timer < time)
		{
			allVariations.transform.localPosition = Vector3.Lerp(endPos.transform.localPosition, leftPos.transform.localPosition, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		allVariations.transform.localPosition = leftPos.transform.localPosition;
	}

	private IEnumerator CSlideFromRight()
	{
		float timer = 0;
		float time = startAnimationDuration;
		while (timer < time)
		{
			allVariations.transform.localPosition = Vector3.Lerp(rightPos.transform.localPosition, endPos.transform.localPosition, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		allVariations.transform.localPosition = endPos.transform.localPosition;
	}

	private IEnumerator CSlideToRight()
	{
		float timer = 0;
		float time = startAnimationDuration;
		while (timer < time)
		{
			allVariations.transform.localPosition = Vector3.Lerp(endPos.transform.localPosition, rightPos.transform.localPosition, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		allVariations.transform.localPosition = rightPos.transform.localPosition;
	}

	private IEnumerator CPopIn()
	{
		float timer = 0;
		// Grows from zero to 1.1 in 80% of the duration, then settles to 1 in the remaining 20%:
		// with startAnimationDuration 2 that is 1.6 s, then 0.4 s.
		float time = startAnimationDuration * 0.8f;
		float timePopBack = startAnimationDuration * 0.2f;
		Vector3 upVector = new Vector3(1.1f, 1.1f, 1.1f);

		// Pop and fade do not travel, so the panel is placed at endPos first.
		allVariations.transform.localPosition = endPos.localPosition;
		while (timer < time)
		{
			allVariations.transform.localScale = Vector3.Lerp(Vector3.zero, upVector, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		allVariations.transform.localScale = upVector;
		timer = 0;
		while (timer < timePopBack)
		{
			allVariations.transform.localScale = Vector3.Lerp(upVector, Vector3.one, timer / timePopBack);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		allVariations.transform.localScale = Vector3.one;
	}

	private IEnumerator CPopOut()
	{
		float timer = 0;
		float time = startAnimationDuration * 0.8f;
		float timePopBack = startAnimationDuration * 0.2f;
		Vector3 upVector = new Vector3(1.1f, 1.1f, 1.1f);

		// Reverse of CPopIn: a 20% swell to 1.1 followed by an 80% shrink to zero, which leaves
		// the panel invisible until CPlayAnimation resets the scale.
		allVariations.transform.localPosition = endPos.localPosition;
		while (timer < timePopBack)
		{
			allVariations.transform.localScale = Vector3.Lerp(Vector3.one, upVector, timer / timePopBack);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		allVariations.transform.localScale = upVector;
		timer = 0;
		while (timer < time)
		{
			allVariations.transform.localScale = Vector3.Lerp(upVector, Vector3.zero, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		allVariations.transform.localScale = Vector3.zero;
	}


	private IEnumerator CFadeIn()
	{
		float timer = 0;
		float time = startAnimationDuration;
		allVariations.transform.localPosition = endPos.localPosition;

		while (timer < time)
		{
			// This is the CanvasGroup alpha, so images fade along with the text, unlike in the
			// text-only fades.
			cg.alpha = Mathf.Lerp(0, 1, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		cg.alpha = 1;
	}

	private IEnumerator CFadeOut()
	{
		float timer = 0;
		float time = endAnimationDuration;
		CanvasGroup cg = allVariations.GetComponent<CanvasGroup>();

		allVariations.transform.localPosition = endPos.localPosition;

		while (timer < time)
		{
			cg.alpha = Mathf.Lerp(1, 0, timer / time);
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		// Leaves the panel fully transparent; CPlayAnimation sets alpha back to 1 at the start of
		// the next run.
		cg.alpha = 0;
	}

	//Test animations
	private void Update()
	{
		// Hold N and press a number key from 1 to 7 to queue a sample notification; -1 as the
		// first id keeps the current sprites.
		if (Input.GetKey(KeyCode.N))
		{
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{
				PlayNotification("Test 1", NotificationType.CharacterLeft, -1);
			}

			if (Input.GetKeyDown(KeyCode.Alpha2))
			{
				PlayNotification("Test 2", NotificationType.CharacterRight, -1);
			}
			if (Input.GetKeyDown(KeyCode.Alpha3))
			{
				PlayNotification("Test 3", NotificationType.TwoCharacters, -1);
			}
			if (Input.GetKeyDown(KeyCode.Alpha4))
			{
				PlayNotification("Test 4", NotificationType.CharacterLeft, 0, 1);
			}
			if (Input.GetKeyDown(KeyCode.Alpha5))
			{
				PlayNotification("Test 5", NotificationType.TwoCharacters, 1, 2);
			}
			if (Input.GetKeyDown(KeyCode.Alpha6))
			{
				PlayNotification("Test 6", NotificationType.TwoCharacters, 2, 3);
			}
			if (Input.GetKeyDown(KeyCode.Alpha7))
			{
				PlayNotification("Test 7", NotificationType.TwoCharacters, 3, 1);
			}
		}
	}

    //Fade text. Character images can change.
	private IEnumerator FadeOutText()
	{
		float timer = 0;
		// A fixed half second, independent of the inspector durations.
		float time = 0.5f;
		// RGB is taken from the left text and written to all three, so they all take that colour;
		// Color32 alpha runs from 0 to 255 and is converted to Color for the lerp.
		Color32 c = txtCharLeft.color;
		Color32 ca = txtCharLeft.color;
		c.a = 255;
		ca.a = 0;
		Color ctemp = c;

		while (timer < time)
		{
			ctemp = Color.Lerp(c, ca, timer / time);
			txtCharLeft.color = ctemp;
			txtCharRight.color = ctemp;
			txtChar2.color = ctemp;

			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		txtCharLeft.color = ca;
		txtCharRight.color = ca;
		txtChar2.color = ca;
	}

	private IEnumerator FadeInText()
	{
		float timer = 0;
		float time = 0.5f;
		Color32 c = txtCharLeft.color;
		Color32 ca = txtCharLeft.color;
		c.a = 0;
		ca.a = 255;
		Color ctemp = c;

		while (timer < time)
		{
			ctemp = Color.Lerp(c, ca, timer / time);
			txtCharLeft.color = ctemp;
			txtCharRight.color = ctemp;
			txtChar2.color = ctemp;
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		txtCharLeft.color = ca;
		txtCharRight.color = ca;
		txtChar2.color = ca;
	}

	/// <summary>
	/// Forces full opacity on all three texts, using the left text's colour, so the entry
	/// transition starts with opaque text.
	/// </summary>
	private void ResetTextFade()
	{
		Color32 c = txtCharLeft.color;
		c.a = 255;
		txtCharLeft.color = c;
		txtCharRight.color = c;
		txtChar2.color = c;
	}

}

/// <summary>
/// Save information of notifications.
/// </summary>
public class NotificationInfo
{
	/// <summary>
	/// Plain record of one queued call; charID2 stays -1 when PlayNotification's last argument is
	/// omitted.
	/// </summary>
	public NotificationManager.NotificationType m_type;
	public string m_text;
	public int charID1;
	public int charID2;

	public NotificationInfo(string text, NotificationManager.NotificationType type, int id1, int id2 )
	{
		m_text = text;
		m_type = type;
		charID1 = id1;
		charID2 = id2;
	}
}
